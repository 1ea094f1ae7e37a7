/*
 * Checks the rules beneath the scene tests more finely: the countdown timer against the engine
 * clock, the managers' JSON save, load and clear calls, and refusals when coins, diamonds or stock
 * fall short. It also covers wheel sectors, level steps and the harvest bonus draw. Most tests
 * open a GameSession and use its statically imported helpers, while the timer test resets the
 * engine and advances it directly. Stop and Harvest are local helpers: one sets the wheel's
 * resting angle, the other runs one plant, grow and harvest cycle.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static GameSession;

/// <summary>The rules the jobs rest on: timers, costs and refusals, stock, wheel, levels, saving.</summary>
public class RuleTests
{
    [Fact]
    public void Timer_CountsDownInGameTimeAndEnds()
    {
        Engine.Reset();
        TimeHelperScript timer = new TimeHelperScript(90);
        timer.InitializeTimer();
        Engine.Run(30.7f);
        Assert.True(timer.UpdateTimer());
        // 90 − 30.7 leaves 59.3 s, shown as 01:00, so partial seconds round up.
        Assert.Equal("01:00", timer.TimeText);
        Engine.Run(60f);
        Assert.False(timer.UpdateTimer());
        Assert.True(timer.TimerEnded);
        // Once ended, the text holds at 00:00, and fast-forwarding changes it to Done!.
        Assert.Equal("00:00", timer.TimeText);
        timer.FastForwardTimer();
        Assert.Equal("Done!", timer.TimeText);

        // A restart keeps the length, a pause does not count, a timer of no seconds ends.
        TimeHelperScript paused = new TimeHelperScript(90);
        paused.CountMinutes = 1;
        paused.InitializeTimer();
        paused.InitializeTimer();
        paused.StopTimer();
        Engine.Run(60f);
        paused.StartTimer();
        Engine.Run(10.5f);
        Assert.True(paused.UpdateTimer());
        // 90 s plus the CountMinutes minute is 150 s. The 60 paused seconds don't count, so 139.5
        // s remain, shown as 02:20; a second minute from the repeated InitializeTimer would have
        // shown 03:20.
        Assert.Equal("02:20", paused.TimeText);
        Assert.False(new TimeHelperScript().UpdateTimer());
    }

    [Fact]
    public void Managers_SaveAndReadBackTheirJsonFiles()
    {
        using GameSession game = new GameSession();
        GameWorldManagerScript world = App.GameWorldManager;
        world.SaveAppStorageGameWorldData();
        world.GameWorldItemList[0].CurrentPosition[0] = 5;
        world.LoadAppStorageGameWorldData();
        // Loading discards the in-memory change and restores the saved x of −1200.
        Assert.Equal(-1200f, world.GameWorldItemList[0].CurrentPosition[0]);
        Assert.Equal(GameWorldItemState.MS_LOCKED, world.GameWorldItemList[0].CurrentState.StateType);
        world.AddGameWorldItem(new GameWorldItemDataScript(16, "Barn", 0, 2, world.GameWorldItemList[0].CurrentState, Vector3.zero, 1, 0, 0));
        world.RemoveGameWorldItem(world.GameWorldItemList[3]);
        // Add and Remove persist without an explicit save: one in and one out leaves 16 items on
        // reload, with Barn last at index 15.
        world.LoadAppStorageGameWorldData();
        Assert.Equal(16, world.GameWorldItemList.Count);
        Assert.Equal("Barn", world.GameWorldItemList[15].ItemName);
        world.ClearAppStorageGameWorldData();
        world.LoadAppStorageGameWorldData();
        Assert.Empty(world.GameWorldItemList);

        world.AddInstallGameLevelItem(new GameLevelItemDataScript(11, 600));
        world.LoadInstallGameLevelData();
        Assert.Equal(600, world.GameLevelItemList[10].Experience);
        world.LoadInstallGameWorldStateData();
        Assert.Equal("Mill", world.GameWorldItemStateList[0].ItemNameList[0]);

        GameInventoryManagerScript inventory = App.GameInventoryManager;
        inventory.SaveAppStorageCustomerOffersData();
        inventory.CustomerOffersList.Clear();
        inventory.LoadAppStorageCustomerOffersData();
        Assert.Equal(3, inventory.CustomerOffersList.Count);
        Assert.Equal(4, inventory.CustomerOffersList[2].PayInDiamonds);
        inventory.RemoveCropInventoryItemData(inventory.CropInventoryItemList[3]);
        // The crop removal is persisted as well, so reloading install data gives 3 of the 4 crops.
        inventory.LoadInstallCropInventoryData();
        Assert.Equal(3, inventory.CropInventoryItemList.Count);
        inventory.ClearAppStorageMachineInventoryData();
        Assert.Equal("[]", File.ReadAllText(Path.Combine(game.SaveFolder, "MachineInventoryData.json")));
        inventory.LoadAppStoragePlaneOffersData();
        Assert.Empty(inventory.PlaneOffersList);

        Stats.Coins = 77;
        App.GamePlayerManager.SaveAppStoragePlayerStatsData();
        Stats.Coins = 0;
        App.GamePlayerManager.LoadAppStoragePlayerStatsData();
        Assert.Equal(77, Stats.Coins);
    }

    /// <summary>
    /// 299 coins is below both the 300 a field costs and the plane's 500, so both purchases are
    /// refused and both items stay unlocked. One diamond cannot pay for an upgrade item, so the
    /// upgrade popup is swapped for the store.
    /// </summary>
    [Fact]
    public void Purchases_TooFewCoinsOrDiamonds_TakeNothing()
    {
        using GameSession game = new GameSession();
        Stats.Coins = 299;
        game.Do("tap Plane", "tap PurchaseButton");
        Assert.Equal(" Not enough coins to unlock plane ", Text("MessageBoxPopup/ContentLabel"));
        game.Do("tap ContinueButton", "tap HarvestField#3", "tap PurchaseButton");
        Assert.Equal(" Not enough coins to unlock harvest field ", Text("MessageBoxPopup/ContentLabel"));
        Assert.Equal(299, Stats.Coins);
        Assert.Equal(GameWorldItemState.MS_UNLOCKED, State(15));
        Assert.Equal(GameWorldItemState.MS_UNLOCKED, State(9));

        Stats.Diamonds = 1;
        game.Do("tap ContinueButton", "tap 5_mill_active", "tap UpgradeButton", "tap ConsumeDiamondButton#4");
        Assert.False(IsShown("MachineUpgradePopup"));
        Assert.True(IsShown("InAppPopup"));
        Assert.Equal(1, Stats.Diamonds);
    }

    /// <summary>
    /// Offer 2 costs 4 diamonds to complete. With 3 the store opens and nothing changes. With 5,
    /// one diamond is left, 500 coins are paid and item 7's stock ends at 0, not below.
    /// </summary>
    [Fact]
    public void CustomerCompletedForDiamonds_StockNeverBelowZero_TooFewDiamondsOpensStore()
    {
        using GameSession game = new GameSession();
        CustomerTileScript customer = Find("Customer").GetComponent<CustomerTileScript>();
        game.Do("wait 4.5");
        customer.CurrentCustomerOfferIndex = 2;
        Stats.Diamonds = 3;
        game.Do("tap Customer", "tap YesSureButton", "tap CompleteForDiamondsButton");
        Assert.True(IsShown("InAppPopup"));
        Assert.Equal(3, Stats.Diamonds);
        Assert.Equal(1000, Stats.Coins);
        Stats.Diamonds = 5;
        game.Do("tap InAppPopup/ExitButton", "tap YesSureButton", "tap CompleteForDiamondsButton");
        Assert.Equal(1, Stats.Diamonds);
        Assert.Equal(1500, Stats.Coins);
        Assert.Equal(0, Stock(7));
    }

    /// <summary>
    /// 170° and 350° land on empty sectors that give nothing, and the price shows 0. 50° gives item
    /// 21 and 200° gives item 0. A paid respin costs 2 (5 to 3), after which the price shows 4.
    /// </summary>
    [Fact]
    public void Wheel_SectorDecidesReward_EmptySectorsGiveNothingAndKeepPrice()
    {
        using GameSession game = new GameSession();
        game.Do("tap WheelTile", "drag Wheel 10 100");
        GameObject wheel = Find("Wheel");
        Stop(wheel, 170f);
        Assert.Equal("0", Text("DiamondsRequiredLabel"));
        Stop(wheel, 350f);
        Assert.Equal("0", Text("DiamondsRequiredLabel"));
        Stop(wheel, 50f);
        Assert.Equal(12, Stock(21));
        Assert.Equal("2", Text("DiamondsRequiredLabel"));
        Stop(wheel, 200f);
        Assert.Equal(10, Stock(0));
        game.Do("tap SpinAgainButton", "drag Wheel 10 100");
        Stop(wheel, 200f);
        Assert.Equal(20, Stock(0));
        Assert.Equal("4", Text("DiamondsRequiredLabel"));
        Assert.Equal(3, Stats.Diamonds);
    }

    /// <summary>
    /// Zeroes the spin, sets the z angle and runs one frame so the wheel reads the stopped angle as
    /// its sector.
    /// </summary>
    static void Stop(GameObject wheel, float angle)
    {
        wheel.rigidbody.angularVelocity = Vector3.zero;
        wheel.transform.localEulerAngles = new Vector3(0, 0, angle);
        Engine.Frame();
    }

    /// <summary>
    /// 500 experience over a 50 threshold rises only one level per UpdateGameStats call, leaving
    /// 450. The kitchen unlocks at level 3 alongside the dairy, and the level sound plays once per
    /// rise.
    /// </summary>
    [Fact]
    public void Level_RisesOneStepPerUpdate_UnlocksOnlyWhatTheLevelReaches()
    {
        using GameSession game = new GameSession();
        Stats.Experience = 500;
        App.UpdateGameStats();
        Assert.Equal(2, Stats.Level);
        Assert.Equal(450f, Stats.Experience);
        Assert.Equal(GameWorldItemState.MS_LOCKED, State(0));
        App.UpdateGameStats();
        Assert.Equal(3, Stats.Level);
        Assert.Equal(GameWorldItemState.MS_UNLOCKED, State(0));
        Assert.Equal(GameWorldItemState.MS_UNLOCKED, State(1));
        Assert.Equal(2, App.GameSoundManager.LevelUpSound.timesPlayed);

        // At the table's last level, even 100000 experience raises nothing.
        Stats.Level = App.GameWorldManager.GameLevelItemList.Count;
        Stats.Experience = 100000;
        App.UpdateGameStats();
        Assert.Equal(App.GameWorldManager.GameLevelItemList.Count, Stats.Level);
    }

    /// <summary>
    /// After the 20th harvest a pick from 21 to 29 is drawn. The harvest that brings the count to
    /// that pick gives one of items 21 to 24, shown as +1, and resets the count to 0 and the pick
    /// to −1.
    /// </summary>
    [Fact]
    public void HarvestBonus_DrawnAfter20Harvests_GivesOneUpgradeItemAndRestarts()
    {
        using GameSession game = new GameSession();
        App.HarvestCount = 19;
        Harvest(game);
        Assert.InRange(App.HarvestRandomPick, 21, 29);
        int before = Stock(21) + Stock(22) + Stock(23) + Stock(24);
        App.HarvestCount = App.HarvestRandomPick - 1;
        Harvest(game);
        Assert.Equal(before + 1, Stock(21) + Stock(22) + Stock(23) + Stock(24));
        Assert.Equal(0, App.HarvestCount);
        Assert.Equal(-1, App.HarvestRandomPick);
        Assert.Equal("+1", Text("HarvestTile#1/UpgradeIcon/Label"));
    }

    /// <summary>
    /// Plants on plot #1, waits the 21 s that are enough for a crop to ripen, then harvests it.
    /// </summary>
    static void Harvest(GameSession game)
    {
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile#1", "wait 21", "tap HarvestTile#1");
    }
}
