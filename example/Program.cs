// Starts the game as the engine would: loads the first scene and runs frames at 60 a second. Each
// argument is a step: a button's name clicks it, "fight" shoots every 0.2 s and "hold" waits, each
// until another scene loads.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const int Second = 60;
    static string counter;

    public static int Main(string[] args)
    {
        Scenes.Register();
        Application.LoadLevel(Scenes.Menu);
        Run(Second);
        foreach (string step in args)
        {
            if (step == "fight" || step == "hold")
            {
                Play(step == "fight");
                continue;
            }
            Button button = GameObject.Find(step)?.GetComponent<Button>();
            if (button == null)
            {
                Console.Error.WriteLine("no button '" + step + "' in " + Application.loadedLevelName);
                return 1;
            }
            Console.WriteLine("click: " + step);
            button.onClick.Invoke();
            Run(Second);
        }
        return 0;
    }

    static void Play(bool fire)
    {
        string scene = Application.loadedLevelName;
        for (int frame = 0; Application.loadedLevelName == scene; frame++)
        {
            if (frame == 10 * 60 * Second)
            {
                Console.WriteLine("stopped: 10 minutes of game time in " + scene);
                return;
            }
            if (fire && frame % (Second / 5) == 0) Scenes.Fire();
            Run(1);
        }
    }

    // Runs frames, printing the level's enemy counter whenever its text changes.
    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Application.Frame();
            GameObject wall = GameObject.Find("Wall");
            string text = wall == null ? "" : wall.GetComponent<GameManager>().enemyNum.text;
            if (text == "" || text == counter) continue;
            counter = text;
            Console.WriteLine("enemies: " + text);
        }
    }
}
