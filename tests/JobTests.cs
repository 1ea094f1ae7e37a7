/*
 * Drives whole scenes end to end: each test opens a GameSession, feeds its Do method text commands
 * such as wait, tap, drag, hold, pinch and type, then checks objects, labels, sprites and the
 * player's stats. The helpers Find, Text, Sprite, IsShown, State, Stock and Plots arrive through
 * the static import of GameSession and take no session argument. Sessions are disposed at the end
 * of their using blocks, and the saving test hands two sessions one folder so the second reads
 * what the first wrote. Some tests set Stats or App fields directly to reach a case, such as too
 * few coins, without playing up to it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GameSession;

/// <summary>One short test a job, through the start's scenes and typed touches.</summary>
public class JobTests
{
    /// <summary>
    /// Times are in game seconds. At 1 s the logo is still animating, so only a range is checked.
    /// At 3 s it rests at full size with the loading label at y −300. At 4 s it has shrunk to zero,
    /// yet Splash is still loaded. Half a second later Game is loaded and shows the starting 1000
    /// coins.
    /// </summary>
    [Fact]
    public void Splash_BouncesHoldsShrinksThenLoadsGame()
    {
        using GameSession game = new GameSession(Scenes.Splash);
        game.Do("wait 1");
        Assert.InRange(Find("Logo").transform.localScale.x, 0.01f, 1.5f);
        game.Do("wait 2");
        Assert.Equal(1f, Find("Logo").transform.localScale.x, 3);
        Assert.Equal(-300f, Find("LoadingLabel").transform.localPosition.y, 1);
        game.Do("wait 1");
        Assert.Equal(0f, Find("Logo").transform.localScale.x, 3);
        Assert.Equal(Scenes.Splash, Application.loadedLevelName);
        game.Do("wait 0.5");
        Assert.Equal(Scenes.Game, Application.loadedLevelName);
        Assert.Equal("1000", Text("CoinsLabel"));
    }

    /// <summary>
    /// Panels advance on time: Scene_01 gives way by 6 s, Scene_05 shows by 21 s, and Game is
    /// loaded by 25 s. A second intro session shows that a TapToSkip tap loads Game with no wait.
    /// </summary>
    [Fact]
    public void Intro_PlaysFivePanelsThenGame_TapToSkipLoadsAtOnce()
    {
        // Block form, so this session is disposed before the second intro session opens.
        using (GameSession game = new GameSession(Scenes.Intro))
        {
            Assert.True(IsShown("Scene_01"));
            game.Do("wait 6");
            Assert.False(IsShown("Scene_01"));
            Assert.True(IsShown("Scene_02"));
            game.Do("wait 15");
            Assert.True(IsShown("Scene_05"));
            game.Do("wait 4");
            Assert.Equal(Scenes.Game, Application.loadedLevelName);
        }
        using (GameSession game = new GameSession(Scenes.Intro))
        {
            game.Do("tap TapToSkip");
            Assert.Equal(Scenes.Game, Application.loadedLevelName);
        }
    }

    /// <summary>
    /// Pins the state a fresh Game session builds: seven machine children and eight field children,
    /// the mill active, the bakery repaired, world item 15 unlocked and every listed tile shown.
    /// The HUD shows 1000 coins, 5 diamonds, level 1 and 0 experience, and there are four crop
    /// entries.
    /// </summary>
    [Fact]
    public void GameStart_ShowsTheWorldAndTheHud()
    {
        using GameSession game = new GameSession();
        Assert.Equal(7, Find("MachineLayer").transform.childCount);
        Assert.Equal(8, Find("HarvestLayer").transform.childCount);
        Assert.Equal("mill_active", Sprite("5_mill_active"));
        Assert.Equal("bakery_repaired", Sprite("4_bakery_repaired"));
        Assert.Equal(GameWorldItemState.MS_UNLOCKED, State(15));
        foreach (string tile in new[] { "Plane", "Customer", "Tree_1", "Player", "StorageTile", "WheelTile", "LeaderboardTile" })
            Assert.True(IsShown(tile), tile);
        Assert.Equal(new[] { "1000", "5", "1", "0" }, new[] { Text("CoinsLabel"), Text("DiamondsLabel"), Text("LevelLabel"), Text("ExperienceLabel") });
        Assert.Equal(4, App.GameInventoryManager.CropInventoryItemList.Count);
    }

    /// <summary>
    /// Dragging the background by (200, 50) moves WorldBase to x 200 and closes the open crop shop.
    /// Pinches far past range clamp the zoom at 2.0 and 0.7, with WorldBase's scale following it,
    /// and a small pinch from 0.7 raises it again.
    /// </summary>
    [Fact]
    public void World_DragPansAndClosesShop_PinchZoomStaysWithinLimits()
    {
        using GameSession game = new GameSession();
        game.Do("tap CropShopButton", "wait 0.5", "drag WorldBackground 200 50", "wait 0.5");
        Assert.Equal(200f, Find("WorldBase").transform.localPosition.x, 1);
        Assert.False(App.IsCropInventoryTabOpen);
        game.Do("pinch 100000");
        Assert.Equal(2.0f, App.CurrentZoomValue);
        Assert.Equal(2.0f, Find("WorldBase").transform.localScale.x);
        game.Do("pinch -100000");
        Assert.Equal(0.7f, App.CurrentZoomValue);
        game.Do("pinch 100");
        Assert.True(App.CurrentZoomValue > 0.7f);
    }

    /// <summary>
    /// Crop item #1 costs 10, while #3 needs level 2, shows that need, is disabled and is tinted
    /// grey. The arrows page the crop view between x 0 and −640, and a second shop tap closes it.
    /// </summary>
    [Fact]
    public void CropShop_OpensSlidesAndGreysOtherLevels()
    {
        using GameSession game = new GameSession();
        game.Do("tap CropShopButton", "wait 0.5");
        Assert.True(App.IsCropInventoryTabOpen);
        Assert.Equal("10", Text("CropItem#1/2_ItemCost"));
        Assert.Equal("Level : 2", Text("CropItem#3/2_ItemCost"));
        Assert.True(Find("CropItem#3").GetComponent<CropInventoryItemScript>().Disabled);
        Assert.Equal(Color.gray, Find("CropItem#3").GetComponent<UISprite>().color);
        game.Do("tap CropLeftButton");
        Assert.Equal(0f, Find("CropScrollView").transform.localPosition.x, 1);
        game.Do("tap CropRightButton");
        Assert.Equal(-640f, Find("CropScrollView").transform.localPosition.x, 1);
        game.Do("tap CropLeftButton");
        Assert.Equal(0f, Find("CropScrollView").transform.localPosition.x, 1);
        game.Do("tap CropShopButton", "wait 0.5");
        Assert.False(App.IsCropInventoryTabOpen);

        // The machine view pages by 100 rather than the crop view's 640.
        game.Do("tap MachineShopButton", "wait 0.5", "tap MachineLeftButton");
        Assert.Equal(0f, Find("MachineScrollView").transform.localPosition.x, 1);
        game.Do("tap MachineRightButton");
        Assert.Equal(-100f, Find("MachineScrollView").transform.localPosition.x, 1);
    }

    [Fact]
    public void Planting_PaysForEachPlotAndGrows_TooFewCoinsShowsNotEnoughCash()
    {
        using GameSession game = new GameSession();
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile");
        HarvestTileScript plot = Find("HarvestTile").GetComponent<HarvestTileScript>();
        // Counts every plot occupied after the drag and expects 10 coins for each, so three
        // planted plots would leave 1000 − 30 = 970.
        int planted = Array.FindAll(Plots(), p => p.HarvestState == HarvestTileState.HTS_OCCUPIED).Length;
        Assert.Equal(HarvestTileState.HTS_OCCUPIED, plot.HarvestState);
        Assert.Equal(1000 - 10 * planted, Stats.Coins);
        Assert.Equal("crop_wheat_1", Sprite("HarvestTile"));
        game.Do("wait 16");
        Assert.Equal("crop_wheat_3", Sprite("HarvestTile"));
        // After 16 s the label shows under ten seconds left, anything from 00:00 to 00:09.
        Assert.Matches("^00:0[0-9]$", Text("HarvestTile#1/CropGrowthStatusLabel"));

        // Five coins is below the 10-coin price, so the next drag takes nothing and writes the
        // refusal into plot #2's label.
        Stats.Coins = 5;
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile#2");
        Assert.Equal(5, Stats.Coins);
        Assert.Equal("Not Enough Cash!", Text("HarvestTile#2/CropGrowthStatusLabel"));
    }

    [Fact]
    public void Harvest_ReadyGivesStock_GrowingShowsSpeedUp_EmptyOpensShop()
    {
        using GameSession game = new GameSession();
        // After 21 s the crop is ready. Harvesting adds 2 to item 0, taking it from 10 to 12,
        // grants 5 experience and empties the tile.
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile", "wait 21", "tap HarvestTile");
        Assert.Equal(12, Stock(0));
        Assert.Equal(5f, Stats.Experience);
        Assert.Equal("tile_akker_empty_1", Sprite("HarvestTile"));
        Assert.Equal("2", Text("HarvestTile#1/CropIcon/Label"));

        // Tapping a growing plot shows its timer and the speed-up button at x 420. That button
        // readies the crop for one diamond, taking diamonds from 5 to 4.
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile", "tap HarvestTile", "wait 0.5");
        Assert.True(IsShown("HarvestTile#1/CropGrowthStatusLabel"));
        Assert.Equal(420f, Find("DiamondSpeedUpButton").transform.localPosition.x, 1);
        game.Do("tap DiamondSpeedUpButton");
        Assert.Equal(HarvestTileState.HTS_CROPREADY, Plots()[0].HarvestState);
        Assert.Equal(4, Stats.Diamonds);
        Assert.Equal("4", Text("DiamondsLabel"));

        // With no diamonds the speed-up is refused by a message box, and plot #2 stays occupied.
        Stats.Diamonds = 0;
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile#2", "tap HarvestTile#2", "tap DiamondSpeedUpButton");
        Assert.Equal(" Not enough diamonds to speed up crop growth ", Text("MessageBoxPopup/ContentLabel"));
        Assert.Equal(HarvestTileState.HTS_OCCUPIED, Plots()[1].HarvestState);

        // Tapping plot #18, with nothing planted, opens the crop shop.
        game.Do("tap ContinueButton", "tap HarvestTile#18", "wait 0.5");
        Assert.True(App.IsCropInventoryTabOpen);

        // The button still shown after the crop grew and was harvested takes nothing.
        Stats.Diamonds = 5;
        game.Do("wait 16", "tap HarvestTile#2", "wait 4", "tap HarvestTile#2", "tap DiamondSpeedUpButton");
        Assert.Equal(5, Stats.Diamonds);
        Assert.Equal(HarvestTileState.HTS_EMPTY, Plots()[1].HarvestState);
    }

    /// <summary>
    /// Field #n is world item n + 6 here (#3 is item 9, #5 is item 11). A locked field describes
    /// the level it needs, an unlocked one is bought for 300 leaving 700, and a bought field turns
    /// active.
    /// </summary>
    [Fact]
    public void HarvestFields_LockedDescribes_UnlockedIsBought_PurchasedTurnsActive()
    {
        using GameSession game = new GameSession();
        game.Do("tap HarvestField#1");
        Assert.Equal("Big Field unlocks\nat level 2", Text("HarvestField#1/DescriptionLabel"));
        game.Do("tap HarvestField#3");
        Assert.Equal("Harvest Field", Text("PurchasePopup/TitleLabel"));
        Assert.Equal("300", Text("PurchasePopup/CoinsLabel"));
        game.Do("tap PurchaseButton");
        Assert.Equal(700, Stats.Coins);
        Assert.Equal(GameWorldItemState.MS_ACTIVE, State(9));
        // Two of the field's children are left out of the count, leaving its nine plots.
        Assert.Equal(9, Find("HarvestField#3").transform.childCount - 2);
        game.Do("tap HarvestField#5");
        Assert.Equal(GameWorldItemState.MS_ACTIVE, State(11));
        Assert.Equal(36, Plots().Length);
    }

    /// <summary>
    /// Machine names start with their world item index. The locked kitchen describes level 3, and
    /// the unlocked juicer is repaired for 500, becoming purchased with the repaired sprite. The
    /// sugarmill then costs more than the 500 left, so nothing changes, and a tap on the purchased
    /// juicer makes it active.
    /// </summary>
    [Fact]
    public void Machines_LockedDescribes_UnlockedIsRepaired_TooDearRefused_PurchasedTurnsActive()
    {
        using GameSession game = new GameSession();
        game.Do("tap 0_kitchen_broken");
        Assert.Equal("Kitchen\nRepair at level 3", Text("0_kitchen_broken/DescriptionLabel"));
        game.Do("tap 2_juicer_broken");
        Assert.Equal("Repair the Juicer", Text("PurchasePopup/DescLabel"));
        Assert.Equal("500", Text("PurchasePopup/CoinsLabel"));
        game.Do("tap PurchaseButton");
        Assert.Equal(500, Stats.Coins);
        Assert.Equal(GameWorldItemState.MS_PURCHASED, State(2));
        Assert.Equal("juicer_repaired", Sprite("2_juicer_broken"));
        game.Do("tap 3_sugarmill_broken", "tap PurchaseButton");
        Assert.Equal(" Not enough coins to unlock machine ", Text("MessageBoxPopup/ContentLabel"));
        Assert.Equal(500, Stats.Coins);
        Assert.Equal(GameWorldItemState.MS_UNLOCKED, State(3));
        game.Do("tap ContinueButton", "tap 2_juicer_broken");
        Assert.Equal(GameWorldItemState.MS_ACTIVE, State(2));
        Assert.Equal("juicer_active", Sprite("2_juicer_broken"));
    }

    /// <summary>
    /// Holding for 1.5 s lifts the mill, tinted green with a flip button. Over the bakery it turns
    /// red and stays in drag mode. Moved 250 down onto free ground, it settles within a second,
    /// white, between y 330 and 370, with the button gone. Flipping mirrors it to an x scale of −1
    /// and ends drag mode.
    /// </summary>
    [Fact]
    public void MovingMachine_LongPressLifts_OverlapIsRed_GreenDropSettles_FlipMirrors()
    {
        using GameSession game = new GameSession();
        game.Do("hold 5_mill_active 1.5");
        Assert.Equal(Color.green, Find("5_mill_active").GetComponent<UISprite>().color);
        Assert.True(IsShown("5_mill_active/FlipButton"));
        game.Do("drag 5_mill_active 4_bakery_repaired");
        Assert.Equal(Color.red, Find("5_mill_active").GetComponent<UISprite>().color);
        Assert.True(App.IsMachineInDragMode);
        game.Do("drag 5_mill_active 0 -250", "wait 1");
        Assert.False(App.IsMachineInDragMode);
        Assert.Equal(Color.white, Find("5_mill_active").GetComponent<UISprite>().color);
        Assert.InRange(Find("5_mill_active").transform.localPosition.y, 330f, 370f);
        Assert.False(IsShown("5_mill_active/FlipButton"));
        game.Do("hold 5_mill_active 1.5", "tap FlipButton");
        Assert.Equal(-1f, Find("5_mill_active").transform.localScale.x);
        Assert.False(App.IsMachineInDragMode);
    }

    [Fact]
    public void Production_PlaceTakesStock_ReadySlotGivesProduct_FastForwardCostsDiamond()
    {
        using GameSession game = new GameSession();
        // Product 1 takes 2 of item 0 (10 to 8) and runs a 10-second slot. Collecting it gives 2
        // of item 5 and empties the slot.
        game.Do("tap 5_mill_active", "tap Product_1", "tap PlaceButton");
        Assert.Equal(8, Stock(0));
        Assert.Equal("00:10", Text("Slot_1/TimeLabel"));
        game.Do("wait 11");
        Assert.Equal("Done!", Text("Slot_1/TimeLabel"));
        game.Do("tap Slot_1");
        Assert.Equal(2, Stock(5));
        Assert.Equal("Empty!", Text("Slot_1/TimeLabel"));

        // Fast-forwarding a running slot costs one diamond, from 5 to 4.
        game.Do("tap Product_1", "tap PlaceButton", "tap FastForwardButton");
        Assert.Equal(4, Stats.Diamonds);
        Assert.Equal("Done!", Text("Slot_1/TimeLabel"));

        // Leaves one of item 0, below the 2 the product takes, so placing is refused and nothing
        // is taken.
        App.GamePlayerManager.PlayerInventoryList[0].ItemAmount = 1;
        game.Do("tap Product_1", "tap PlaceButton");
        Assert.Equal(" Not enough items to produce the machine product ", Text("MessageBoxPopup/ContentLabel"));
        Assert.Equal(1, Stock(0));

        // With no diamonds, fast-forward opens the store instead, leaving diamonds at 0 and stock
        // at the 8 left after the place. A further place after closing the store still leaves 8.
        Stats.Diamonds = 0;
        App.GamePlayerManager.PlayerInventoryList[0].ItemAmount = 10;
        game.Do("tap ContinueButton", "tap Product_1", "tap PlaceButton", "tap FastForwardButton");
        Assert.True(IsShown("InAppPopup"));
        Assert.Equal(0, Stats.Diamonds);
        Assert.Equal(8, Stock(0));
        game.Do("tap InAppPopup/ExitButton", "tap Product_1", "tap PlaceButton");
        Assert.Equal(8, Stock(0));
    }

    /// <summary>
    /// CostLabel reads have/need. The upgrade button stays hidden until every need is met, and
    /// paying 2 diamonds for item 4 meets its need (5 to 3). Upgrading closes the popup, sets level
    /// 1, swaps the sprite and shows a third slot but not a fourth.
    /// </summary>
    [Fact]
    public void Upgrade_ShowsHaveNeed_DiamondsStandIn_RaisesLevelSlotsAndSprite()
    {
        using GameSession game = new GameSession();
        game.Do("tap 5_mill_active", "tap UpgradeButton");
        Assert.Equal("2/1", Text("UpgradeItem_1/CostLabel"));
        Assert.Equal("0/1", Text("UpgradeItem_4/CostLabel"));
        Assert.False(IsShown("MachineUpgradePopup/UpgradeButton"));
        game.Do("tap ConsumeDiamondButton#4");
        Assert.Equal(3, Stats.Diamonds);
        Assert.False(IsShown("UpgradeItem_4/ConsumeDiamondButton"));
        Assert.True(IsShown("MachineUpgradePopup/UpgradeButton"));
        game.Do("tap MachineUpgradePopup/UpgradeButton");
        Assert.False(IsShown("MachineUpgradePopup"));
        Assert.Equal(1, App.GameWorldManager.GameWorldItemList[5].CurrentPopupUpgradeLevel);
        Assert.Equal("mill_upgrade_1", Sprite("5_mill_active"));
        Assert.True(IsShown("Slot_3"));
        Assert.False(IsShown("Slot_4"));

        // With 100 diamonds covering items 2 to 4, the second upgrade reaches level 2, after which
        // the machine popup hides its upgrade button.
        Stats.Diamonds = 100;
        game.Do("tap UpgradeButton", "tap UpgradeItem_2/ConsumeDiamondButton", "tap UpgradeItem_3/ConsumeDiamondButton", "tap UpgradeItem_4/ConsumeDiamondButton", "tap MachineUpgradePopup/UpgradeButton", "wait 1");
        Assert.Equal(2, App.GameWorldManager.GameWorldItemList[5].CurrentPopupUpgradeLevel);
        Assert.False(IsShown("MachinePopup/UpgradeButton"));
    }

    /// <summary>
    /// At 4.5 s the customer stands at x 900. Offer 0 asks for wheat, and selling 3 of item 0 pays
    /// 30 coins and 5 experience. By 12 s the customer is at x 1600 with five tile states, and a
    /// second later has moved back below x 1600.
    /// </summary>
    [Fact]
    public void Customer_WalksIn_SellsForCoins_ShortOffersDiamonds_NoSendsAway_NextComes()
    {
        using GameSession game = new GameSession();
        CustomerTileScript customer = Find("Customer").GetComponent<CustomerTileScript>();
        game.Do("wait 4.5");
        Assert.Equal(900f, customer.transform.localPosition.x, 1);
        customer.CurrentCustomerOfferIndex = 0;
        game.Do("tap Customer");
        Assert.Equal("I want to buy Wheat", Text("CustomerMessage"));
        Assert.Equal("You have : 10", Text("PlayerStats"));
        game.Do("tap YesSureButton");
        Assert.Equal(1030, Stats.Coins);
        Assert.Equal(5f, Stats.Experience);
        Assert.Equal(7, Stock(0));
        Assert.False(IsShown("CustomerPopup"));
        foreach (CustomerInventoryItemDataScript kind in App.GameInventoryManager.CustomerInventoryItemList) kind.CustomerSpriteList.Add(kind.CustomerIdleSprite);
        game.Do("wait 7.5");
        Assert.Equal(1600f, customer.transform.localPosition.x, 1);
        Assert.Equal(5, customer.TileStateList.Count);
        game.Do("wait 1");
        Assert.True(customer.transform.localPosition.x < 1600f);

        game.Do("wait 4");
        // Offer 2 cannot be met from stock, so accepting shows a 4-diamond completion. PleaseWait
        // closes the popup, and NoSorry mirrors the customer to an x scale of −1 without changing
        // coins.
        customer.CurrentCustomerOfferIndex = 2;
        game.Do("tap Customer", "tap YesSureButton");
        Assert.Equal("Complete for  : 4", Text("CompleteByDiamondsLabel"));
        game.Do("tap PleaseWaitButton");
        Assert.False(IsShown("CustomerPopup"));
        game.Do("tap Customer", "tap NoSorryButton", "wait 1");
        Assert.False(IsShown("CustomerPopup"));
        Assert.Equal(-1f, customer.transform.localScale.x);
        Assert.Equal(1030, Stats.Coins);
    }

    /// <summary>
    /// Buying the plane costs 500 and makes item 15 active with the parked sprite. Selecting note 2
    /// shifts the orders so that order 1 asks for 3 milk and order 2 for wheat. Discarding turns
    /// the note into a timer without its coin icon within 2.5 s.
    /// </summary>
    [Fact]
    public void Plane_LockedDescribes_BoughtFor500_NotesDiscardAndDispatchFliesOutAndBack()
    {
        using GameSession game = new GameSession();
        game.Do("tap Plane", "tap PurchaseButton");
        Assert.Equal(500, Stats.Coins);
        Assert.Equal(GameWorldItemState.MS_ACTIVE, State(15));
        Assert.Equal("vehicles_plane_2", Sprite("Plane"));
        game.Do("tap Plane");
        Assert.Equal("Wheat", Text("Order_1/SpeechCloud/Label"));
        Assert.False(IsShown("Order_2"));
        game.Do("tap Note_2");
        Assert.Equal("3", Text("Order_1/AmountLabel"));
        Assert.Equal("Milk", Text("Order_1/SpeechCloud/Label"));
        Assert.Equal("Wheat", Text("Order_2/SpeechCloud/Label"));
        Assert.False(IsShown("Order_3"));
        Assert.True(Find("Note_2").GetComponent<PlaneNoteButtonItemScript>().IsCurrentlySelected);
        game.Do("tap DiscardButton", "wait 2.5");
        Assert.Equal("Timer", Sprite("Note_2"));
        Assert.False(IsShown("Note_2/CoinIcon"));
        Vector3 parked = Find("Plane").transform.localPosition;
        // Dispatch closes the popup and flies the plane off its parked spot. 16 s after dispatch
        // it is back exactly there with the parked sprite.
        game.Do("tap DispatchButton", "wait 3");
        Assert.False(IsShown("PlanePopup"));
        Assert.StartsWith("vehicles_plane_fly", Sprite("Plane"));
        Assert.NotEqual(parked, Find("Plane").transform.localPosition);
        game.Do("wait 13");
        Assert.Equal("vehicles_plane_2", Sprite("Plane"));
        Assert.Equal(parked, Find("Plane").transform.localPosition);

        // Forcing item 15 back to locked shows the level 5 description on the next tap.
        App.GameWorldManager.GameWorldItemList[15].CurrentState.StateType = GameWorldItemState.MS_LOCKED;
        game.Do("tap Plane");
        Assert.Equal("Plane \nRepair at Level 5", Text("Plane/DescriptionLabel"));
    }

    /// <summary>
    /// Storage lays 25 entries over four grids, 9 + 4 + 8 + 4. Entry 1 holds 10 and entry 25 has
    /// the screw icon.
    /// </summary>
    [Fact]
    public void Storage_ShowsEntries0To24InFourGrids_PressShowsName()
    {
        using GameSession game = new GameSession();
        game.Do("tap StorageTile", "wait 0.1");
        Assert.Equal(new[] { 9, 4, 8, 4 }, new[] { Find("Grid_1").transform.childCount, Find("Grid_2").transform.childCount, Find("Grid_3").transform.childCount, Find("Grid_4").transform.childCount });
        Assert.Equal("10", Text("StorageItem#1/AmountLabel"));
        Assert.Equal("icon_upgradeitem_screw", Sprite("StorageItem#25/ItemIcon"));
        // Press and Release go straight to game.Screen, so the name cloud can be checked while the
        // press is held.
        game.Screen.Press(Find("StorageItem#4"));
        Assert.True(IsShown("StorageItem#4/SpeechCloud"));
        Assert.Equal("Mushroom", Text("StorageItem#4/SpeechCloud/NameLabel"));
        game.Screen.Release(Find("StorageItem#4"), false);
        Assert.False(IsShown("StorageItem#4/SpeechCloud"));
    }

    /// <summary>
    /// A drag spins the wheel, and by 12 s it has stopped with the black sprite, the pictured
    /// reward's item holds 10 and the spin-again price is 2. Paying that leaves 3 diamonds and
    /// restores the sprite, while 1 diamond opens the store and keeps the 1.
    /// </summary>
    [Fact]
    public void PrizeWheel_DragSpinsAndStopRewards_SpinAgainCostsDiamonds()
    {
        using GameSession game = new GameSession();
        game.Do("tap WheelTile", "drag Wheel 10 100", "wait 12");
        Assert.Equal(0f, Find("Wheel").rigidbody.angularVelocity.z);
        Assert.Equal("WheelBlack", Sprite("Wheel"));
        Assert.Equal("2", Text("DiamondsRequiredLabel"));
        string reward = Sprite("WheelOfFortunePopup/ItemIcon");
        Assert.Equal(10, App.GamePlayerManager.PlayerInventoryList.Find(i => i.ItemIcon.SpriteName == reward).ItemAmount);
        game.Do("tap SpinAgainButton");
        Assert.Equal(3, Stats.Diamonds);
        Assert.Equal("Wheel", Sprite("Wheel"));
        Stats.Diamonds = 1;
        game.Do("drag Wheel 10 100", "wait 12", "tap SpinAgainButton");
        Assert.True(IsShown("InAppPopup"));
        Assert.Equal(1, Stats.Diamonds);
    }

    /// <summary>
    /// The audio button pauses and resumes the listener, and 12 volume-up then 25 volume-down taps
    /// show the volume clamps at 1 and 0. Only the farm name Debug shows the debug tools. They add
    /// 100000 coins (1000 to 101000), 1000 diamonds (5 to 1005) and one level per tap, stopping at
    /// the level table's count.
    /// </summary>
    [Fact]
    public void Settings_AudioVolume_DebugNameShowsTestButtons()
    {
        using GameSession game = new GameSession();
        game.Do("tap SettingsButton", "tap AudioButton");
        Assert.Equal("Audio : Off", Text("AudioButton/Label"));
        Assert.True(AudioListener.pause);
        game.Do("tap AudioButton");
        Assert.Equal("Audio : On", Text("AudioButton/Label"));
        Assert.False(AudioListener.pause);
        for (int i = 0; i < 12; i++) game.Do("tap VolumeUpButton");
        Assert.Equal(1f, AudioListener.volume);
        for (int i = 0; i < 25; i++) game.Do("tap VolumeDownButton");
        Assert.Equal(0f, AudioListener.volume);

        game.Do("type FarmNameInput Farmer", "tap ApplyButton");
        Assert.False(IsShown("DebugToolButton"));
        game.Do("type FarmNameInput Debug", "tap ApplyButton", "tap DebugToolButton", "tap AddCoinsButton", "tap AddDiamondsButton", "tap LevelUpButton");
        Assert.Equal("101000", Text("CoinsLabel"));
        Assert.Equal("1005", Text("DiamondsLabel"));
        Assert.Equal("2", Text("LevelLabel"));
        for (int i = 0; i < 12; i++) game.Do("tap LevelUpButton");
        Assert.Equal(App.GameWorldManager.GameLevelItemList.Count, Stats.Level);
    }

    /// <summary>
    /// The first two packs are unpaid and print Fail. AnswerPaidForTest lets the third succeed, yet
    /// diamonds stay at 5.
    /// </summary>
    [Fact]
    public void InApp_EachPackAsksTheStore_UnpaidShowsFail()
    {
        using GameSession game = new GameSession();
        // Console output is captured and restored in finally, so later writes reach the real
        // console.
        TextWriter console = Console.Out;
        StringWriter shown = new StringWriter();
        Console.SetOut(shown);
        try
        {
            game.Do("tap InAppButton", "tap Pack50Button", "tap Pack3750Button");
            InAppPurchaseManager.instance.AnswerPaidForTest();
            game.Do("tap Pack130Button");
        }
        finally { Console.SetOut(console); }
        // Carriage returns are stripped so the text matches under either newline convention.
        Assert.Equal("Fail: Payment for 50 was not made\nFail: Payment for 3750 was not made\nSuccess: product 130 is purchased\n", shown.ToString().Replace("\r", ""));
        Assert.Equal(5, Stats.Diamonds);
    }

    /// <summary>
    /// Continue and the message box's exit both close the refusal. A closed machine popup or plane
    /// popup opens again on the next tap, the plane's only once it has been bought.
    /// </summary>
    [Fact]
    public void MessageBoxAndExitButtons_CloseTheirPopup_MachineAndPlanePopupsOpenAgain()
    {
        using GameSession game = new GameSession();
        game.Do("tap 3_sugarmill_broken", "tap PurchaseButton", "tap ContinueButton");
        Assert.False(IsShown("MessageBoxPopup"));
        game.Do("tap 3_sugarmill_broken", "tap PurchaseButton", "tap MessageBoxPopup/ExitButton");
        Assert.False(IsShown("MessageBoxPopup"));
        game.Do("tap 5_mill_active", "tap ExitButton", "tap 5_mill_active");
        Assert.True(IsShown("MachinePopup"));
        game.Do("tap ExitButton", "tap Plane", "tap PurchaseButton", "tap Plane", "tap ExitButton", "tap Plane");
        Assert.True(IsShown("PlanePopup"));
    }

    [Fact]
    public void Leaderboard_TileOpensPopupThatCloses()
    {
        using GameSession game = new GameSession();
        game.Do("tap LeaderboardTile");
        Assert.True(IsShown("LeaderBoardPopup"));
        game.Do("tap ExitButton");
        Assert.False(IsShown("LeaderBoardPopup"));
    }

    /// <summary>
    /// 46 experience plus the harvest's 5 is 51, and level 2 needs 50, leaving 1. The rise plays
    /// the level sound once, unlocks the dairy with its mark and field item 7, and keeps the
    /// kitchen locked. It also opens crop #3 at 30 coins, while #4 waits for level 3.
    /// </summary>
    [Fact]
    public void Level_ExperienceAtTableValueRaisesLevel_PlaysSound_UnlocksMachinesAndFields()
    {
        using GameSession game = new GameSession();
        Stats.Experience = 46;
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile", "tap HarvestTile", "tap DiamondSpeedUpButton", "tap HarvestTile");
        Assert.Equal(2, Stats.Level);
        Assert.Equal(1f, Stats.Experience);
        Assert.Equal("2", Text("LevelLabel"));
        Assert.Equal(1, App.GameSoundManager.LevelUpSound.timesPlayed);
        Assert.Equal(GameWorldItemState.MS_UNLOCKED, State(1));
        Assert.True(IsShown("1_dairy_broken/ExclamationMark"));
        Assert.Equal(GameWorldItemState.MS_LOCKED, State(0));
        Assert.Equal(GameWorldItemState.MS_UNLOCKED, State(7));
        Assert.Equal("field_unlocked", Sprite("HarvestField#1"));
        Assert.Equal("30", Text("CropItem#3/2_ItemCost"));
        Assert.False(Find("CropItem#3").GetComponent<CropInventoryItemScript>().Disabled);
        Assert.Equal("Level : 3", Text("CropItem#4/2_ItemCost"));
        Assert.Equal("10", Text("CropItem#1/2_ItemCost"));
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile");
        Assert.Equal(HarvestTileState.HTS_OCCUPIED, Plots()[0].HarvestState);
    }

    /// <summary>
    /// One session plants, speeds up and harvests with a temporary save folder. A second session on
    /// that folder reads back 4 diamonds, 5 experience, 12 of item 0 and under 1000 coins.
    /// </summary>
    [Fact]
    public void Saving_StatsAndInventoryGoToTheDeviceCopyAndAreReadBackAtStart()
    {
        string save = Directory.CreateTempSubdirectory("farm-save").FullName;
        try
        {
            // A using without braces disposes the first session before the save file is checked.
            using (GameSession game = new GameSession(Scenes.Game, save))
                game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile", "tap HarvestTile", "tap DiamondSpeedUpButton", "tap HarvestTile");
            Assert.True(File.Exists(Path.Combine(save, "PlayerStatsData.json")));
            using (GameSession game = new GameSession(Scenes.Game, save))
            {
                Assert.Equal("4", Text("DiamondsLabel"));
                Assert.Equal("5", Text("ExperienceLabel"));
                Assert.Equal(12, Stock(0));
                Assert.True(Stats.Coins < 1000);
            }
        }
        finally { Directory.Delete(save, true); }
    }

    /// <summary>
    /// The trees and the player move from their first sprite to their second within 7 s.
    /// </summary>
    [Fact]
    public void Ambient_TreesAndPlayerCycleTheirSprites()
    {
        using GameSession game = new GameSession();
        Assert.Equal("tree_1", Sprite("Tree_1"));
        Assert.Equal("player_1", Sprite("Player"));
        game.Do("wait 7");
        Assert.Equal("tree_2", Sprite("Tree_1"));
        Assert.Equal("player_2", Sprite("Player"));
    }
}
