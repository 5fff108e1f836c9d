// Shared start for the tests: resets the engine stand-in and the game's statics, collects the log,
// and offers short ways to run commands and read the screen.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : System.IDisposable
{
    protected readonly List<string> Log = new List<string>();

    protected GameTest() { Reset(); }

    // A script that throws is logged by the engine stand-in and fails the test.
    public void Dispose() { Assert.DoesNotContain(Log, l => l.StartsWith("Error")); }

    protected void Reset()
    {
        EngineHost.Reset();
        Log.Clear();
        EngineHost.Log = Log.Add;
        StaticVariables.m_GameMode = StaticVariables.e_GameMode.Career;
        StaticVariables.m_GamePlay = StaticVariables.e_GamePlay.Surface;
        StaticVariables.mb_ShowLevelsel = false;
        MouseOrbitImproved.IsTouchOnJoystick = false;
    }

    /// <summary>Starts the game: "LoadingScene", then "0_Menu".</summary>
    protected static void Begin() { Example.Game.Start(); }

    /// <summary>Runs commands; fails on one the example cannot carry out.</summary>
    protected static string Go(params string[] commands)
    {
        var sb = new StringBuilder();
        foreach (var c in commands)
        {
            string r = Example.Game.Do(c);
            Assert.False(r.StartsWith("no ") || r.StartsWith("unknown") || r.StartsWith("missing") || r.StartsWith("not a") || r.StartsWith("error") || r.Contains("scaled to zero"), c + ": " + r);
            sb.Append(r);
        }
        return sb.ToString();
    }

    /// <summary>From the menu's main page through the mode's level list to the Upgrade scene.</summary>
    protected static void ToUpgrade(string mode = "Career", int level = 1)
    {
        Go("click Btn_Play", "click Btn_" + mode, "click Level" + mode[0] + "_" + level, "wait 1.5");
        Assert.Equal("Upgrade", Scene);
    }

    /// <summary>Starts afresh and clicks through menu, level and upgrade into the level.</summary>
    protected void GoToLevel(StaticVariables.e_GameMode mode, int level, int shark = 1)
    {
        Reset();
        bool career = mode == StaticVariables.e_GameMode.Career;
        if (career) StaticVariables.mi_UnlockedLevelsCr = level; else StaticVariables.mi_UnlockedLevelsTa = level;
        if (shark > 1) StaticVariables.strUnlockedSharks = StaticVariables.strUnlockedSharkRef;
        StaticVariables.mi_SelectedShark = shark;
        Begin();
        ToUpgrade(career ? "Career" : "Timer", level);
        Go("click Btn_Play", "wait 1");
        Assert.StartsWith("GamePlay_", Scene);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static IEnumerable<GameObject> All(string name) { return EngineHost.SceneObjects.Where(g => g && g.name == name); }
    protected static GameObject Any(string name) { return All(name).FirstOrDefault(); }
    protected static GameObject Find(string name) { return All(name).FirstOrDefault(g => g.activeInHierarchy); }
    protected static bool Active(string name) { return Find(name) != null; }
    protected static string Text(string name)
    {
        var g = Find(name);
        Assert.True(g != null, name + " is not shown");
        return g.GetComponent<Text>().text;
    }
    protected static float Alpha(string name) { return Find(name).GetComponent<CanvasGroup>().alpha; }
    // The targets panel as shown: "name count" for each active row.
    protected static string[] Rows()
    {
        return Enumerable.Range(1, 8).Where(j => Active("TargetRow_" + j))
            .Select(j => Text("Text_TaragetNames_" + j) + " " + Text("Text_TargetCounts_" + j)).ToArray();
    }
    protected bool Logged(string part) { return Log.Any(l => l.Contains(part)); }

    protected static GameObject Shark { get { return GameManager._instance.mg_CurrentShark; } }
    protected static SharkControlls_New Controls { get { return Shark.GetComponent<SharkControlls_New>(); } }
    protected static LevelInfo Level { get { return GameManager._instance.scr_LevelInfo; } }
}
