// Runs the app as the example does, in a fresh persistent folder, and drives it with the player's
// commands, as a person at the console would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class App
{
    public readonly StringWriter Output = new StringWriter();
    public readonly string Persistent = Directory.CreateTempSubdirectory("app").FullName;

    public App(string prefs = "", string server = "http://127.0.0.1:9/conn2db.jsp")
    {
        Player.Out = Output;
        Player.quit = false;
        Application.persistentDataPath = Persistent;
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "app.apk");
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Input.location.lastData = new LocationInfo();
        File.WriteAllText(Path.Combine(Persistent, "PlayerPrefs.txt"), prefs);
        Scenes.Conn2dbUrl = server;
        Scenes.Register();
    }

    public App Start(string scene)
    {
        Player.LoadScene(Player.SceneIndex(scene));
        return this;
    }

    // Each line runs, then one frame runs; answers what was printed meanwhile.
    public string Run(params string[] lines)
    {
        int from = Output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            Player.Command(line);
            Player.Frame();
        }
        return Output.ToString().Substring(from);
    }

    // Lets frames pass, as a person waits, until the scene opens (a load takes frames).
    public void WaitFor(string scene)
    {
        for (int i = 0; i < 500 && Player.SceneName != scene; i++) Run("frames 1");
        Assert.Equal(scene, Player.SceneName);
    }

    // The Try scene, past the enter flow, on the try page.
    public App TryPage()
    {
        Start("Try").Run("frames 160");
        Assert.True(Shown("UIRoot/TryPage"));
        return this;
    }

    public string Screen() { return Run("screen"); }

    // What one object shows on the screen ("" when it is not shown).
    public string Line(string path)
    {
        return Screen().Split('\n').FirstOrDefault(l => l.StartsWith(path + "  ") || l.TrimEnd() == path) ?? "";
    }

    public bool Shown(string path) { return Line(path) != ""; }

    public static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
}
