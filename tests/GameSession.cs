/*
 * Sets up and tears down one isolated game run for the tests. The constructor resets the shared
 * static engine and seeds its random numbers. It then copies the bundled resources into a fresh
 * data folder, points the engine at that folder and loads a scene. Static helpers read game state
 * and on-screen widgets, and commands go to a TouchScreen that is handed Output. Because the
 * engine keeps everything in static lists, tests run one at a time, and each session must be
 * disposed before the next one starts.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the start's scenes on its own data and device folders, driven by typed touches.
/// </summary>
public sealed class GameSession : IDisposable
{
    public readonly string DataFolder, SaveFolder;
    public readonly StringWriter Output = new StringWriter();
    readonly TouchScreen screen;
    public TouchScreen Screen { get { return screen; } }
    readonly bool ownsSave;

    public GameSession(string scene = Scenes.Game, string saveFolder = null, int seed = 1)
    {
        Engine.Reset();
        UnityEngine.Random.seed = seed;
        DataFolder = Directory.CreateTempSubdirectory("farm-data").FullName;
        ownsSave = saveFolder == null;
        SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory("farm-save").FullName;
        string resources = Path.Combine(DataFolder, "Game", "Resources");
        Directory.CreateDirectory(resources);
        // Resources.Load reads from dataPath/Game/Resources, so each session gets its own copy of
        // the bundled JSON files.
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Game", "Resources")))
            File.Copy(file, Path.Combine(resources, Path.GetFileName(file)));
        Application.dataPath = DataFolder;
        Application.persistentDataPath = SaveFolder;
        Scenes.Register();
        Application.LoadLevel(scene);
        // The first frame destroys nothing and builds the scene, which brings Awake and OnEnable.
        // The second frame brings Start and one Update.
        Engine.Frame();
        Engine.Frame();
        screen = new TouchScreen(Output);
    }

    public static GameAppManagerScript App { get { return GameAppManagerScript.Instance; } }
    public static PlayerStatisticsScript Stats { get { return App.GamePlayerManager.PlayerStats; } }
    public static int Stock(int index) { return App.GamePlayerManager.PlayerInventoryList[index].ItemAmount; }
    public static GameWorldItemState State(int worldItem) { return App.GameWorldManager.GameWorldItemList[worldItem].CurrentState.StateType; }

    public void Do(params string[] commands)
    {
        foreach (string command in commands) screen.Execute(command);
    }

    public static GameObject Find(string name) { return TouchScreen.Find(name); }
    public static bool IsShown(string name)
    {
        try { return Find(name).activeInHierarchy; }
        catch (ArgumentException) { return false; }
    }
    public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
    public static string Sprite(string name) { return Find(name).GetComponent<UISprite>().spriteName; }
    public static HarvestTileScript[] Plots()
    {
        System.Collections.Generic.List<HarvestTileScript> plots = new System.Collections.Generic.List<HarvestTileScript>();
        Transform fields = Find("HarvestLayer").transform;
        for (int f = 0; f < fields.childCount; f++)
            for (int p = 0; p < fields.GetChild(f).childCount; p++)
                if (fields.GetChild(f).GetChild(p).GetComponent<HarvestTileScript>() != null) plots.Add(fields.GetChild(f).GetChild(p).GetComponent<HarvestTileScript>());
        return plots.ToArray();
    }
    public static string Look(string name) { return TouchScreen.Look(Find(name)); }

    public void Dispose()
    {
        // The errors are taken before Reset clears them, and the assertion comes after the folders
        // are deleted, so a failure still leaves no files behind.
        Exception[] errors = Engine.Exceptions.ToArray();
        Engine.Reset();
        Directory.Delete(DataFolder, true);
        if (ownsSave) Directory.Delete(SaveFolder, true);
        Assert.Empty(errors);
    }
}
