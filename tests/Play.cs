// Runs the example's scenes as the game does: loads a scene, runs frames, clicks, fires and reads
// what the stand-ins print.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // Loads the scene and runs its first frame, so its scripts have started.
    public static void Load(string scene)
    {
        Scenes.Register();
        Application.LoadLevel(scene);
        Application.Frame(2);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    public static void Seconds(float seconds)
    {
        Application.Frame((int)Math.Round(seconds * 60));
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static void Click(string button)
    {
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        Application.Frame();
    }

    public static MSPFps Player { get { return GameObject.Find("Player").GetComponent<MSPFps>(); } }

    public static ATKAndDamage[] Soldiers()
    {
        return Object.FindObjectsOfType<ATKAndDamage>().Where(s => s.hp > 0).ToArray();
    }

    // Shoots the living soldiers every 0.2 s; returns on the frame the last one falls.
    public static void KillSoldiers()
    {
        for (int frame = 0; Soldiers().Length > 0; frame++)
        {
            if (frame % 12 == 0) foreach (ATKAndDamage soldier in Soldiers()) Scenes.Shoot(soldier.transform.position);
            Application.Frame();
        }
    }
}
