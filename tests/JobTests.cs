using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GameSession;

/// <summary>One short test a job, through the start's scenes and typed touches.</summary>
public class JobTests
{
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

    [Fact]
    public void Intro_PlaysFivePanelsThenGame_TapToSkipLoadsAtOnce()
    {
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
    }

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
        game.Do("tap CropRightButton");
        Assert.Equal(-1040f, Find("CropScrollView").transform.localPosition.x, 1);
        game.Do("tap CropLeftButton");
        Assert.Equal(-400f, Find("CropScrollView").transform.localPosition.x, 1);
        game.Do("tap CropShopButton", "wait 0.5");
        Assert.False(App.IsCropInventoryTabOpen);
    }

    [Fact]
    public void Planting_PaysForEachPlotAndGrows_TooFewCoinsShowsNotEnoughCash()
    {
        using GameSession game = new GameSession();
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile");
        HarvestTileScript plot = Find("HarvestTile").GetComponent<HarvestTileScript>();
        int planted = Array.FindAll(Plots(), p => p.HarvestState == HarvestTileState.HTS_OCCUPIED).Length;
        Assert.Equal(HarvestTileState.HTS_OCCUPIED, plot.HarvestState);
        Assert.Equal(1000 - 10 * planted, Stats.Coins);
        Assert.Equal("crop_wheat_1", Sprite("HarvestTile"));
        game.Do("wait 16");
        Assert.Equal("crop_wheat_3", Sprite("HarvestTile"));
        Assert.Matches("^00:0[0-9]$", Text("HarvestTile#1/CropGrowthStatusLabel"));

        Stats.Coins = 5;
        game.Do("tap CropShopButton", "wait 0.5", "drag CropItem HarvestTile#2");
        Assert.Equal(5, Stats.Coins);
        Assert.Equal("Not Enough Cash!", Text("HarvestTile#2/CropGrowthStatusLabel"));
    }
}
