/*
 * Builds the three scenes in code rather than loading them: Register maps each scene name to a
 * builder, and the engine calls that builder when the scene is loaded by name. Each builder
 * creates GameObjects through a few small helpers, attaches the game scripts and fills their
 * public fields with the labels, sprites, buttons, tweens and prefabs those scripts use. Tweens
 * are added disabled and carry onFinished callbacks that name methods on the scripts, so animation
 * order is driven from the scripts. In the game scene, the managers and the popup prefab list are
 * built first, because the world tiles and HUD built later look popups up by index in that list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part: builds in code the three scenes that the engine would load from its scene
/// files, with the objects, inspector values, prefabs and tween callbacks the scripts read. Art is a
/// blank placeholder: atlases, clips and sprites are names only.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program.Main passes one of these names to Application.LoadLevel; each must match a name
    /// given to Engine.RegisterScene below, or the chosen scene has no builder.
    /// </summary>
    public const string Splash = "1_SplashScene", Intro = "2_CinematicScene", Game = "3_GameScene";

    /// <summary>
    /// Must run before any Application.LoadLevel call, and Program keeps that order; registering a
    /// name twice or leaving one out is not guarded here.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(Splash, BuildSplash);
        Engine.RegisterScene(Intro, BuildIntro);
        Engine.RegisterScene(Game, BuildGame);
    }

    // ---------------------------------------------------------------- helpers
    static GameObject Go(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        // Parenting uses SetParent with worldPositionStays false, so the position set next is
        // relative to the parent; with a null parent the object becomes a scene root.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        // Objects are deactivated only after parenting and positioning, so hidden objects still
        // get their final local position.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The object goes through Engine.MakePrefab and is then stored in prefab fields or
    /// PopupPrefabList, not placed under any scene root.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        Engine.MakePrefab(go);
        return go;
    }

    /// <summary>
    /// Defaults to 100 by 100. Several calls below pass string.Empty as the sprite name, leaving
    /// only the size fixed here.
    /// </summary>
    static UISprite Sprite(GameObject go, string sprite, int w = 100, int h = 100)
    {
        UISprite s = go.AddComponent<UISprite>();
        s.spriteName = sprite;
        s.SetDimensions(w, h);
        return s;
    }

    static UILabel Label(GameObject parent, string name, string text, float x = 0, float y = 0, bool active = true)
    {
        // Unlike Sprite and Box, which add to an existing object, this creates its own child
        // object named name under parent and returns the label component.
        UILabel l = Go(name, parent, x, y, 0, active).AddComponent<UILabel>();
        l.text = text;
        return l;
    }

    static BoxCollider Box(GameObject go, float w, float h, float d = 0)
    {
        // Depth defaults to 0; MachineTilePrefab is the only caller that gives a depth (10).
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.size = new Vector3(w, h, d);
        return b;
    }

    static UIButtonMessage Message(GameObject go, GameObject target, string function, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
    {
        // Several calls pass a null target or a null function name, so those fields stay null as
        // given; the trigger defaults to OnClick.
        UIButtonMessage m = go.AddComponent<UIButtonMessage>();
        m.target = target;
        m.functionName = function;
        m.trigger = trigger;
        return m;
    }

    static GameObject Button(GameObject parent, string name, GameObject target, string function, float x = 0, float y = 0, string text = null, bool active = true)
    {
        // Every button is a 120 by 50 sprite with a collider of the same size; a Label child is
        // added only when text is non-null, so FlipButton and ConsumeDiamondButton get none.
        GameObject go = Go(name, parent, x, y, 0, active);
        Sprite(go, "button", 120, 50);
        Box(go, 120, 50);
        Message(go, target, function);
        if (text != null) Label(go, "Label", text);
        return go;
    }

    static T Tween<T>(GameObject go, float duration, MonoBehaviour target = null, string finished = null) where T : UITweener, new()
    {
        // Each tween starts disabled so nothing animates when the scene is built; the customer's
        // walk is the only one switched on again below.
        T t = go.AddComponent<T>();
        t.enabled = false;
        t.duration = duration;
        // A callback is added only when a method name is given, and it is bound to target, so
        // target must be the script that owns that method.
        if (finished != null) t.onFinished.Add(new EventDelegate(target, finished));
        return t;
    }

    // A label or icon that rises and fades out when shown.
    static GameObject Floating(GameObject parent, string name, string sprite, MonoBehaviour target = null, string finished = null)
    {
        // Starts hidden at y 40. A null sprite makes a bare label on the object itself; any other
        // value, string.Empty included, makes a 50 by 50 icon with a label child 30 to its right.
        GameObject go = Go(name, parent, 0, 40, 0, false);
        if (sprite == null) go.AddComponent<UILabel>(); else { Sprite(go, sprite, 50, 50); Label(go, "Label", string.Empty, 30); }
        // Rises from y 40 to 140 over one second and carries the finished callback; the alpha
        // tween lasts 0.5 seconds, so the fade to 0 ends halfway through the rise.
        TweenPosition p = Tween<TweenPosition>(go, 1f, target, finished);
        p.from = new Vector3(0, 40, 0);
        p.to = new Vector3(0, 140, 0);
        TweenAlpha a = Tween<TweenAlpha>(go, 0.5f);
        a.to = 0f;
        return go;
    }

    static AudioSource Sound(GameObject parent, string name)
    {
        // Each sound gets its own child object, and the clip is a new AudioClip that carries only
        // the name.
        AudioSource s = Go(name, parent).AddComponent<AudioSource>();
        s.clip = new AudioClip { name = name };
        return s;
    }

    // ---------------------------------------------------------------- splash
    static void BuildSplash()
    {
        // SplashSceneScript sits on the root, so both tween callbacks below call into it.
        GameObject root = Go("SplashScene", null);
        SplashSceneScript splash = root.AddComponent<SplashSceneScript>();
        GameObject logo = Go("Logo", root);
        splash.SplashSprite = Sprite(logo, "splash_logo", 512, 256);
        // Scale and rotation both last 1.15 seconds, so the logo grows from nothing while turning
        // from -180 degrees; only the scale tween reports the end, through
        // SplashBounceInAnimFinished.
        splash.SplashTweenScale = Tween<TweenScale>(logo, 1.15f, splash, "SplashBounceInAnimFinished");
        splash.SplashTweenScale.from = Vector3.zero;
        splash.SplashTweenRotation = Tween<TweenRotation>(logo, 1.15f);
        splash.SplashTweenRotation.from = new Vector3(0, 0, -180);
        // The scale is set to zero by hand because the tweens start disabled; without this the
        // logo would show at full size until the bounce begins.
        logo.transform.localScale = Vector3.zero;
        GameObject loading = Label(root, "LoadingLabel", "Loading...", 0, -500).gameObject;
        // The loading label slides from y -500 up to -300 over three seconds, then calls
        // LoadingLabelAnimFinished.
        splash.LoadingLabelTweenPosition = Tween<TweenPosition>(loading, 3f, splash, "LoadingLabelAnimFinished");
        splash.LoadingLabelTweenPosition.from = new Vector3(0, -500, 0);
        splash.LoadingLabelTweenPosition.to = new Vector3(0, -300, 0);
    }

    // ---------------------------------------------------------------- intro
    static void BuildIntro()
    {
        GameObject root = Go("CinematicScene", null);
        CinematicSceneScript intro = root.AddComponent<CinematicSceneScript>();
        // Child names differ between panels: panel 1 uses "2_Item_01" with an extra underscore and
        // the others "2_Item01", so finishers and the checks below must use the exact spelling.
        string[][] panels =
        {
            new[] { "1_Background", "2_Item_01", "3_Item_02", "4_Item_03" },
            new[] { "1_Background", "2_Item01", "3_Item02", "4_Item03" },
            new[] { "1_Background", "2_Item01", "3_Item02", "4_Item03", "5_Item04" },
            new[] { "1_Background", "2_Item01" },
            new[] { "1_Background", "2_Item01a", "2_Item01b", "3_Item02", "4_Item03", "5_Item04", "6_Item05", "7_Item06a", "7_Item06b" },
        };
        // The child whose tween, when it ends, moves each panel on.
        string[] finishers = { "4_Item_03", "4_Item03", "4_Item03", "2_Item01", "3_Item02" };
        // Five panel containers, all built inactive; the intro script gets them through Scene_01
        // to Scene_05.
        GameObject[] scenes = new GameObject[5];
        for (int s = 0; s < 5; s++)
        {
            scenes[s] = Go("Scene_0" + (s + 1), root, 0, 0, 0, false);
            foreach (string child in panels[s])
            {
                // Every item starts active except "2_Item01b" in panel 5.
                GameObject item = Go(child, scenes[s], 0, 0, 0, child != "2_Item01b");
                bool finisher = child == finishers[s];
                // The callback name is built from the panel number, for example s = 2 gives
                // "OnFinishedScene03Animation".
                string finished = "OnFinishedScene0" + (s + 1) + "Animation";
                // Most items fade in forward and out in reverse; these only ever fade out, forward.
                bool fadesOut = s == 1 || child == "5_Item04" || s == 4 && child != "1_Background" && child != "2_Item01a" && child != "3_Item02";
                // Only panels 4 and 5 (s 3 and 4) end through the color tween; panels 1 to 3 give
                // the callback to the alpha, scale or slide tween added below instead.
                TweenColor color = Tween<TweenColor>(item, 1.5f, intro, s >= 3 && finisher ? finished : null);
                color.from = fadesOut ? Color.white : new Color(1, 1, 1, 0);
                color.to = fadesOut ? new Color(1, 1, 1, 0) : Color.white;
                // The sprite takes the tween's start color, so before the tween runs a fading-in
                // item is already transparent and a fading-out one already opaque; names come out
                // like "intro_1_3_Item_02".
                Sprite(item, "intro_" + (s + 1) + "_" + child, 400, 300).color = color.from;
                // In panel 1 the third and fourth items also spread apart, to x -200 and +200,
                // grow from half size and fade in from alpha 0, all over 1.5 seconds; the alpha
                // tween of "4_Item_03" carries that panel's callback.
                if (s == 0 && (child.StartsWith("3_") || child.StartsWith("4_")))
                {
                    Tween<TweenPosition>(item, 1.5f).to = new Vector3(child.StartsWith("3_") ? -200 : 200, 0, 0);
                    Tween<TweenScale>(item, 1.5f).from = new Vector3(0.5f, 0.5f, 1);
                    Tween<TweenAlpha>(item, 1.5f, intro, finisher ? finished : null).from = 0f;
                }
                // Panel 2's foreground items all grow from zero; only "4_Item03" reports the end.
                if (s == 1 && child != "1_Background") Tween<TweenScale>(item, 1.5f, intro, finisher ? finished : null).from = Vector3.zero;
                // In panel 3 only the finisher "4_Item03" moves, sliding in from x 600 to 0 at y
                // -192, and that slide ends the panel.
                if (s == 2 && finisher)
                {
                    TweenPosition slide = Tween<TweenPosition>(item, 1.5f, intro, finished);
                    slide.from = new Vector3(600, -192, 0);
                    slide.to = new Vector3(0, -192, 0);
                }
            }
        }
        // The panel order here is the order the intro script gets them in.
        intro.Scene_01 = scenes[0]; intro.Scene_02 = scenes[1]; intro.Scene_03 = scenes[2];
        intro.Scene_04 = scenes[3]; intro.Scene_05 = scenes[4];
        // The skip button messages the root itself, where CinematicSceneScript sits, with
        // OnTapToSkipClicked.
        Button(root, "TapToSkip", root, "OnTapToSkipClicked", 400, -350, "Tap to skip");
    }

    // ---------------------------------------------------------------- game
    static void BuildGame()
    {
        // The app manager and its managers come first, so every other script finds them awake.
        GameObject managerRoot = Go("GameAppManager", null);
        // Managers hang under one root and are stored on the app script; the remaining fields are
        // data file names set on each manager.
        GameAppManagerScript app = managerRoot.AddComponent<GameAppManagerScript>();
        app.GameWorldManager = Go("GameWorldManager", managerRoot).AddComponent<GameWorldManagerScript>();
        app.GameWorldManager.GameWorldDataFileName = "GameWorldData";
        app.GameWorldManager.GameWorldStateDataFileName = "GameWorldStateData";
        app.GameWorldManager.GameLevelDataFileName = "GameLevelData";
        app.GamePlayerManager = Go("GamePlayerManager", managerRoot).AddComponent<GamePlayerManagerScript>();
        app.GamePlayerManager.PlayerStatsDataFileName = "PlayerStatsData";
        app.GamePlayerManager.PlayerInventoryDataFileName = "PlayerInventoryData";
        GameInventoryManagerScript inventory = Go("GameInventoryManager", managerRoot).AddComponent<GameInventoryManagerScript>();
        inventory.HarvestFieldDataFileName = "HarvestFieldData";
        inventory.CropInventoryDataFileName = "CropInventoryData";
        inventory.MachineInventoryDataFileName = "MachineInventoryData";
        inventory.CustomerInventoryDataFileName = "CustomerInventoryData";
        inventory.CustomerOffersDataFileName = "CustomerOffersData";
        inventory.PlaneOffersDataFileName = "PlaneOffersData";
        app.GameInventoryManager = inventory;
        GameObject soundRoot = Go("GameSoundManager", managerRoot);
        // Every sound gets its own child under the sound manager's object, and the AudioListener
        // is added to that same object.
        GameSoundManagerScript sound = soundRoot.AddComponent<GameSoundManagerScript>();
        app.GameSoundManager = sound;
        sound.GanjaLoopSound = Sound(soundRoot, "LoopSound");
        sound.LevelUpSound = Sound(soundRoot, "LevelUpSound");
        sound.UnLockUpgradeSound = Sound(soundRoot, "UnLockUpgradeSound");
        sound.DiamondSpeedupSound = Sound(soundRoot, "DiamondSpeedupSound");
        sound.UpgradeItemsSound = Sound(soundRoot, "UpgradeItemsSound");
        sound.PlantCropSound = Sound(soundRoot, "PlantCropSound");
        sound.PlantHarvestSound = Sound(soundRoot, "PlantHarvestSound");
        sound.PlantSellSound = Sound(soundRoot, "PlantSellSound");
        sound.TapSound = Sound(soundRoot, "TapSound");
        sound.PlaneSound = Sound(soundRoot, "PlaneSound");
        app.GamePluginsManager = Go("GamePluginsManager", managerRoot).AddComponent<GamePluginsManagerScript>();
        soundRoot.AddComponent<AudioListener>();
        // Eight atlas components, each on its own object under the manager root, are collected in
        // AtlasList in this order.
        foreach (string atlas in new[] { "EditorAtlas", "GameHUDAtlas", "IconAtlas", "MachineAtlas", "TerrainAtlas", "TilesAtlas", "Terrain2Atlas", "CustomerAtlas" })
            app.AtlasList.Add(Go(atlas, managerRoot).AddComponent<UIAtlas>());

        // World, HUD and popup roots sit at z 0, -500 and -600, so the three layers are kept apart
        // in depth; PopupBase is given to the app, world, HUD and tiles as the parent for popups.
        GameObject worldRoot = Go("GameWorld", null);
        GameObject hudRoot = Go("GameHUD", null, 0, 0, -500);
        GameObject popupBase = Go("PopupBase", null, 0, 0, -600);
        app.PopupBase = popupBase;

        // Popup prefabs, in PopupPrefabIndex order.
        app.PopupPrefabList.Add(MachinePopup());
        // The leaderboard popup has only the common frame, with no extra fields filled.
        app.PopupPrefabList.Add(PopupFrame<LeaderBoardPopupScript>("LeaderBoardPopup").gameObject);
        app.PopupPrefabList.Add(StoragePopup());
        app.PopupPrefabList.Add(CustomerPopup());
        app.PopupPrefabList.Add(PlanePopup());
        app.PopupPrefabList.Add(WheelPopup());
        app.PopupPrefabList.Add(InAppPopup());
        app.PopupPrefabList.Add(PurchasePopup());
        app.PopupPrefabList.Add(UpgradePopup());
        // Lookups below cast PopupPrefabIndex values to int and index this list, so the order of
        // these ten Add calls (machine, leaderboard, storage, customer, plane, wheel, in-app,
        // purchase, upgrade, message) must match that enum.
        app.PopupPrefabList.Add(MessagePopup());

        // ------------------------------------------------ world
        GameWorldScript world = worldRoot.AddComponent<GameWorldScript>();
        // The world root carries both UIRoot and UIPanel, while the scroll view has its own panel.
        world.GameWorldRoot = worldRoot.AddComponent<UIRoot>();
        world.GameWorldPanel = worldRoot.AddComponent<UIPanel>();
        world.GameWorldBase = worldRoot;
        world.GameWorldCamera = Go("WorldCamera", worldRoot).AddComponent<Camera>();
        GameObject scroll = Go("WorldScrollView", worldRoot);
        world.WorldScrollView = scroll.AddComponent<UIScrollView>();
        world.WorldScrollViewPanel = scroll.AddComponent<UIPanel>();
        world.PopupBase = popupBase;
        GameObject worldBase = Go("WorldBase", worldRoot);
        world.WorldBase = worldBase;
        // The background sits at z 100 and the grass at z 50 under WorldBase; the background's
        // 2900 by 2900 collider with UIDragScrollView is what lets a drag anywhere on empty ground
        // scroll the world.
        GameObject background = Go("WorldBackground", worldBase, 0, 0, 100);
        world.WorldOutline = Sprite(background, "world_outline", 2900, 2900);
        world.WorldScrollViewBoxCollider = Box(background, 2900, 2900);
        background.AddComponent<UIDragScrollView>().scrollView = world.WorldScrollView;
        world.WorldScrollViewCollider = background;
        world.GrassLayer = Sprite(Go("GrassLayer", worldBase, 0, 0, 50), "grass", 2900, 2900);
        GameObject harvestLayer = Go("HarvestLayer", worldBase);
        // The same HarvestLayer object is given to the app and, further down, to the HUD as
        // HarvestLayerBase.
        app.HarvestLayer = harvestLayer;
        world.MachineLayer = Go("MachineLayer", worldBase);
        // The touch point prefab is a bare object with no components.
        world.TouchPointPrefab = Prefab("TouchPoint");
        world.MachineTilePrefab = MachineTilePrefab();
        app.HarvestFieldPrefab = HarvestFieldPrefab();
        GameObject tiles = Go("TileLayer", worldBase);

        // Three trees along y 1100 at x -1300, -1150 and -1000, each with three active states
        // using frames tree_1 to tree_3.
        for (int t = 0; t < 3; t++)
        {
            GameObject tree = Go("Tree_" + (t + 1), tiles, -1300 + t * 150, 1100);
            Sprite(tree, "tree_1", 120, 180);
            TreeTileScript treeScript = tree.AddComponent<TreeTileScript>();
            for (int f = 1; f <= 3; f++) treeScript.TileStateList.Add(new GameWorldItemStateScript(new SpriteItemDataScript(5, "tree_" + f, 120, 180), GameWorldItemState.MS_ACTIVE));
        }
        GameObject player = Go("Player", tiles, 200, 200);
        Sprite(player, "player_1", 80, 160);
        PlayerTileScript playerScript = player.AddComponent<PlayerTileScript>();
        // The player gets four active states, frames player_1 to player_4, at 80 by 160.
        for (int f = 1; f <= 4; f++) playerScript.TileStateList.Add(new GameWorldItemStateScript(new SpriteItemDataScript(5, "player_" + f, 80, 160), GameWorldItemState.MS_ACTIVE));

        GameObject customer = Go("Customer", tiles, 1600, -300);
        Sprite(customer, "customer", 80, 160);
        Box(customer, 80, 160);
        CustomerTileScript customerScript = customer.AddComponent<CustomerTileScript>();
        // The click message has a null target and calls OnCustomerClicked.
        Message(customer, null, "OnCustomerClicked");
        customerScript.PopupParent = popupBase;
        // Taken by index from PopupPrefabList, so this relies on the order built above.
        customerScript.PopupPrefab = app.PopupPrefabList[(int)PopupPrefabIndex.PPI_CUSTOMER];
        customerScript.EndPoint = Go("CustomerEndPoint", tiles, 800, -300);
        customerScript.CoinIcon = Floating(customer, "CoinIcon", "icon_coin", customerScript, "OnFinishedCoinIconTween");
        customerScript.ExperienceIcon = Floating(customer, "ExperienceIcon", "icon_experience", customerScript, "OnFinishedExperienceIconTween");
        // Four-second walk from x 1600 to 900 at y -300, enabled at once so the customer walks in
        // as soon as the scene runs; the end calls OnFinishedCustomerToggleAnim. EndPoint lies
        // further on, at x 800.
        TweenPosition walk = Tween<TweenPosition>(customer, 4f, customerScript, "OnFinishedCustomerToggleAnim");
        walk.from = new Vector3(1600, -300, 0);
        walk.to = new Vector3(900, -300, 0);
        walk.enabled = true;

        GameObject plane = Go("Plane", tiles, 1100, 100);
        Sprite(plane, "vehicles_plane_1", 260, 200);
        Box(plane, 260, 200);
        PlaneTileScript planeScript = plane.AddComponent<PlaneTileScript>();
        Message(plane, null, "OnPlaneClicked");
        planeScript.PopupMenuParent = popupBase;
        planeScript.PopupMenuPrefab = app.PopupPrefabList[(int)PopupPrefabIndex.PPI_PLANE];
        // Two far points at x 2600 and -2600, both at y 900, are given to the plane script.
        planeScript.StartPlaneDestination = Go("PlaneDestination", tiles, 2600, 900);
        planeScript.StartPlaneEndDestination = Go("PlaneReturnStart", tiles, -2600, 900);
        planeScript.ExclamationMark = Go("ExclamationMark", plane, 0, 120, 0, false);
        Sprite(planeScript.ExclamationMark, "exclamation", 30, 60);
        planeScript.DescriptionLabel = Floating(plane, "DescriptionLabel", null);
        // Five-second movement tween with no from or to set here; its end calls
        // OnPlaneAnimationComplete.
        Tween<TweenPosition>(plane, 5f, planeScript, "OnPlaneAnimationComplete");

        // Three clickable tiles on one row at y 200 (x -300, 0 and 300), each opening the popup
        // prefab taken by index from the list.
        StaticTile(tiles, "StorageTile", "storage", -300, 200, popupBase, app.PopupPrefabList[(int)PopupPrefabIndex.PPI_STORAGE]);
        StaticTile(tiles, "WheelTile", "wheel", 0, 200, popupBase, app.PopupPrefabList[(int)PopupPrefabIndex.PPI_WHEEL]);
        StaticTile(tiles, "LeaderboardTile", "leaderboard", 300, 200, popupBase, app.PopupPrefabList[(int)PopupPrefabIndex.PPI_LEADERBOARD]);

        // ------------------------------------------------ HUD
        GameHUDScript hud = hudRoot.AddComponent<GameHUDScript>();
        hud.HarvestLayerBase = harvestLayer;
        // The HUD gets the same layer objects as the world, so both work on one set of machines
        // and fields.
        hud.MachineLayerBase = world.MachineLayer;
        hud.PopupBase = popupBase;
        hud.CoinsLabel = Label(hudRoot, "CoinsLabel", "0", -300, 350);
        hud.DiamondsLabel = Label(hudRoot, "DiamondsLabel", "0", -100, 350);
        hud.LevelLabel = Label(hudRoot, "LevelLabel", "1", 100, 350);
        hud.ExperienceLabel = Label(hudRoot, "ExperienceLabel", "0", 300, 350);
        hud.ExperienceSlider = Go("ExperienceSlider", hudRoot, 300, 320).AddComponent<UISlider>();
        hud.InAppPopPrefab = app.PopupPrefabList[(int)PopupPrefabIndex.PPI_INAPP];
        // The settings popup is built only here and stored on the HUD, not in PopupPrefabList, so
        // PopupPrefabIndex does not reach it.
        hud.SettingsPrefab = SettingsPopup();
        hud.MachineItemPrefab = world.MachineTilePrefab;
        // HUD buttons message hudRoot, where GameHUDScript sits.
        Button(hudRoot, "CropShopButton", hudRoot, "OnCropShopButtonClicked", -450, -330, "Crops");
        Button(hudRoot, "MachineShopButton", hudRoot, "OnMachineShopButtonClicked", -320, -330, "Machines");
        Button(hudRoot, "SettingsButton", hudRoot, "OnSettingsButtonClicked", 450, 330, "Settings");
        Button(hudRoot, "InAppButton", hudRoot, "OnInAppClicked", 0, 330, "+");

        // The out arguments write the scroll view and grid straight into the HUD's fields; crop
        // cells are 160 wide and machine cells 100.
        hud.CropInventoryTweenPosition = ShopTab(hudRoot, "Crop", 160, out hud.CropScrollView, out hud.CropInventoryGrid);
        hud.CropShopInventoryItemPrefab = CropItemPrefab();
        hud.MachineInventoryTweenPosition = ShopTab(hudRoot, "Machine", 100, out hud.MachineScrollView, out hud.MachineInventoryGrid);
        GameObject machineItem = Prefab("MachineItem");
        Sprite(machineItem, "shop_item", 90, 120);
        Box(machineItem, 90, 120);
        // The machine shop item has a UIEventTrigger but no UIButtonMessage, unlike the crop item.
        machineItem.AddComponent<UIEventTrigger>();
        MachineInventoryItemScript machineItemScript = machineItem.AddComponent<MachineInventoryItemScript>();
        machineItemScript.ItemNameLabel = Label(machineItem, "1_ItemName", string.Empty, 0, 50);
        machineItemScript.ItemCostLabel = Label(machineItem, "2_ItemCost", string.Empty, 0, -50);
        machineItemScript.ItemImageSprite = Sprite(Go("3_ItemImage", machineItem), string.Empty);
        hud.MachineShopInventoryItemPrefab = machineItem;

        // Starts at x 600 and slides to 420 over 0.3 seconds; the button itself is stored on the
        // app, not the HUD.
        GameObject speedUp = Go("DiamondSpeedUpButton", hudRoot, 600, -100);
        Sprite(speedUp, "diamond_speedup", 100, 60);
        Box(speedUp, 100, 60);
        Message(speedUp, null, "OnDiamondSpeedUpClicked");
        TweenPosition speedUpTween = Tween<TweenPosition>(speedUp, 0.3f);
        speedUpTween.from = new Vector3(600, -100, 0);
        speedUpTween.to = new Vector3(420, -100, 0);
        app.DiamondSpeedUpButton = speedUp;
    }

    // A shop tab that slides up from below, with its scroll view, grid and slide buttons.
    static TweenPosition ShopTab(GameObject hudRoot, string kind, float cellWidth, out GameObject scrollView, out UIGrid grid)
    {
        // Each tab starts hidden at y -600 and its 0.3-second tween raises it to -250; the caller
        // keeps the tween.
        GameObject shop = Go(kind + "Shop", hudRoot, 0, -600, 0, false);
        TweenPosition slide = Tween<TweenPosition>(shop, 0.3f);
        slide.from = new Vector3(0, -600, 0);
        slide.to = new Vector3(0, -250, 0);
        scrollView = Go(kind + "ScrollView", shop);
        scrollView.AddComponent<UIScrollView>();
        grid = Go(kind + "Grid", scrollView).AddComponent<UIGrid>();
        grid.cellWidth = cellWidth;
        // Slide buttons message hudRoot with names built from kind, for example
        // "OnCropInventoryLeftSlideButton" for kind "Crop".
        Button(shop, kind + "LeftButton", hudRoot, "On" + kind + "InventoryLeftSlideButton", -480, 0, "<");
        Button(shop, kind + "RightButton", hudRoot, "On" + kind + "InventoryRightSlideButton", 480, 0, ">");
        return slide;
    }

    static void StaticTile(GameObject parent, string name, string sprite, float x, float y, GameObject popupBase, GameObject popup)
    {
        // Every static tile is 150 by 150, clicks call OnTileClicked with a null target, and it
        // keeps the popup prefab and parent for later use.
        GameObject tile = Go(name, parent, x, y);
        Sprite(tile, sprite, 150, 150);
        Box(tile, 150, 150);
        StaticTileScript script = tile.AddComponent<StaticTileScript>();
        Message(tile, null, "OnTileClicked");
        script.PopupMenuParent = popupBase;
        script.PopupMenuPrefab = popup;
    }

    static GameObject MachineTilePrefab()
    {
        GameObject tile = Prefab("MachineTile");
        UISprite sprite = Sprite(tile, string.Empty, 250, 163);
        // Collider depth 10 with a kinematic Rigidbody.
        Box(tile, 250, 163, 10);
        tile.AddComponent<Rigidbody>().isKinematic = true;
        MachineTileScript script = tile.AddComponent<MachineTileScript>();
        Message(tile, null, "OnMachineClicked");
        tile.AddComponent<UIDragScrollView>();
        // The flip button starts hidden and has no label, and it messages the tile itself with
        // OnFlipTileTap.
        script.FlipButton = Button(tile, "FlipButton", tile, "OnFlipTileTap", 100, 80, null, false);
        script.ExclamationMark = Go("ExclamationMark", tile, 0, 100, 0, false);
        Sprite(script.ExclamationMark, "exclamation", 30, 60);
        script.DescriptionLabel = Floating(tile, "DescriptionLabel", null);
        // A 0.2-second tint to 0.7 grey; the two 0.4-second bounce tweens that follow report their
        // ends to the tile script.
        Tween<TweenColor>(tile, 0.2f).to = new Color(0.7f, 0.7f, 0.7f);
        Tween<TweenPosition>(tile, 0.4f, script, "OnHalfBouncePositionAnimation");
        Tween<TweenHeight>(tile, 0.4f, script, "OnHalfBounceHeightAnimation");
        return tile;
    }

    static GameObject HarvestFieldPrefab()
    {
        // A field prefab that carries a second prefab, the plot, in HarvestTilePrefab rather than
        // in any app list.
        GameObject field = Prefab("HarvestField");
        Sprite(field, string.Empty, 280, 180);
        Box(field, 280, 180);
        HarvestFieldScript script = field.AddComponent<HarvestFieldScript>();
        Message(field, null, "OnHarvestFieldClicked");
        field.AddComponent<UIDragScrollView>();
        script.ExclamationMark = Go("ExclamationMark", field, 0, 100, 0, false);
        Sprite(script.ExclamationMark, "exclamation", 30, 60);
        script.DescriptionLabel = Floating(field, "DescriptionLabel", null);

        GameObject plot = Prefab("HarvestTile");
        Sprite(plot, "tile_akker_empty_1", 100, 60);
        // The plot's collider is 90 wide while its sprite is 100.
        Box(plot, 90, 60);
        HarvestTileScript plotScript = plot.AddComponent<HarvestTileScript>();
        Message(plot, null, "HarvestCrop");
        plot.AddComponent<UIDragScrollView>();
        plot.AddComponent<Animation>();
        // string.Empty is not null, so the crop and upgrade icons take Floating's sprite branch
        // with a child label; only the growth status label is a bare label.
        plotScript.CropIcon = Floating(plot, "CropIcon", string.Empty, plotScript, "OnFinishedCropIconTween");
        plotScript.ExperienceIcon = Floating(plot, "ExperienceIcon", "icon_experience", plotScript, "OnFinishedExperienceIconTween");
        plotScript.UpgradeIcon = Floating(plot, "UpgradeIcon", string.Empty);
        plotScript.CropGrowthStatusLabel = Floating(plot, "CropGrowthStatusLabel", null);
        script.HarvestTilePrefab = plot;
        return field;
    }

    static GameObject CropItemPrefab()
    {
        GameObject item = Prefab("CropItem");
        Sprite(item, "shop_item", 150, 150);
        Box(item, 150, 150);
        // Two button messages, one for press and one for release, both with null target and null
        // function name.
        Message(item, null, null, UIButtonMessage.Trigger.OnPress);
        Message(item, null, null, UIButtonMessage.Trigger.OnRelease);
        item.AddComponent<UIDragScrollView>();
        item.AddComponent<UIButtonColor>();
        item.AddComponent<UIButtonScale>();
        CropInventoryItemScript script = item.AddComponent<CropInventoryItemScript>();
        script.ItemNameLabel = Label(item, "1_ItemName", string.Empty, 0, 60);
        script.ItemCostLabel = Label(item, "2_ItemCost", string.Empty, 0, -60);
        script.ItemImageSprite = Sprite(Go("3_ItemImage", item), string.Empty, 50, 50);
        // The drag icon starts hidden, with its collider disabled and a kinematic Rigidbody.
        GameObject dragIcon = Go("4_ItemDragIcon", item, 0, 0, 0, false);
        script.ItemImageDDIcon = Sprite(dragIcon, string.Empty, 50, 50);
        Box(dragIcon, 50, 50).enabled = false;
        dragIcon.AddComponent<Rigidbody>().isKinematic = true;
        script.ItemImageDDIconObject = dragIcon;
        // UIDragObject targets the drag icon's transform, so a drag moves the icon, not the shop
        // item.
        item.AddComponent<UIDragObject>().target = dragIcon.transform;
        return item;
    }

    // ---------------------------------------------------------------- popups
    static T PopupFrame<T>(string name) where T : BasePopupScript, new()
    {
        // Every popup shares a 800 by 600 frame and an exit button at the top right that sends
        // OnExitPopupClicked to the popup itself; MessagePopup finds that button by its name
        // "ExitButton".
        GameObject popup = Prefab(name);
        Sprite(popup, "popup_frame", 800, 600);
        T script = popup.AddComponent<T>();
        Button(popup, "ExitButton", popup, "OnExitPopupClicked", 370, 270, "X");
        return script;
    }

    static GameObject MachinePopup()
    {
        MachinePopupScript popup = PopupFrame<MachinePopupScript>("MachinePopup");
        GameObject go = popup.gameObject;
        popup.MachineTitleLabel = Label(go, "TitleLabel", string.Empty, 0, 250);
        for (int p = 0; p < 3; p++)
        {
            // Three hidden product slots at x -250, -100 and 50; press and release go to the popup
            // root.
            GameObject product = Go("Product_" + (p + 1), go, -250 + p * 150, 120, 0, false);
            Sprite(product, "product_frame", 120, 120);
            Box(product, 120, 120);
            Message(product, go, "OnProductPressed", UIButtonMessage.Trigger.OnPress);
            Message(product, go, "OnProductReleased", UIButtonMessage.Trigger.OnRelease);
            MachineProductItemScript item = product.AddComponent<MachineProductItemScript>();
            item.MachineNameLabel = Label(product, "NameLabel", string.Empty, 0, 50);
            item.ItemIcon = Sprite(Go("ItemIcon", product), string.Empty);
            item.DescCloud = Go("DescCloud", product, 0, 130, 0, false);
            Sprite(item.DescCloud, "speech_cloud", 160, 100);
            // Each product's description cloud holds two hidden labels at y 20 and -20.
            for (int r = 0; r < 2; r++) item.ItemNameLabel.Add(Label(item.DescCloud, "RequiredLabel_" + (r + 1), string.Empty, 0, 20 - r * 40, false));
            item.PlaceButton = Button(product, "PlaceButton", go, "OnPlaceClicked", 0, -80, "Place", false);
            popup.MachineProductsList.Add(item);
        }
        for (int s = 0; s < 4; s++)
        {
            // Four hidden manufacture slots at x -300, -100, 100 and 300 on y -120, each starting
            // with the text "Empty!".
            GameObject slot = Go("Slot_" + (s + 1), go, -300 + s * 200, -120, 0, false);
            Sprite(slot, "slot_frame", 120, 120);
            Box(slot, 120, 120);
            Message(slot, go, "OnProductManufactureSlotClicked");
            MachineManufactureSlotScript slotScript = slot.AddComponent<MachineManufactureSlotScript>();
            slotScript.TimeLabel = Label(slot, "TimeLabel", "Empty!", 0, -61);
            slotScript.ItemIcon = Sprite(Go("ItemIcon", slot, 0, 0, 0, false), string.Empty);
            slotScript.FastForwardButton = Button(slot, "FastForwardButton", go, "OnFastForwardClicked", 40, 40, ">>", false);
            popup.MachineManufactureSlotList.Add(slot);
        }
        for (int s = 0; s < 3; s++)
        {
            // Three stars at x -60, 0 and 60, dimmed to alpha 0.3.
            UISprite star = Sprite(Go("Star_" + (s + 1), go, -60 + s * 60, 200), "star", 40, 40);
            star.alpha = 0.3f;
            popup.UpgradeStarList.Add(star.gameObject);
        }
        popup.UpgradeButton = Button(go, "UpgradeButton", go, "OnUpgradeClicked", 300, 200, "Upgrade");
        // Both fields point at the same button object.
        popup.UpgradeButtonObject = popup.UpgradeButton;
        return go;
    }

    static GameObject StoragePopup()
    {
        StoragePopupScript popup = PopupFrame<StoragePopupScript>("StoragePopup");
        GameObject item = Prefab("StorageItem");
        Sprite(item, "storage_slot", 80, 80);
        Box(item, 80, 80);
        StorageInventoryItemScript itemScript = item.AddComponent<StorageInventoryItemScript>();
        Message(item, null, "OnInventoryItemPressed", UIButtonMessage.Trigger.OnPress);
        Message(item, null, "OnInventoryItemReleased", UIButtonMessage.Trigger.OnRelease);
        itemScript.ItemSpriteIcon = Sprite(Go("ItemIcon", item), string.Empty);
        itemScript.ItemAmountLabel = Label(item, "AmountLabel", string.Empty, 25, -25);
        itemScript.SpeechCloudObject = Go("SpeechCloud", item, 0, 70, 0, false);
        Sprite(itemScript.SpeechCloudObject, "speech_cloud", 140, 60);
        itemScript.ItemNameLabel = Label(itemScript.SpeechCloudObject, "NameLabel", string.Empty);
        popup.StorageInventoryItemPrefab = item;
        for (int g = 0; g < 4; g++)
        {
            // Four grids stacked at y 180, 70, -40 and -150, with 85-wide cells.
            UIGrid grid = Go("Grid_" + (g + 1), popup.gameObject, -350, 180 - g * 110).AddComponent<UIGrid>();
            grid.cellWidth = 85;
            popup.GridBaseList.Add(grid.gameObject);
        }
        return popup.gameObject;
    }

    static GameObject CustomerPopup()
    {
        CustomerPopupScript popup = PopupFrame<CustomerPopupScript>("CustomerPopup");
        GameObject go = popup.gameObject;
        popup.CustomerSprite = Sprite(Go("CustomerSprite", go, -250, 0), string.Empty);
        popup.CustomerName = Label(go, "CustomerName", string.Empty, 0, 220);
        popup.CustomerMessage = Label(go, "CustomerMessage", string.Empty, 0, 150);
        popup.CustomerDemand = Label(go, "CustomerDemand", string.Empty, 0, 100);
        popup.PlayerStats = Label(go, "PlayerStats", string.Empty, 0, 50);
        popup.ItemIcon = Sprite(Go("ItemIcon", go, 150, 100), string.Empty, 50, 50);
        Button(go, "YesSureButton", go, "OnYesSureClicked", -200, -200, "Sure");
        Button(go, "NoSorryButton", go, "OnNoSorryClicked", 0, -200, "Sorry, no");
        Button(go, "PleaseWaitButton", go, "OnPleaseWaitClicked", 200, -200, "Please wait");
        // The not-enough panel sits at z -10 and starts hidden; both of its buttons message the
        // popup root.
        popup.NotEnoughItemAmountPopup = Go("NotEnoughItemPopup", go, 0, 0, -10, false);
        Sprite(popup.NotEnoughItemAmountPopup, "popup_small", 400, 250);
        Label(popup.NotEnoughItemAmountPopup, "MessageLabel", "Not enough items", 0, 80);
        popup.CompleteByDiamondsLabel = Label(popup.NotEnoughItemAmountPopup, "CompleteByDiamondsLabel", string.Empty, 0, 20);
        Button(popup.NotEnoughItemAmountPopup, "CompleteForDiamondsButton", go, "OnCompleteForDiamondsClicked", -80, -80, "Complete");
        Button(popup.NotEnoughItemAmountPopup, "NotEnoughCloseButton", go, "OnNotEnoughItemPopupClicked", 80, -80, "Close");
        return go;
    }

    static GameObject PlanePopup()
    {
        PlanePopupScript popup = PopupFrame<PlanePopupScript>("PlanePopup");
        GameObject go = popup.gameObject;
        for (int n = 0; n < 3; n++)
        {
            // Three notes at x -250, -80 and 90; rewards rise per note, coins 100, 120, 140 and
            // experience 10, 12, 14.
            GameObject note = Go("Note_" + (n + 1), go, -250 + n * 170, 88);
            Box(note, 150, 150);
            Message(note, go, "OnNoteClicked");
            PlaneNoteButtonItemScript noteScript = note.AddComponent<PlaneNoteButtonItemScript>();
            noteScript.CurrentNoteSprite = Sprite(note, "post_note", 150, 150);
            noteScript.CoinCount = 100 + n * 20;
            noteScript.ExperienceCount = 10 + n * 2;
            noteScript.CoinIcon = Sprite(Go("CoinIcon", note, -30, 19), "icon_coin", 30, 30).gameObject;
            Label(noteScript.CoinIcon, "Label", string.Empty, 40);
            noteScript.ExpIcon = Sprite(Go("ExpIcon", note, -30, -19), "icon_experience", 30, 30).gameObject;
            Label(noteScript.ExpIcon, "Label", string.Empty, 40);
            noteScript.TickIcon = Sprite(Go("TickIcon", note, 50, -41), "icon_tick", 30, 30).gameObject;
            // A 0.25-second tilt to 10 degrees, then a one-second drop to y -400 with a fade to 0;
            // the drop starts from the note's own position.
            Tween<TweenRotation>(note, 0.25f).to = new Vector3(0, 0, 10);
            TweenPosition slide = Tween<TweenPosition>(note, 1f);
            slide.from = new Vector3(-250 + n * 170, 88, 0);
            slide.to = new Vector3(-250 + n * 170, -400, 0);
            Tween<TweenAlpha>(note, 1f).to = 0f;
            popup.PlaneNoteButtonsList.Add(noteScript);
        }
        for (int o = 0; o < 3; o++)
        {
            GameObject order = Go("Order_" + (o + 1), go, -250 + o * 170, -120);
            PlaneOrderItemScript orderScript = order.AddComponent<PlaneOrderItemScript>();
            orderScript.ItemIcon = Sprite(order, string.Empty, 60, 60);
            orderScript.ItemAmountLabel = Label(order, "AmountLabel", string.Empty, 30, -30);
            // Unlike the notes, the three orders (x -250, -80 and 90, y -120) have no click
            // message, and their speech cloud starts visible.
            orderScript.SpeechCloudObject = Go("SpeechCloud", order, 0, 60);
            Label(orderScript.SpeechCloudObject, "Label", string.Empty);
            popup.PlaneOrderItemList.Add(orderScript);
        }
        Button(go, "DiscardButton", go, "DiscardOrderClicked", -150, -250, "Discard");
        Button(go, "DispatchButton", go, "DispatchOrderClicked", 150, -250, "Dispatch");
        return go;
    }

    static GameObject WheelPopup()
    {
        WheelOfFortunePopupScript popup = PopupFrame<WheelOfFortunePopupScript>("WheelOfFortunePopup");
        GameObject go = popup.gameObject;
        popup.WheelObject = Go("Wheel", go);
        Sprite(popup.WheelObject, "Wheel", 400, 400);
        Box(popup.WheelObject, 400, 400);
        // The wheel has a Rigidbody with angular drag 0.5.
        popup.WheelObject.AddComponent<Rigidbody>().angularDrag = 0.5f;
        popup.WheelGlow = Go("WheelGlow", go, 0, 0, 0, false);
        Sprite(popup.WheelGlow, "WheelGlow", 420, 420);
        popup.ItemIcon = Go("ItemIcon", go, 0, 0, 0, false);
        Sprite(popup.ItemIcon, string.Empty, 80, 80);
        // The prize icon starts hidden and grows from zero over one second.
        Tween<TweenScale>(popup.ItemIcon, 1f).from = Vector3.zero;
        popup.DiamondsRequiredLabel = Label(go, "DiamondsRequiredLabel", "0", 250, -250);
        Button(go, "SpinAgainButton", go, "OnSpinAgainClicked", 100, -250, "Spin again");
        return go;
    }

    static GameObject InAppPopup()
    {
        InAppPopupScript popup = PopupFrame<InAppPopupScript>("InAppPopup");
        string[] packs = { "50", "130", "275", "750", "1500", "3750" };
        // Three columns and two rows: p % 3 gives x -250, 0 or 250, and p / 3 gives y 100 or -100;
        // for example p = 4 makes "Pack1500Button" at (0, -100) calling On1500DiamondPackClicked.
        for (int p = 0; p < packs.Length; p++)
            Button(popup.gameObject, "Pack" + packs[p] + "Button", popup.gameObject, "On" + packs[p] + "DiamondPackClicked", -250 + (p % 3) * 250, 100 - (p / 3) * 200, packs[p] + " diamonds");
        return popup.gameObject;
    }

    static GameObject PurchasePopup()
    {
        PurchasePopupScript popup = PopupFrame<PurchasePopupScript>("PurchasePopup");
        popup.TitleLabel = Label(popup.gameObject, "TitleLabel", string.Empty, 0, 220);
        popup.PopupDescLabel = Label(popup.gameObject, "DescLabel", string.Empty, 0, 100);
        popup.CoinsLabel = Label(popup.gameObject, "CoinsLabel", string.Empty, 0, 0);
        // The purchase popup has a single buy button, sending OnPurchaseClicked to the popup
        // itself.
        Button(popup.gameObject, "PurchaseButton", popup.gameObject, "OnPurchaseClicked", 0, -200, "Buy");
        return popup.gameObject;
    }

    static GameObject UpgradePopup()
    {
        MachineUpgradePopupScript popup = PopupFrame<MachineUpgradePopupScript>("MachineUpgradePopup");
        GameObject go = popup.gameObject;
        for (int r = 0; r < 4; r++)
        {
            // Four items at x -300, -100, 100 and 300 get StorageInventoryIndex 21 to 24.
            GameObject row = Go("UpgradeItem_" + (r + 1), go, -300 + r * 200, 50);
            Sprite(row, "upgrade_item_" + (r + 1), 80, 80);
            MachineUpgradeItemScript item = row.AddComponent<MachineUpgradeItemScript>();
            item.StorageInventoryIndex = 21 + r;
            item.UpgradeItemCostLabel = Label(row, "CostLabel", string.Empty, 0, -60);
            // The consume button is given no text, so the label added next is its only label.
            item.ConsumeDiamondButton = Button(row, "ConsumeDiamondButton", go, "OnConsumeDiamondsClicked", 0, -120);
            item.DiamondsRequiredLabel = Label(item.ConsumeDiamondButton, "Label", string.Empty);
            popup.MachineUpgradeItemList.Add(item);
        }
        popup.UpgradeButton = Button(go, "UpgradeButton", go, "OnUpgradeClicked", 0, -250, "Upgrade");
        return go;
    }

    static GameObject MessagePopup()
    {
        MessageBoxPopupScript popup = PopupFrame<MessageBoxPopupScript>("MessageBoxPopup");
        popup.MessageTitleLabel = Label(popup.gameObject, "TitleLabel", string.Empty, 0, 200);
        popup.MessageContent = Label(popup.gameObject, "ContentLabel", string.Empty, 0, 50);
        // Reuses the exit button that PopupFrame made; Find returns null if that child's name
        // changes, and gameObject would then throw.
        popup.ExitButton = popup.transform.Find("ExitButton").gameObject;
        Button(popup.gameObject, "ContinueButton", popup.gameObject, "OnContinueClicked", 0, -200, "Continue");
        return popup.gameObject;
    }

    static GameObject SettingsPopup()
    {
        SettingsPopupScript popup = PopupFrame<SettingsPopupScript>("SettingsPopup");
        GameObject go = popup.gameObject;
        Button(go, "AudioButton", go, "OnAudioClicked", -200, 200, "Audio : On");
        Button(go, "VolumeUpButton", go, "OnVolumeUpClicked", 0, 200, "Volume +");
        Button(go, "VolumeDownButton", go, "OnVolumeDownClicked", 200, 200, "Volume -");
        Button(go, "AboutButton", go, "OnAboutClicked", -200, 100, "About");
        Button(go, "SupportUsButton", go, "OnSupportUsClicked", 0, 100, "Support us");
        GameObject input = Go("FarmNameInput", go, -100, 0);
        Box(input, 300, 50);
        popup.FarmNameInput = input.AddComponent<UIInput>();
        // The farm name input reports submission to the popup through an onSubmit delegate instead
        // of a button message.
        popup.FarmNameInput.onSubmit.Add(new EventDelegate(popup, "OnFarmNameInputSubmit"));
        Button(go, "ApplyButton", go, "OnApplyClicked", 200, 0, "Apply");
        // Four debug buttons are built hidden.
        popup.DebugToolButton = Button(go, "DebugToolButton", go, "OnDebugToolClicked", -200, -150, "Test", false);
        popup.AddCoinsButton = Button(go, "AddCoinsButton", go, "OnAddCoinsClicked", 0, -150, "+100000 coins", false);
        popup.AddDiamondsButton = Button(go, "AddDiamondsButton", go, "OnAddDiamondsClicked", 200, -150, "+1000 diamonds", false);
        popup.LevelUpButton = Button(go, "LevelUpButton", go, "OnLevelUpClicked", 0, -220, "Level up", false);
        return go;
    }
}
