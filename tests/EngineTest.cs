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

/// <summary>A test that drives the program as its user does: the host's typed commands, and what they print.</summary>
public abstract class HostTest : EngineTest
{
    protected readonly StringWriter m_out = new StringWriter();
    protected HostSession m_session;

    /// <summary>Runs the commands, starting the program first if needed; returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        if (m_session == null)
            m_session = new HostSession(m_out);
        m_out.GetStringBuilder().Clear();
        foreach (string command in commands)
            m_session.Execute(command);
        return m_out.ToString();
    }

    /// <summary>The text the screen shows for that name (`show`), or null when it is not on screen.</summary>
    protected string Shown(string name)
    {
        foreach (string line in Run("show").Split('\n'))
        {
            if (line.StartsWith(name + ": "))
                return line.Substring(name.Length + 2).TrimEnd('\r');
        }
        return null;
    }
}
