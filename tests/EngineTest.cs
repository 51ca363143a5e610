using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a bare engine with empty saved preferences, and collects the log lines.</summary>
public abstract class EngineTest : IDisposable
{
    private readonly string m_prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    protected readonly List<string> Logs = new List<string>();

    protected EngineTest()
    {
        EngineHost.Reset();
        EngineHost.PrefsPath = m_prefsPath;
        EngineHost.Logged += OnLogged;
    }

    private void OnLogged(string type, string message)
    {
        Logs.Add(type + ": " + message);
    }

    protected bool Logged(string part)
    {
        return Logs.Exists(line => line.Contains(part));
    }

    public virtual void Dispose()
    {
        EngineHost.Logged -= OnLogged;
        EngineHost.Reset();
        File.Delete(m_prefsPath);
    }
}
