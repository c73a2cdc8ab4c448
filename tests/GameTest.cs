using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new run: a clean engine and the game's static state as a new run has it.
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        EngineHost.Reset();
        GameManager.MenuScreen = string.Empty;
        GameManager.EnemiesInRange.Clear();
        GameManager.Level_Complete = GameManager.Level_Failed = false;
        GameManager.EnemiesKilled = GameManager.EnemiesToKill = 0;
        DistanceCalculator.Cur_Enemy = null;
        CompanionDistance.Value = 0;
        CompanionDistance.UpdateValue = false;
        Radar.radarObjects.Clear();
        Radar.borderObjects.Clear();
        Console.SetOut(log);
        Scenes.Install();
    }

    public void Dispose() => Console.SetOut(console);

    // What the stand-ins logged: ads, analytics, billing, URLs, drawing.
    protected string Log => log.ToString();

    // Loads a scene the example builds, as the game does, and runs its first frame.
    protected static void Load(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
        EngineHost.Run(0);
    }

    protected static GameObject Obj(string name = "GameObject", bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }

    // A script as a scene file holds it: added to an inactive object, its fields set, then activated.
    protected static T Build<T>(Action<T> setup) where T : MonoBehaviour, new()
    {
        T script = Obj(typeof(T).Name, false).AddComponent<T>();
        setup(script);
        script.gameObject.SetActive(true);
        return script;
    }
}
