using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example [-- splash|intro|game] [--save DIR]. Builds the chosen
/// scene and plays it, taking typed touches from standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = Scenes.Splash;
        string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".farmgame");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
            else if (args[i] == "intro") scene = Scenes.Intro;
            else if (args[i] == "game") scene = Scenes.Game;
            else if (args[i] != "splash") { Console.Error.WriteLine("usage: [splash|intro|game] [--save DIR]"); return 2; }
        }
        Application.persistentDataPath = save;
        Scenes.Register();
        Application.LoadLevel(scene);
        Engine.Frame();
        Engine.Frame();

        TouchScreen screen = new TouchScreen(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && screen.Execute(line)) { }
        return 0;
    }
}
