// The host's part of the game: loads the scenes, runs the frame loop and turns typed commands into the player's touches and buttons.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using DigitalRubyShared;
using DoozyUI;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Start builds the scenes first; then each input line runs as a command, exactly one frame
    /// follows, and the screen is printed, so a stroke handed to FingersScript is judged within
    /// that frame before the screen shows its effect.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Engine.Guard(() => Command(line));
            Engine.Frame();
            Console.Write(Screen());
        }
    }

    /// <summary>
    /// Loads "Loading", runs the loop until "Main" is loaded, then one frame to start it.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        // Frames run, however many it takes, until Engine.Scene reports Main, so Start does not
        // return before then.
        while (Engine.Scene != "Main")
            Engine.Frame();
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Split with a count of 2 keeps everything after the first space in one piece, so "wait
        // 0.5" gives the command "wait" and the argument "0.5"; a blank line gives the command ""
        // and falls through to the help text.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        // Looked up once for every command, including those that never use it.
        GlobalController round = GameObject.Find("GlobalController").GetComponent<GlobalController>();
        switch (words[0])
        {
            case "play":
                GameObject menu = GameObject.Find("MainMenu");
                if (menu == null)
                    break;
                GameObject background = GameObject.Find("BG");
                menu.GetComponent<UIElement>().Hide(false);
                background?.GetComponent<BGController>().Hide();
                round.PrePlay();
                break;
            case "left":
                // A stroke of 1 unit over 0.1 seconds has speed 10, and its larger component is a
                // negative x, so swipe recognizers read it as Left; whether it ends or fails
                // depends on their minimum distance and speed.
                FingersScript.Instance.Stroke(-1, 0, 0.1f);
                break;
            case "right":
                FingersScript.Instance.Stroke(1, 0, 0.1f);
                break;
            case "up":
                // With x at 0 the vertical branch decides, and y = 1 is not below zero, so this
                // reads as Up.
                FingersScript.Instance.Stroke(0, 1, 0.1f);
                break;
            case "wait":
                // The invariant culture makes "0.5" parse the same whatever the machine's locale.
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "pause":
                round.Pause();
                break;
            case "tutorial":
                round.ResetTutorial();
                break;
            case "buy":
                // The first shop whose ItemName matches exactly, such as "Ship02", buys; a name
                // with no match does nothing.
                UnityEngine.Object.FindObjectsOfType<ItemShop>().FirstOrDefault(s => s.ItemName == argument)?.BuyItem();
                break;
            case "lang":
                UnityEngine.Object.FindObjectsOfType<LangSelect>().FirstOrDefault(l => l.Language == argument)?.ChangeLanguage();
                break;
            case "example":
                UnityEngine.Object.FindObjectsOfType<Example_ChangeLanguage>().FirstOrDefault()?.SetLanguage(argument);
                break;
            case "leaderboard":
                round.ShowLeaderboard(argument);
                break;
            case "achievements":
                round.ShowArchieves();
                break;
            default:
                Console.WriteLine("Commands: play, left, right, up, wait SECONDS, pause, tutorial, buy SHIP, lang LANGUAGE, example LANGUAGE, leaderboard ID, achievements");
                break;
        }
    }

    /// <summary>
    /// Texts, images and shown UI elements of the active objects, and the ship's lane and position.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("--\n");
        // Every object with a Transform is visited, and one that carries several of the listed
        // components gets a line for each.
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            if (g.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text)
                screen.AppendLine(g.name + ": " + text.text);
            if (g.GetComponent<Image>() is Image image)
                screen.AppendLine(g.name + ": fill " + image.fillAmount.ToString("0.00") + ", alpha " + image.color.a.ToString("0.00"));
            if (g.GetComponent<UIElement>() != null)
                screen.AppendLine(g.name + ": shown");
        }
        GameObject ship = GameObject.FindGameObjectWithTag("Ship");
        if (ship != null)
            screen.AppendLine("Ship: lane " + (int)ship.GetComponent<ShipController>().position + " at " + ship.transform.position);
        return screen.ToString();
    }
}
