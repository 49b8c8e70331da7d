using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-ins keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the scripts do, each from a fresh player with its own PlayerPrefs file, driven through the
/// example's start as the player and the activity drive the scripts.
/// </summary>
public class ScriptTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts with an empty log.
    /// </summary>
    private readonly StringWriter log = new StringWriter();

    private static List<string> Calls
    {
        // Reset gives each launch a new activity object, so this list holds only the calls since
        // the latest Launch.
        get { return UnityPlayer.currentActivity.calls; }
    }

    private static List<string> Hits
    {
        // The analytics object is the one FirstScene hands to Plugin's googleAnalytics field.
        get { return Plugin.Instance().googleAnalytics.hits; }
    }

    private void Launch(string prefs = null)
    {
        // GetTempFileName makes an empty file, so the first read finds no keys and the scripts
        // fall back to their defaults; passing the same path twice lets a second launch read what
        // the first saved.
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs ?? Path.GetTempFileName());
        // Debug.Log and AndroidJavaObject.Call both print through Console, so after this
        // everything they print lands in log.
        Console.SetOut(log);
        Program.Launch(1920, 1080);
    }

    private static void Run(params string[] events)
    {
        foreach (string line in events)
        {
            // Every event runs one frame after it, except "wait", which runs only its own frames.
            Program.Event(line);
        }
    }

    /// <summary>
    /// The activity's calls that the action makes.
    /// </summary>
    private static List<string> CallsOf(Action act)
    {
        // Example: with 9 calls before and 11 after, GetRange(9, 2) returns just the two new ones.
        int from = Calls.Count;
        act();
        return Calls.GetRange(from, Calls.Count - from);
    }

    /// <summary>
    /// The activity's calls that the events make, with 0.1 s for the scripts' short waits.
    /// </summary>
    private static List<string> Send(params string[] events)
    {
        // 0.1 s is Math.Round(0.1 / 0.02) = 5 extra frames, enough for the follow-up calls these
        // tests expect to arrive.
        return CallsOf(() => Run(events.Append("wait 0.1").ToArray()));
    }

    private static object Field(string name)
    {
        // Reads a non-public instance field of the live Plugin by reflection.
        return typeof(Plugin).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Plugin.Instance());
    }

    [Fact]
    public void Launch_restores_defaults_then_lays_out_the_intro()
    {
        Launch();
        // Launch ran one frame, and 95 more here put Time.time at 96 × 0.02 = 1.92 s, still in
        // scene 0; the 15 frames of "wait 0.3" bring it to 2.22 s, by which time scene 1 is
        // expected to be loaded.
        Run("wait 1.9");
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.3");
        Assert.Equal(1, Application.loadedLevel);
        // The first call carries the default settings read from the empty prefs file; the rest
        // come from the intro's setup at the 1920 by 1080 size Launch gave.
        Assert.Equal(new[]
        {
            "ReceiveSetting 1 1 1 1 0 0 0 1 0", "SetMouseEventObject Start_GM", "ProgressHide", "ShowVideoList",
            "SetPluginObj PluginObj", "PreviewPos 388 278 184 154 1348", "OrientationChange 0",
            "PreviewStart 960 1080 0", "SetCircleGesture 0"
        }, Calls);
        Assert.Equal(new[] { "session start" }, Hits);
    }

    [Fact]
    public void Orientation_change_turns_the_preview_once_and_other_readings_do_nothing()
    {
        Launch();
        // 110 frames after the launch frame give Time.time = 111 × 0.02 = 2.22 s, past the intro
        // load.
        Run("wait 2.2");
        // Two LandscapeRight readings in a row are expected to turn the preview only once.
        Assert.Equal(new[] { "OrientationChange 180", "MouseThreadStop", "PreviewStart 960 1080 0" },
            Send("rotate LandscapeRight", "rotate LandscapeRight"));
        Assert.Empty(Send("rotate Portrait", "rotate Unknown"));
        Assert.Equal(new[] { "OrientationChange 0", "MouseThreadStop", "PreviewStart 960 1080 0" }, Send("rotate LandscapeLeft"));
        // The fourth setting set to 0 is expected to keep the preview stopped, so the next turn
        // brings only OrientationChange.
        Send("PluginObj ReceiveSetting 1 1 1 0 0 0 0 0");
        Assert.Equal(new[] { "OrientationChange 180" }, Send("rotate LandscapeRight"));
    }

    [Fact]
    public void Back_key_stays_on_intro_and_Setting_and_returns_to_intro_elsewhere()
    {
        Launch();
        Run("wait 2.2");
        // "back" sets KeyCode.Escape for one frame only; Frame clears it afterwards.
        Assert.Equal(new[] { "UnityBackKeyEvent" }, Send("back"));
        Assert.Equal(1, Application.loadedLevel);
        Send("PluginObj LoadSettingScene");
        Assert.Equal(new[] { "UnityBackKeyEvent" }, Send("back"));
        Assert.Equal(7, Application.loadedLevel);
        Send("PluginObj youtubeaddress https://v/a");
        Assert.Equal(new[] { "UnityBackKeyEvent", "SetMouseEventObject Start_GM", "ProgressHide", "ShowVideoList", "InitVideoScene 1 0" },
            Send("back"));
        Assert.Equal("screen intro", Hits.Last());
    }

    [Fact]
    public void Home_and_BackBtn_quit_from_intro_and_return_to_it_elsewhere()
    {
        Launch();
        Run("wait 2.2");
        // On the intro both messages are expected to ask the activity to quit.
        Assert.Equal(new[] { "QuitApplication", "QuitApplication" }, Send("PluginObj Home", "PluginObj BackBtn"));
        Send("PluginObj LoadSettingScene");
        // On the Setting scene BackBtn is expected to do nothing, while Home goes back to the
        // intro.
        Assert.Empty(Send("PluginObj BackBtn"));
        Assert.Equal(7, Application.loadedLevel);
        Assert.Equal("InitVideoScene 1 0", Send("PluginObj Home").Last());
        Assert.Equal(1, Application.loadedLevel);
        Send("PluginObj youtubeaddress https://v/a");
        Assert.Equal("InitVideoScene 1 0", Send("PluginObj BackBtn").Last());
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void VideoName_picks_mode_by_path_and_scene_by_VR()
    {
        Launch();
        Run("wait 2.2");
        // Each row: path sent, VR setting, analytics label, mode in InitVideoScene, and the scene
        // index expected.
        foreach ((string path, int vr, string label, int mode, int level) in new[]
        {
            ("/sdcard/360video/a.mp4", 0, "360", 1, 3),
            ("http://host/a.mp4", 0, "360", 1, 3),
            ("/sdcard/Stereovideo/a.mp4", 1, "stereo_1", 2, 2),
            ("/sdcard/Video/a.mp4", 1, "Normal", 0, 2)
        })
        {
            // VR goes in the fifth place of the eight values and is set before each video.
            Send("PluginObj ReceiveSetting 1 1 1 1 " + vr + " 0 0 0");
            Assert.Equal("InitVideoScene 2 " + mode, Send("PluginObj videoName " + path).Last());
            Assert.Equal(level, Application.loadedLevel);
            Assert.Equal("file://" + path, Plugin.Instance().m_strVideoName);
            Assert.Equal(new[] { "event video/mode/" + label + " 0", "screen videoscreen" }, Hits.TakeLast(2));
        }
    }

    [Fact]
    public void VideoName2_routes_by_folder_and_keeps_the_mode()
    {
        Launch();
        Run("wait 2.2");
        Send("PluginObj youtubeaddress https://v/a");
        foreach ((string folder, int level, int scene) in new[] { ("Stereovideo", 8, 2), ("360video", 4, 4), ("Widevideo", 5, 5), ("Video", 5, 5) })
        {
            // The first number is expected to follow the folder while the mode stays 1 from the
            // preceding YouTube address; the Stereovideo folder loads scene 8 while InitVideoScene
            // reports 2.
            Assert.Equal(new[] { "InitVideoScene " + scene + " 1" }, Send("PluginObj videoName2 /sdcard/" + folder + "/a.mp4"));
            Assert.Equal(level, Application.loadedLevel);
        }
    }

    [Fact]
    public void Youtube_address_plays_in_mode_1()
    {
        Launch();
        Run("wait 2.2");
        Assert.Equal(new[] { "InitVideoScene 2 1" }, Send("PluginObj youtubeaddress https://v/a"));
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("https://v/a", Plugin.Instance().m_strVideoName);
    }

    [Fact]
    public void Settings_are_saved_and_restored_at_the_next_launch()
    {
        string prefs = Path.GetTempFileName();
        Launch(prefs);
        Run("wait 2.2");
        Assert.Equal(new[] { "MouseThreadStop", "PreviewStart 960 1080 0", "PreviewPos 388 278 184 154 1348" },
            Send("PluginObj ReceiveSetting 2 0 1 1 1 1 1 1"));
        // A second Launch runs Reset, which calls PlayerPrefs.Reload, so the file written by the
        // first launch is read again.
        Launch(prefs);
        // Only the launch frame has run, so the sole call is the settings report, now holding the
        // saved values.
        Assert.Equal(new[] { "ReceiveSetting 2 0 1 1 1 1 1 1 1" }, Calls);
    }

    [Fact]
    public void ReceiveSetting_stops_or_keeps_the_preview_and_saves_nothing_when_short()
    {
        string prefs = Path.GetTempFileName();
        Launch(prefs);
        Run("wait 2.2");
        Assert.Equal(new[] { "PreviewPos 388 278 184 154 1348" }, Send("PluginObj ReceiveSetting 1 1 1 1 0 0 0 0"));
        Assert.Equal(new[] { "MouseThreadStop", "PreviewPos 388 278 184 154 1348" }, Send("PluginObj ReceiveSetting 1 1 1 0 0 0 0 0"));
        Assert.Equal(new[] { "PreviewStart 960 1080 0", "PreviewPos 388 278 184 154 1348" }, Send("PluginObj ReceiveSetting 1 1 1 1 0 0 0 0"));
        string saved = File.ReadAllText(prefs);
        // Three values make ReceiveSetting throw; UnityPlayer.Call logs the exception and play
        // goes on, and the file must stay as it was.
        Assert.Empty(Send("PluginObj ReceiveSetting 3 3 3"));
        Assert.Contains("exception in Plugin.ReceiveSetting", log.ToString());
        Assert.Equal(saved, File.ReadAllText(prefs));
    }

    [Fact]
    public void Preview_status_keeps_start_and_stop_in_step()
    {
        Launch();
        Run("wait 2.2");
        Plugin plugin = Plugin.Instance();
        // The preview is already running after the intro, so a second start is expected to be
        // dropped.
        Assert.Empty(CallsOf(() => plugin.PreviewStart(1, 2, 0)));
        // The status message tells Plugin the preview is stopped; the expected calls below show
        // start and stop each happen once per change.
        Send("PluginObj ReceviePreviewStatus 0");
        Assert.Empty(CallsOf(() => plugin.PreviewStop()));
        Assert.Equal(new[] { "PreviewStart 1 2 0" }, CallsOf(() => { plugin.PreviewStart(1, 2, 0); plugin.PreviewStart(1, 2, 0); }));
        Send("PluginObj ReceviePreviewStatus 0", "PluginObj ReceviePreviewStatus 1");
        Assert.Equal(new[] { "MouseThreadStop" }, CallsOf(() => { plugin.PreviewStop(); plugin.PreviewStop(); }));
    }

    [Fact]
    public void Other_scripts_load_scenes_through_Plugin()
    {
        Launch();
        Run("wait 2.2");
        Assert.Equal(new[] { "InitVideoScene 7 0" }, Send("PluginObj LoadSettingScene"));
        Assert.Equal("screen Setting", Hits.Last());
        Assert.Equal("InitVideoScene 1 0", CallsOf(() => { Plugin.Instance().LoadScene("intro", 1); Run("wait 0.1"); }).Last());
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("screen intro", Hits.Last());
    }

    [Fact]
    public void Calls_are_handed_to_the_activity()
    {
        // No wait is needed here: these methods are called directly and each is expected to pass
        // one call straight to the activity.
        Launch();
        Plugin p = Plugin.Instance();
        Assert.Equal(new[]
        {
            "ShowVideoList", "ShowVideoList2", "ListHide", "SetProgress 100 5", "ProgressShow 1", "ProgressHide",
            "unityTouchEvent 3 4", "TouchmenuEvent 5 6", "ReceiveZoomRatio 2", "SetMouseEventObject X",
            "SetCircleGesture 0", "YoutubePaly zyAzeXQA8zU", "QuitApplication2"
        }, CallsOf(() =>
        {
            p.VideoListShow(); p.VideoListShow2(); p.ListHide(); p.setProgress(100, 5); p.ProgressShow(1); p.ProgressHide();
            p.TouchEvent(3, 4); p.sendtouchmenu(5, 6); p.SendZoomRatio(2); p.SetMouseEventObject("X");
            p.SetCircleGesture(); p.PlayYoutube(); p.QuitApplication2();
        }));
        // The two spaces after the method name are part of the expected log text.
        Assert.Contains("sendtouchmenu  x :5 y :6", log.ToString());
    }

    [Fact]
    public void Touch_and_gyro_update_only_Plugin()
    {
        Launch();
        Assert.Empty(Send("PluginObj MouseUp 0 100 200", "PluginObj MouseUp 2 70 190", "PluginObj MouseUp 2 90 160", "PluginObj Gyro 1 2 3"));
        Assert.Equal(1, Field("testx"));
        Assert.Equal(1, Field("testy"));
        Assert.Equal(1f, Field("sumx"));
        // Any exception thrown by a handler would be logged by UnityPlayer.Call, so its absence in
        // log shows all four messages ran cleanly.
        Assert.DoesNotContain("exception", log.ToString());
    }

    [Fact]
    public void Bluetooth_names_are_logged_and_calls_handed_on()
    {
        Launch();
        // Event splits into at most three words, so "pad\rremote" reaches Plugin as one text,
        // carriage return included.
        Send("PluginObj bluetoothname pad\rremote");
        Assert.Contains("\npad\nremote\n", log.ToString());
        Plugin p = Plugin.Instance();
        Assert.Equal(new[] { "BluetoothConnect 2", "BluetoothConnect pad", "onBlueToothdisconnect", "onBlueToothSendData hi" },
            CallsOf(() => { p.sendbluetoothconnect(2); p.sendbluetoothconnect("pad"); p.sendbluetoothdisconnect(); p.sendbluetoothData("hi"); }));
    }

    [Fact]
    public void Purchase_calls_are_handed_on_and_results_logged()
    {
        Launch();
        Plugin p = Plugin.Instance();
        Assert.Equal(new[] { "InAppInit_U YOUR_PRO_LICENSE_PUBLIC_KEY False", "InAppBuyItem_U pro" },
            CallsOf(() => { p.InAppInit(false); p.InAppBuyItem("pro"); }));
        Send("PluginObj InAppInitResult_J ok", "PluginObj InAppBuyItemResult_J -1005", "PluginObj InAppBuyItemResult_J 7",
            "PluginObj InAppConsumeResult_J consumed");
        // The purchase result -1005 is expected to log a cancel, while any other code such as 7
        // logs a failure.
        Assert.Contains("InApp Init ok\nInAppBuyItem Cancel\nInAppBuyItem Failed\nconsumed\n", log.ToString());
    }

    [Fact]
    public void Analytics_reports_map_events_and_stop_the_session()
    {
        Launch();
        // Skips the "session start" hit the launch already made.
        int from = Hits.Count;
        Run("PluginObj Receivenalytics click", "PluginObj Receivenalytics swipe", "PluginObj ReceivenalyticsMode 1",
            "PluginObj ReceivenalyticsMode 2", "PluginObj ReceivenalyticsMode 3", "PluginObj ReceivenalyticsMode 4",
            "PluginObj Receivenalyticsstop", "pause", "resume", "PluginObj Receivenalytics click");
        // Program.Main broadcasts OnApplicationQuit after input ends; this call does the same,
        // which should give the last "session stop".
        UnityPlayer.Broadcast("OnApplicationQuit");
        Assert.Equal(new[]
        {
            "event Gesture/Event/Click 0", "event Gesture/Event/Swipe 0", "event video/mode/Normal 0",
            "event video/mode/stereo_1 0", "event video/mode/360 0", "event video/mode/stereo_2 0",
            "session stop", "session stop", "session start", "event Gesture/Event/Click 0", "session stop"
        }, Hits.Skip(from));
    }

    [Fact]
    public void QuitApplication_only_sets_its_flag()
    {
        Launch();
        Assert.Empty(Send("PluginObj QuitApplication"));
        Assert.True((bool)Field("bexit"));
    }

    [Fact]
    public void Intro_messages_load_scenes_and_reach_the_activity()
    {
        Launch();
        Run("wait 2.2");
        // Each intro message is expected to load the scene given beside it, and Home then returns
        // to the intro for the next one.
        foreach ((string method, int level) in new[] { ("StartGame", 6), ("SinglePlayer", 2), ("DualPalyer", 3), ("Panoramaplayer", 4) })
        {
            Send("Start_GM " + method);
            Assert.Equal(level, Application.loadedLevel);
            Send("PluginObj Home");
        }
        // Destory is expected to clear the mouse event object, sending an empty name.
        Assert.Equal(new[] { "ShowVideoList", "SetMouseEventObject " }, Send("Start_GM VideoList", "Start_GM Destory"));
        Send("Start_GM videoName /sdcard/a.mp4");
        Assert.Contains("videoname : /sdcard/a.mp4", log.ToString());
    }

    [Fact]
    public void Play_scene_places_buttons_by_half_width_and_its_buttons_load_intro()
    {
        Launch();
        Run("wait 2.2", "Start_GM StartGame", "wait 0.1");
        // The value logged under "halg" is the one the buttons' x positions take below, positive
        // for the first set and negative for the "2" set.
        Assert.Contains("halg : 480", log.ToString());
        string[] names = { "Screenmode", "Inputmode", "Handmode", "Videolist" };
        float[] ys = { 150, 50, -50, -150 };
        for (int i = 0; i < names.Length; i++)
        {
            // Vector3 is a struct, so Assert.Equal compares its three fields.
            Assert.Equal(new Vector3(480, ys[i], 0), GameObject.Find(names[i]).GetComponent<RectTransform>().localPosition);
            Assert.Equal(new Vector3(-480, ys[i], 0), GameObject.Find(names[i] + "2").GetComponent<RectTransform>().localPosition);
        }
        // No button is expected at 500,500, so the Play scene stays loaded.
        Run("click 500 500");
        Assert.Equal(6, Application.loadedLevel);
        Run("click 1000 50");
        Assert.Equal(1, Application.loadedLevel);
        // A second trip to the Play scene checks that a click near the top left also returns to
        // the intro.
        Run("Start_GM StartGame", "wait 0.1", "click 20 50");
        Assert.Equal(1, Application.loadedLevel);
    }
}
