using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh game: its own data folder, no signed-in user, the engine and services
/// reset, and the console captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("egrang").FullName;
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", Data);
        foreach (string name in new[] { "FB_USER_ID", "FB_USER_NAME", "VERSION_URL" })
        {
            Environment.SetEnvironmentVariable(name, null);
        }
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        StoreInventory.Reset();
        FB.Reset();
        GoogleAnalyticsV3.Reset();
        foreach (FieldInfo f in typeof(StoreEvents).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            f.SetValue(null, null);
        }
        foreach (SceneName scene in Enum.GetValues<SceneName>())
        {
            new SceneCommunication(scene).RetrieveMessages();
        }
        Screen.width = 1280;
        Screen.height = 720;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        Directory.Delete(Data, true);
    }

    protected string Out => output.ToString();

    protected static List<string> Hits => GoogleAnalyticsV3.Hits;

    /// <summary>
    /// Runs typed commands as the console does; a command the host refuses fails the test.
    /// </summary>
    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            int at = output.GetStringBuilder().Length;
            Commands.Run(line);
            string said = output.ToString().Substring(at);
            Assert.False(said.Contains("No active") || said.Contains("No public"), line + ": " + said);
        }
    }

    protected void StartGame()
    {
        Scenes.Start();
        Run("wait 8");
    }

    /// <summary>
    /// A run: a tap, the character moved by each offset, then the body on the ground.
    /// </summary>
    protected void Play(params int[] moves)
    {
        Run("click GameManager Move");
        foreach (int dx in moves)
        {
            Run("move Character(Clone) " + dx + " 0", "wait 0.1");
        }
        Run("collide Body Ground");
    }

    protected void Write(string file, string text) => File.WriteAllText(Path.Combine(Data, file), text);

    protected string Board => File.ReadAllText(Path.Combine(Data, "scores.json"));

    /// <summary>
    /// An active object, or "Parent/Child/..." to reach children, active or not.
    /// </summary>
    protected static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        Transform t = GameObject.Find(names[0]).transform;
        foreach (string name in names.Skip(1))
        {
            t = Enumerable.Range(0, t.childCount).Select(t.GetChild).First(c => c.name == name);
        }
        return t.gameObject;
    }

    protected static T Get<T>(string path) => Find(path).GetComponent<T>();

    protected static bool Shown(string path) => Find(path).activeInHierarchy;

    protected static string State(string path) => Get<Animator>(path).CurrentState;

    protected static string TextOf(string path) => Get<Text>(path).text;

    protected static EgrangMovement.MovementState Step => Get<EgrangMovement>("Character(Clone)").state;

    /// <summary>
    /// The leaderboard rows under a list: style, rank, name, score, and whether a photo came.
    /// </summary>
    protected static string[] Rows(string list)
    {
        Transform t = GameObject.Find(list).transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<ItemLeaderboard>())
            .Select(r => string.Join(" ", r.name, r.Number.text, r.Name.text, r.Score.text, r.Photo.texture ? "photo" : "-")).ToArray();
    }
}
