using System;
using System.IO;
using UnityEngine;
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
    }

    public void Dispose() => Console.SetOut(console);

    // What the stand-ins logged: ads, analytics, billing, URLs, drawing.
    protected string Log => log.ToString();
}
