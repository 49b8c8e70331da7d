using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-ins keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of JOBS.md, each from a fresh player with its own PlayerPrefs file, driven through the
/// example's start as the player and the activity drive the scripts.
/// </summary>
public class JobTests
{
    private readonly StringWriter log = new StringWriter();

    private static List<string> Calls
    {
        get { return UnityPlayer.currentActivity.calls; }
    }

    private static List<string> Hits
    {
        get { return Plugin.Instance().googleAnalytics.hits; }
    }

    private void Launch(string prefs = null)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs ?? Path.GetTempFileName());
        Console.SetOut(log);
        Program.Launch(1920, 1080);
    }

    private static void Run(params string[] events)
    {
        foreach (string line in events)
        {
            Program.Event(line);
        }
    }

    [Fact]
    public void Launch_restores_defaults_then_lays_out_the_intro()
    {
        Launch();
        Run("wait 1.9");
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.3");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(new[]
        {
            "ReceiveSetting 1 1 1 1 0 0 0 1 0", "SetMouseEventObject Start_GM", "ProgressHide", "ShowVideoList",
            "SetPluginObj PluginObj", "PreviewPos 388 278 184 154 1348", "OrientationChange 0",
            "PreviewStart 960 1080 0", "SetCircleGesture 0"
        }, Calls);
        Assert.Equal(new[] { "session start" }, Hits);
    }
}
