using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game runs in one static player loop, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene of example/ as the host does, from fresh saves, and plays it by object names.
/// </summary>
static class Game
{
    public static StringWriter Log;

    /// <summary>
    /// The web stand-in: the promo list and feedback form address it directly, and the internet
    /// check reaches it as the http_proxy, which HttpClient reads once, before its first request.
    /// </summary>
    public static WebServerStub.WebServer Web;

    static Game()
    {
        StartWeb(0);
        System.Environment.SetEnvironmentVariable("http_proxy", SlotScene.WebServer);
    }

    public static void StartWeb(int port)
    {
        Web = new WebServerStub.WebServer(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, port), Path.Combine(System.AppContext.BaseDirectory, "promoCodes.json"));
        SlotScene.WebServer = "http://127.0.0.1:" + Web.Port;
    }

    public static void Load(string scene, bool freshSaves = true)
    {
        Log = new StringWriter();
        System.Console.SetOut(Log);
        PlayerLoop.Reset();
        if (freshSaves)
            PlayerPrefs.DeleteAll();
        // Random reels, but the same in every run.
        UnityEngine.Random.InitState(1);
        Program.RegisterScenes();
        PlayerLoop.LoadScene(scene);
        PlayerLoop.Step();
    }

    public static GameObject Find(string name)
    {
        return PlayerLoop.Objects.First(o => o.name == name);
    }

    public static T Get<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    /// <summary>
    /// Runs a host command and returns what it printed.
    /// </summary>
    public static string Command(string line)
    {
        var output = new StringWriter();
        Program.Command(line, output);
        return output.ToString();
    }

    public static void Click(string name)
    {
        Assert.Equal("", Command("click " + name));
    }

    public static void Wait(float seconds)
    {
        PlayerLoop.Run(seconds);
    }

    /// <summary>
    /// Sets each column's top, middle and bottom symbol; the reels then stop where they are set,
    /// as the spin animation gets no columns to step.
    /// </summary>
    public static void FixReels(int[][] columns)
    {
        Get<SlotAnimLogic_v2>("Game Manager").animColumns.Clear();
        for (int c = 0; c < columns.Length; c++)
            Get<ColumnScript>("Column" + c).Generate(columns[c][0], columns[c][1], columns[c][2]);
    }

    public static decimal Balance()
    {
        return decimal.Parse(Text("UI_Text_Balance"));
    }
}
