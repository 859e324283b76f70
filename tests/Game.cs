using System;
using System.IO;
using DoozyUI;
using I2.Loc;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program's own scenes on a fresh engine and a store file of the test's own, and runs
/// typed commands as the program does.
/// </summary>
public static class Game
{
    public static string Start(string store = null, string player = "tester")
    {
        Store(store, player);
        return Restart();
    }

    /// <summary>
    /// A new store file holding the given JSON, and the player who signs in.
    /// </summary>
    public static void Store(string store = null, string player = "tester")
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        if (store != null)
            File.WriteAllText(file, store);
        Environment.SetEnvironmentVariable("CLOUD_SAVE_FILE", file);
        Environment.SetEnvironmentVariable("PLAYER_ID", player);
    }

    /// <summary>
    /// A new start on the same store file.
    /// </summary>
    public static string Restart()
    {
        Engine.Reset();
        LocalizationManager.CurrentLanguage = "English";
        return Output(Program.Start);
    }

    public static string Run(params string[] commands)
    {
        return Output(() =>
        {
            foreach (string command in commands)
            {
                Program.Command(command);
                Engine.Frame();
            }
        });
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static Config Config => GameObject.Find("Config").GetComponent<Config>();
    public static GameObject Ship => GameObject.FindGameObjectWithTag("Ship");
    public static string Stored => File.ReadAllText(Environment.GetEnvironmentVariable("CLOUD_SAVE_FILE"));

    public static bool Shown(string name)
    {
        return GameObject.Find(name)?.GetComponent<UIElement>() != null;
    }

    public static Transform Spawn(string item, float x, float aboveShip)
    {
        return Ez.Pooly.Pooly.Spawn(item, new Vector3(x, Ship.transform.position.y + aboveShip, 0), Quaternion.identity);
    }
}
