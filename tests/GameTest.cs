using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts afresh, drives the game as the example does and reads what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter m_Out = new StringWriter();
    readonly TextWriter m_Console = Console.Out;

    protected GameTest()
    {
        Engine.Reset();
        Console.SetOut(m_Out);
    }

    public void Dispose()
    {
        Console.SetOut(m_Console);
    }

    /// <summary>The Main scene of the saved level, with the tutorial already done.</summary>
    protected void StartMain()
    {
        PlayerPrefs.SetInt("FirstLaunchGame", 0);
        Scenes.Start();
        Play("press Play", "wait 2");
    }

    /// <summary>Types the commands and returns what printed since the last call.</summary>
    protected string Play(params string[] lines)
    {
        foreach (var line in lines)
            Program.Run(line);
        string printed = m_Out.ToString();
        m_Out.GetStringBuilder().Clear();
        return printed;
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name).activeInHierarchy;
    }
}
