// The start: does the Unity player's part and the Android activity's, so that the scripts run. It lays
// out the build list, loads the first scene, then reads standard input, one event a line, and runs a
// frame after each (see README).
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Launch(args.Length > 1 ? int.Parse(args[0]) : 1920, args.Length > 1 ? int.Parse(args[1]) : 1080);
        string line;
        while ((line = ReadLine()) != null)
        {
            Event(line);
        }
        UnityPlayer.Broadcast("OnApplicationQuit");
    }

    /// <summary>
    /// A line ends at '\n' only, so a message's text can hold carriage returns, as bluetoothname's does.
    /// </summary>
    private static string ReadLine()
    {
        StringBuilder line = new StringBuilder();
        int next;
        while ((next = Console.In.Read()) >= 0 && next != '\n')
        {
            line.Append((char)next);
        }
        return next < 0 && line.Length == 0 ? null : line.ToString();
    }

    /// <summary>
    /// A new player on a screen of that size: the build list, the first scene and its first frame.
    /// </summary>
    public static void Launch(int width, int height)
    {
        UnityPlayer.Reset();
        UnityPlayer.width = width;
        UnityPlayer.height = height;
        UnityPlayer.scenes = new (string, Action)[]
        {
            ("first", FirstScene),
            ("intro", () => new GameObject("Start_GM").AddComponent<Start_GM>()),
            ("single", null),
            ("dual", null),
            ("360", null),
            ("wide", null),
            ("Play", PlayScene),
            ("Setting", null),
            ("stereo", null)
        };
        Application.LoadLevel(0);
        UnityPlayer.Frame();
    }

    /// <summary>
    /// One event: "OBJECT METHOD [TEXT]" from the activity, "back", "rotate NAME", "click X Y",
    /// "pause", "resume" or "wait SECONDS".
    /// </summary>
    public static void Event(string line)
    {
        string[] words = line.Split(' ', 3);
        switch (words[0])
        {
            case "back":
                UnityPlayer.keyDown = KeyCode.Escape;
                break;
            case "rotate":
                UnityPlayer.orientation = Enum.Parse<DeviceOrientation>(words[1]);
                break;
            case "click":
                UnityPlayer.click = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture),
                    float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                break;
            case "pause":
            case "resume":
                UnityPlayer.Broadcast("OnApplicationPause", words[0] == "pause");
                break;
            case "wait":
                float seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                for (int frame = (int)Math.Round(seconds / UnityPlayer.frameStep); frame > 0; frame--)
                {
                    UnityPlayer.Frame();
                }
                return;
            default:
                UnityPlayer.UnitySendMessage(words[0], words[1], words.Length > 2 ? words[2] : "");
                break;
        }
        UnityPlayer.Frame();
    }

    /// <summary>
    /// Scene 0: Plugin on PluginObj, with the analytics object in its googleAnalytics field.
    /// </summary>
    private static void FirstScene()
    {
        GoogleAnalyticsV3 analytics = new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
        new GameObject("PluginObj").AddComponent<Plugin>(plugin => plugin.googleAnalytics = analytics);
    }

    /// <summary>
    /// Scene 6: Test with its eight buttons, the "2" set beside the first.
    /// </summary>
    private static void PlayScene()
    {
        new GameObject("Test").AddComponent<Test>(test =>
        {
            test.m_Screenmode = Button("Screenmode", 150);
            test.m_Inputmode = Button("Inputmode", 50);
            test.m_Handmode = Button("Handmode", -50);
            test.m_Videolist = Button("Videolist", -150);
            test.m_Screenmode2 = Button("Screenmode2", 150);
            test.m_Inputmode2 = Button("Inputmode2", 50);
            test.m_Handmode2 = Button("Handmode2", -50);
            test.m_Videolist2 = Button("Videolist2", -150);
        });
    }

    private static GameObject Button(string name, float y)
    {
        GameObject button = new GameObject(name);
        button.AddComponent<RectTransform>().localPosition = new Vector3(0, y, 0);
        return button;
    }
}
