/*
 * Plugin is a singleton that outlives scene changes and connects the Unity scenes to the current
 * Android activity. Awake reads saved settings from PlayerPrefs and gets the activity. Start sends
 * those settings to the activity, then after two seconds loads level 1 and places and starts the
 * camera preview. Methods taking one string parse text values, often space-separated numbers, and
 * update shared state such as the settings, the preview flag and the screen mode; most other
 * methods forward a call to the activity through _AndroidpluginObj. Each scene change calls
 * Application.LoadLevel and then starts waitinitscene, which reports the new scene number to the
 * activity once the switch has happened.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class Plugin : MonoBehaviour
{
    /// <summary>
    /// These values match the Android View system UI visibility flags, which are bits that can be
    /// combined with bitwise OR.
    /// </summary>
    private const int SYSTEM_UI_FLAG_HIDE_NAVIGATION = 2;
    private const int SYSTEM_UI_FLAG_LAYOUT_STABLE = 256;
    private const int SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION = 512;
    private const int SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN = 1024;
    private const int SYSTEM_UI_FLAG_IMMERSIVE = 2048;
    private const int SYSTEM_UI_FLAG_IMMERSIVE_STICKY = 4096;
    private const int SYSTEM_UI_FLAG_FULLSCREEN = 4;

    public GoogleAnalyticsV3 googleAnalytics;

    /// <summary>
    /// Screen mode passed to InitVideoScene: videoName sets 0 for normal, 1 for a 360 or http path
    /// and 2 for stereo, and youtubeaddress always sets 1.
    /// </summary>
    public int nScreenmenu;
    private int circlegesture;

    public int viewmode;

    public static int ORIENTATION_UNDEFINED;
    public static int ROTATION_0;
    public static int ORIENTATION_PORTRAIT = 1;
    public static int ORIENTATION_LANDSCAPE = 2;
    public static int PORTRAIT;
    public static int ROTATION_180 = 2;
    public static int ROTATION_270 = 3;
    public static int ROTATION_90 = 1;
    public static int PORTRAIT_UPSIDEDOWN = 1;
    public static int LANDSCAPE = 2;
    public static int LANDSCAPE_LEFT = 3;

    /// <summary>
    /// Set in Awake, so Instance() returns null until a Plugin has woken up.
    /// </summary>
    private static Plugin instance;
    private bool bexit;
    private AndroidJavaObject mConfig;
    private AndroidJavaObject mWindowManager;
    public Texture backgroundTexture;
    bool bShow;
    public delegate void RunPtr();
    /// <summary>
    /// Last event code parsed by MouseUp: 0 down, 1 up, 2 move, 3 up.
    /// </summary>
    private int mouseevent;

    private int halfx;
    private int halfy;

    public GameObject pluginObj;
    private int initposx;
    private int initposy;
    private int posx = 500;
    private int posy = 500;
    private int rangex = 500;
    private int rangey = 500;

    /// <summary>
    /// Step counters that MouseUp increments once for each move of more than 20 pixels.
    /// </summary>
    private int testx;
    private int testy;
    public SysInfo setting;
    private float sumx;
    private float sumy;
    private string[] devicename;
    private string[] settingpara;
    /// <summary>
    /// True while the activity is showing the preview; PreviewStart and PreviewStop test it so they
    /// only call the activity on a real change, and ReceviePreviewStatus overwrites it with the
    /// status the activity reports.
    /// </summary>
    private bool bpreview;
    /// <summary>
    /// Set by ReceiveSetting when the camera selection or hand type changes, so the running preview
    /// is stopped and started again.
    /// </summary>
    private bool bCamerachange;

    public string m_strVideoName = " ";

    /// <summary>
    /// ReceiveSetting does not read these; videoName and videoName2 choose a scene by checking
    /// whether the video path contains one of these substrings.
    /// </summary>
    private string videopathnormal = "Video";
    private string videopathstereo = "Stereovideo";
    private string videopath360 = "360video";
    private string videopathwide = "Widevideo";

    public GameObject m_IntroImage;
    private Image loadTitle;
    private string youtube = string.Empty;
    /// <summary>
    /// Every call to the activity goes through this static reference, which stays null until Awake
    /// has run.
    /// </summary>
    private static AndroidJavaObject _AndroidpluginObj = null;//unity player
    public static Plugin Instance()
    {
        return instance;
    }

    /// <summary>
    /// "Free" forces some settings in Awake, changes the flag sent by SetSettingPara and chooses
    /// the key in InAppInit; any other value counts as the full version.
    /// </summary>
    static string mstrVersion = "Pro";
    private int touchcount;
    GameObject settingObj;
    /// <summary>
    /// Set by the back key in level 1 and cleared by EndFlagSet two seconds later.
    /// </summary>
    bool bEndflag;
    private int m_nScreenWidth;
    private int m_nScreenHeight;
    private static AndroidJavaObject windowInstance;
    private static AndroidJavaObject viewInstance;
    void OnGUI()
    {
    }

    void Awake()
    {
        Instantiate(googleAnalytics);
        googleAnalytics.StartSession();
        curOrientation = DeviceOrientation.LandscapeLeft;
        // Defaults come first; each saved PlayerPrefs key then replaces its default, and a missing
        // key leaves the default.
        setting = new SysInfo(
            mouseeventr: 0,
            zoom: 1, volumn: 1, seek: 1, gesture: 1, vr: 0, videosource: 0, viswidevine: 0);
        if (PlayerPrefs.HasKey(SysInfo.m_strZoom))
        {
            setting.Zoom = PlayerPrefs.GetInt(SysInfo.m_strZoom);
        }

        if (PlayerPrefs.HasKey(SysInfo.m_strVolume))
        {
            setting.Volume = PlayerPrefs.GetInt(SysInfo.m_strVolume);
        }

        if (PlayerPrefs.HasKey(SysInfo.m_strSeek))
        {
            setting.Seek = PlayerPrefs.GetInt(SysInfo.m_strSeek);
        }
        
        if (PlayerPrefs.HasKey(SysInfo.m_strGesture))
        {
            setting.Gesture = PlayerPrefs.GetInt(SysInfo.m_strGesture);
        }
        if (PlayerPrefs.HasKey(SysInfo.m_strVR))
        {
            setting.VR = PlayerPrefs.GetInt(SysInfo.m_strVR);
        }

        if (PlayerPrefs.HasKey(SysInfo.m_strVideoSource))
        {
            setting.videosource = PlayerPrefs.GetInt(SysInfo.m_strVideoSource);
        }
        if (PlayerPrefs.HasKey(SysInfo.m_strCameraSelect)) {
            setting.nCameraselect = PlayerPrefs.GetInt(SysInfo.m_strCameraSelect);
        }
        if (PlayerPrefs.HasKey(SysInfo.m_strHandType)) {
            setting.nHandType= PlayerPrefs.GetInt(SysInfo.m_strHandType);
        }
        

        // The Free version overrides saved values, so VR, gesture, zoom and video source are fixed
        // no matter what was stored.
        if (mstrVersion == "Free")
        {
            setting.VR = 1;
            setting.Gesture = 1;
            setting.Zoom = 0;
            setting.videosource = 0;
        }
        
        // Gets the activity from UnityPlayer.currentActivity; every later Call to the Android side
        // goes to this object.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //  unity player
        _AndroidpluginObj = jc.GetStatic<AndroidJavaObject>("currentActivity");  // unity acitivity

        instance = this;

        // The object must survive Application.LoadLevel, because the coroutines started after each
        // scene change run on it.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Waits two seconds before loading level 1. Because the object survives the load, Loading2 can
    /// then run in the new scene.
    /// </summary>
    IEnumerator Loading()
    {
        yield return new WaitForSeconds(2);
        Application.LoadLevel(1);
        StartCoroutine(Loading2());

    }

    public DeviceOrientation curOrientation;

    /// <summary>
    /// Sizes two previews from the screen. Example for 1920x1080: halfx 480, halfy 154, width
    /// (int)(154*1.2)=184, yoffset 30, so x=388, y=278, x2=960+480-92=1348. This centres one
    /// preview in each half of the screen.
    /// </summary>
    IEnumerator Loading2()
    {        
        yield return new WaitForSeconds(0.1f);
        m_nScreenWidth = Screen.width;
        m_nScreenHeight = Screen.height;

        halfx = m_nScreenWidth / 4;
        halfy = m_nScreenHeight / 7;

        int previewheight = halfy;        
        int previewwidth = (int)( previewheight*1.2f);

        _AndroidpluginObj.Call("SetPluginObj", "PluginObj");

        // The 30-pixel offset is scaled to the screen height against a 1080-pixel base, so a
        // 720-pixel screen uses (int)20.0 = 20.
        int yoffset = (int)(30.0f * ((float)m_nScreenHeight / 1080));
        PreviewPos(halfx - previewwidth / 2, halfy * 2 - yoffset, previewwidth, previewheight ,
            m_nScreenWidth/2+ halfx - previewwidth / 2 );

        
        // The orientation reaches the activity as a rotation in degrees: 0 for LandscapeLeft and
        // 180 otherwise.
        if (curOrientation == DeviceOrientation.LandscapeLeft)
        {

            _AndroidpluginObj.Call("OrientationChange",0);
        }
        else
        {
            _AndroidpluginObj.Call("OrientationChange", 180);
        }

        // The preview starts only when gestures are on; bpreview stops a second start if one is
        // already running.
        if (setting.Gesture!=0 && bpreview ==false )
        {
            PreviewStart(Screen.width / 2, Screen.height, 0);
        }
        SetCircleGesture();
        
    }
    public void SetMouseEventObject(string arg)
    {
        _AndroidpluginObj.Call("SetMouseEventObject", arg);
    }
    public void QuitApplication()
    {
        bexit = true;
    }

    public void QuitApplication2()
    {
        _AndroidpluginObj.Call("QuitApplication2");
        
    }

    public void FinishApp(string arg)
    {
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }

    /// <summary>
    /// Does nothing while bpreview is true. A caller that needs new parameters must call
    /// PreviewStop first.
    /// </summary>
    public void PreviewStart( int dispwidth, int dispheight, int camnum)
    {
        if(bpreview == false)
        {
            _AndroidpluginObj.Call("PreviewStart",dispwidth, dispheight, camnum);
            bpreview = true;
        }

    }

    /// <summary>
    /// posx2 is the x of the second preview, which the callers place in the right half of the
    /// screen.
    /// </summary>
    public void PreviewPos( int posx, int posy, int width, int height,int posx2)
    {
        _AndroidpluginObj.Call("PreviewPos", posx, posy, width, height ,posx2);
    }
    /// <summary>
    /// Awake has already set LandscapeLeft, so curOrientation is LandscapeLeft after this either
    /// way. A device held LandscapeRight is caught on the first Update, which sends 180.
    /// </summary>
    void Start()
    {
        
        if (Input.deviceOrientation != DeviceOrientation.LandscapeRight)
        {
            curOrientation = DeviceOrientation.LandscapeLeft;
        }
        // Settings reach the activity before Loading starts the preview.
        SetSettingPara();
        StartCoroutine(Loading());
    }
    
   
    void Update()
    {
        // Only the two landscape orientations cause a change; portrait, face-up or unknown
        // readings leave the current state. The preview is stopped before it is started, because
        // PreviewStart does nothing while bpreview is true.
        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Input.deviceOrientation != curOrientation)
        {
            curOrientation = Input.deviceOrientation;
            _AndroidpluginObj.Call("OrientationChange", 0);
            if (setting.Gesture!=0 &&  bpreview == true)
            {
                PreviewStop();
                bCamerachange = false;
                PreviewStart(Screen.width / 2, Screen.height, 0);
            }

        }
        else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight && Input.deviceOrientation != curOrientation)
        {
            curOrientation = Input.deviceOrientation;
            _AndroidpluginObj.Call("OrientationChange", 180);            
            if (setting.Gesture != 0 &&  bpreview == true)
            {
                PreviewStop();
                bCamerachange = false;
                PreviewStart(Screen.width / 2, Screen.height, 0);
            }
        }        

        // The back key always goes to the activity first. In level 1 the first press opens a
        // two-second window and a second press in that window does nothing here. In level 7 only
        // Set_GM is looked up. In any other level the intro scene is loaded.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _AndroidpluginObj.Call("UnityBackKeyEvent");
            if (Application.loadedLevel == 1)
            {
                if (bEndflag)
                {
                                        
                }
                else
                {
                    bEndflag = true;
                    StartCoroutine(EndFlagSet());
                }

            }
            else if (Application.loadedLevel == 7)
            {
                settingObj = GameObject.Find("Set_GM");
                if (settingObj != null)
                {
                }
            }
            else
            {
                nScreenmenu = 0;
                Application.LoadLevel("intro");
                // Reports scene number 1 for the intro.
                StartCoroutine(waitinitscene("intro", 1, nScreenmenu));
                googleAnalytics.LogScreen("intro");
            }

        }

    }

    void UpdateSettings()
    {
    }
    void OnApplicationQuit()
    {
        googleAnalytics.StopSession();
    }
    /// <summary>
    /// The session is stopped when the app pauses and started again when it resumes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // Pausing stops the analytics session and resuming starts a new one.
        if (pauseStatus)
        {
            googleAnalytics.StopSession();
        }
        else
        {
            googleAnalytics.StartSession();
        }
    }
    /// <summary>
    /// Tells the activity MouseThreadStop and clears bpreview, but only when a preview is marked as
    /// running.
    /// </summary>
    public void PreviewStop()
    {
        if (bpreview == true)
        {
            _AndroidpluginObj.Call("MouseThreadStop");
            bpreview = false;
        }

    }
    
    /// <summary>
    /// Expects "event x y" as three integers, for example "2 480 300". Fewer than three tokens, or
    /// tokens that are not integers, throw before any state changes.
    /// </summary>
    public void MouseUp(string arg)
    {
        string[] values = arg.Split(' ');
        int[] inarg = new int[3];
        for (int i = 0; i < 3; i++)
        {
            inarg[i] = Int32.Parse(values[i]);
        }
        mouseevent = inarg[0];

        if (mouseevent == 0)//down
        {
            bShow = true;
            initposx = inarg[1];
            initposy = inarg[2];
        }
        else if (mouseevent == 1)//up
        {
            bShow = false;
        }
        else if (mouseevent == 2)//move
        {

            posx = inarg[1];
            posy = inarg[2];
            int subx, suby;
            // Example: down at x 510, then a move to 480 gives subx 30. Since this is above 20,
            // testx goes up by 1 and 480 becomes the new reference. Because subx > 20 already
            // means initposx > posx, only moves toward smaller x or y change the counters.
            subx = initposx - posx;
            suby = initposy - posy;
            if (subx > 20)
            {
                if (initposx > posx) {
                    testx = testx + 1;
                } else {
                    testx = testx - 1;
                }

                initposx = posx;
            }
            if (suby > 20)
            {
                if (initposy > posy)
                {
                    testy = testy + 1;
                } else { 
                    testy = testy - 1;
                }
                initposy = posy;
            }

        }
        else if (mouseevent == 3)//UP
        {

        }
    }

    public void videoName(string arg)
    {
        m_strVideoName = "file://" + arg;
        PlayerPrefs.SetString("Name", m_strVideoName);
        if (m_strVideoName.Contains(videopath360) || m_strVideoName.Contains("http:/"))
        {
            nScreenmenu = 1;
            googleAnalytics.LogEvent("video","mode","360",0);
        }
        else if (m_strVideoName.Contains(videopathstereo))
        {
            nScreenmenu = 2;
            googleAnalytics.LogEvent("video", "mode", "stereo_1", 0);
        }
        else {
            nScreenmenu = 0;
            googleAnalytics.LogEvent("video", "mode", "Normal", 0);
        }
        // VR 1 loads level 2 and any other value loads level 3. Both tell the activity scene
        // number 2.
        if (setting.VR == 1)
        {


            Application.LoadLevel(2);
            StartCoroutine(waitinitscene("single", 2, nScreenmenu));
        }
        else
        {
            Application.LoadLevel(3);
            StartCoroutine(waitinitscene("single", 2, nScreenmenu));
        }
        googleAnalytics.LogScreen("videoscreen");
    }

    /// <summary>
    /// Picks the scene by path: stereo goes to level 8, 360 goes to "360" (scene 4), and wide or
    /// anything else goes to "wide" (scene 5). nScreenmenu is not updated here, so its previous
    /// value is sent.
    /// </summary>
    public void videoName2(string arg)
    {
        m_strVideoName = "file://" + arg;
        PlayerPrefs.SetString("Name", m_strVideoName);
        UnityEngine.Debug.Log("videoname : " + m_strVideoName);

        if (m_strVideoName.Contains(videopathstereo))
        {
            Application.LoadLevel(8);
            StartCoroutine(waitinitscene("single", 2, nScreenmenu));
        }
        else if (m_strVideoName.Contains(videopath360))
        {
            Application.LoadLevel("360");
            StartCoroutine(waitinitscene("360", 4, nScreenmenu));
        }
        else if (m_strVideoName.Contains(videopathwide))
        {
            Application.LoadLevel("wide");
            StartCoroutine(waitinitscene("wide", 5, nScreenmenu));            
        }
        else
        {
            Application.LoadLevel("wide");
            StartCoroutine(waitinitscene("wide", 5, nScreenmenu));            
        }

    }

    /// <summary>
    /// Loads a scene by name and reports the number the caller gives. Only names that contain
    /// "intro" are logged as a screen view.
    /// </summary>
    public void LoadScene(string arg,int scenenm)
    {
        Application.LoadLevel(arg);
        StartCoroutine(waitinitscene(arg, scenenm, nScreenmenu));
        if (arg.Contains("intro"))
        {
            googleAnalytics.LogScreen("intro");
        }
    }

    public void LoadSettingScene(string arg)
    {
        nScreenmenu = 0;
        Application.LoadLevel("Setting");
        StartCoroutine(waitinitscene("Setting", 7, nScreenmenu));
        googleAnalytics.LogScreen("Setting");
    }

    /// <summary>
    /// The short wait lets the switch requested by LoadLevel happen before the activity is told
    /// about the new scene.
    /// </summary>
    IEnumerator waitinitscene(string arg,int scenenum,int screenmenu)
    {
        yield return new WaitForSeconds(0.01f);
        InitVideoScene(arg, scenenum, screenmenu);
    }
    IEnumerator EndFlagSet()
    {
        yield return new WaitForSeconds(2);
        bEndflag = false;
    }
    public void VideoListShow()
    {
        _AndroidpluginObj.Call("ShowVideoList");
    }
    public void VideoListShow2()
    {
        _AndroidpluginObj.Call("ShowVideoList2");
    }

    /// <summary>
    /// In level 1 this asks the activity to quit; in any other level it returns to the intro with
    /// screen mode 0.
    /// </summary>
    public void Home(string arg)
    {
        if (Application.loadedLevel == 1)
        {
            _AndroidpluginObj.Call("QuitApplication");
        }
        else {
            nScreenmenu = 0;
            Application.LoadLevel("intro");
            StartCoroutine(waitinitscene("intro", 1, nScreenmenu));
            googleAnalytics.LogScreen("intro");
        }
         
            
        
    }

    /// <summary>
    /// Works like Home, except that level 7 (the Setting scene) only looks up Set_GM and stays
    /// where it is.
    /// </summary>
    public void BackBtn(string arg)
    {
        if(Application.loadedLevel == 7)
        {
            settingObj = GameObject.Find("Set_GM");
            if (settingObj != null)
            {
            }
        }
        else
        {
            if (Application.loadedLevel == 1)
            {
                _AndroidpluginObj.Call("QuitApplication");
            }
            else
            {
                nScreenmenu = 0;
                Application.LoadLevel("intro");
                StartCoroutine(waitinitscene("intro", 1, nScreenmenu));
                googleAnalytics.LogScreen("intro");
            }
        }
        
    }
    
    public void setProgress(int max, int cur)
    {
        _AndroidpluginObj.Call("SetProgress", max, cur);
    }
    public void forwardbtn(string arg)
    {

    }
    public void playbtn(string arg)
    {
        
    }
    public void pausebtn(string arg)
    {

    }
    public void backbutn(string arg)
    {

    }
    public void setprogresspos(string arg)
    {

    }

    public void ProgressShow(int play)
    {
        _AndroidpluginObj.Call("ProgressShow", play);
    }
    public void ProgressHide()
    {
        _AndroidpluginObj.Call("ProgressHide");
    }
    public void TouchEvent(int x,int y)
    {
        _AndroidpluginObj.Call("unityTouchEvent", x, y);
    }
    public void ListHide()
    {
        _AndroidpluginObj.Call("ListHide");
    }
    public void SendSetvolume(string arg)
    {
    }
    public void SendSetZoom(string arg)
    {
    }
    public void SendMoveStop(string arg)
    {
    }
    public void InitVideoScene(string arg, int scenenum, int screenmenu)
    {
        _AndroidpluginObj.Call("InitVideoScene", scenenum, screenmenu);
    }



    public void SetCircleGesture()
    {
        _AndroidpluginObj.Call("SetCircleGesture",circlegesture);
    }

    /// <summary>
    /// Expects three space-separated numbers, parsed with the current culture; fewer than three
    /// throw. The first two are added to running sums. Example: a sum of 1 gives 1*0.02/π*180 ≈
    /// 1.15 degrees.
    /// </summary>
    public void Gyro(string arg)
    {
        string[] values = arg.Split(' ');
        float[] inarg = new float[3];
        for (int i = 0; i < 3; i++)
        {
            inarg[i] = Convert.ToSingle(values[i]);
        }

        sumx = sumx + inarg[0];
        sumy = sumy + inarg[1];

        float degx = sumx * 0.02f / Mathf.PI * 180;
        float degy = sumy * 0.02f / Mathf.PI * 180;
       
    }

    
    /// <summary>
    /// Sends nine space-separated values in this order: zoom, volume, seek, gesture, VR, video
    /// source, camera, full-version flag (1 unless Free), hand type.
    /// </summary>
    public void SetSettingPara()
    {
        string s;
        int en = 0;
        if (mstrVersion != "Free")
        {
            en = 1;
        }

        s = string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8}", 
            setting.Zoom,
            setting.Volume, 
            setting.Seek,
            setting.Gesture,
            setting.VR,
            setting.videosource,
            setting.nCameraselect,              
            en, setting.nHandType);

        _AndroidpluginObj.Call("ReceiveSetting", s);

    }

    /// <summary>
    /// Reads tokens 0 to 7 as integers in this order: zoom, volume, seek, gesture, VR, video
    /// source, camera, hand type. A string with fewer tokens, or with tokens that are not integers,
    /// throws partway through, leaving the earlier fields already updated.
    /// </summary>
    public void ReceiveSetting(string arg)
    {
        settingpara = arg.Split(' ');
        if (settingpara.Length > 0) {
            setting.Zoom = System.Convert.ToInt32(settingpara[0]);
            setting.Volume = System.Convert.ToInt32(settingpara[1]);
            setting.Seek = System.Convert.ToInt32(settingpara[2]);
            setting.Gesture = System.Convert.ToInt32(settingpara[3]);
            setting.VR = System.Convert.ToInt32(settingpara[4]);
            setting.videosource = System.Convert.ToInt32(settingpara[5]);
            // A change of camera, or of hand type below, forces the preview to restart further
            // down.
            if (setting.nCameraselect != System.Convert.ToInt32(settingpara[6]))
            {
                bCamerachange = true;
            }
            else
            {
                bCamerachange = false;
            }
            setting.nCameraselect = System.Convert.ToInt32(settingpara[6]);
            if (setting.nHandType != System.Convert.ToInt32(settingpara[7]))
            {
                bCamerachange = true;
                setting.nHandType = System.Convert.ToInt32(settingpara[7]);
            }

            // All eight values are saved, so the next Awake loads them again.
            PlayerPrefs.SetInt(SysInfo.m_strZoom, setting.Zoom);
            PlayerPrefs.SetInt(SysInfo.m_strVolume, setting.Volume);
            PlayerPrefs.SetInt(SysInfo.m_strSeek, setting.Seek);
            PlayerPrefs.SetInt(SysInfo.m_strGesture, setting.Gesture);
            PlayerPrefs.SetInt(SysInfo.m_strVR, setting.VR);
            PlayerPrefs.SetInt(SysInfo.m_strVideoSource, setting.videosource);
            PlayerPrefs.SetInt(SysInfo.m_strCameraSelect, setting.nCameraselect);
            PlayerPrefs.SetInt(SysInfo.m_strHandType, setting.nHandType);
            PlayerPrefs.Save();

            // Gesture 0 turns the preview off. Otherwise a camera or hand change stops the preview
            // first so that PreviewStart reopens it; an unchanged preview that is already running
            // stays as it is.
            if (setting.Gesture == 0)
            {
                PreviewStop();
            }
            else
            {
                if (bCamerachange == true)
                {
                    PreviewStop();
                    bCamerachange = false;
                }
                PreviewStart(Screen.width / 2, Screen.height, 0);
            }

            // Repeats the layout from Loading2, using the screen size stored there.
            halfx = m_nScreenWidth / 4;
            halfy = m_nScreenHeight / 7;



            int previewheight = halfy;

            int previewwidth = (int)(previewheight * 1.2f);

            int yoffset = (int)(30.0f * ((float)m_nScreenHeight / 1080));
            PreviewPos(halfx - previewwidth / 2, halfy * 2 - yoffset, previewwidth, previewheight,
                m_nScreenWidth / 2 + halfx - previewwidth / 2);
        }

    }

    /// <summary>
    /// Device names arrive separated by carriage returns and are only written to the log.
    /// </summary>
    public void bluetoothname(string arg)
    {
        devicename = arg.Split('\r');
        for (int i = 0; i < devicename.Length; i++)
        {
            UnityEngine.Debug.Log(devicename[i]);
        }
    }

    public void bluetoothData(string arg)
    {

    }

    public void sendbluetoothdisconnect()
    {
        _AndroidpluginObj.Call("onBlueToothdisconnect");
    }
   
    /// <summary>
    /// This overload connects by list index; the string overload below connects by device name.
    /// </summary>
    public void sendbluetoothconnect(int index)
    {
        _AndroidpluginObj.Call("BluetoothConnect", index);
    }

    public void sendbluetoothconnect(string devicename)
    {
        _AndroidpluginObj.Call("BluetoothConnect", devicename);
    }

    public void sendbluetoothData(string sendmessage)
    {
        _AndroidpluginObj.Call("onBlueToothSendData", sendmessage);
        
    }
    public void sendtouchmenu(int x ,int y)
    {
        UnityEngine.Debug.Log("sendtouchmenu  x :" + x + " y :" + y);
        _AndroidpluginObj.Call("TouchmenuEvent",x, y);
    }

    public void SendGyroData(int x, int y)
    {
    }
    public void SendGestureUse()
    {
    }

    public void PlayYoutube()
    {
        _AndroidpluginObj.Call("YoutubePaly", "zyAzeXQA8zU");
    }

    /// <summary>
    /// 0 marks the preview as stopped and any other integer marks it as running; a string that is
    /// not an integer throws.
    /// </summary>
    public void ReceviePreviewStatus(string arg)
    {
        int status;
        status = System.Convert.ToInt32(arg);
        if (status == 0)
        {
            bpreview = false;
        }
        else
        {
            bpreview = true;
        }
    }

    public void youtubeaddress(string arg)
    {
        youtube = arg;
        m_strVideoName = youtube;
        PlayerPrefs.SetString("Name", m_strVideoName);
        nScreenmenu = 1;
        if (setting.VR == 1)
        {


            Application.LoadLevel(2);
            StartCoroutine(waitinitscene("single", 2, nScreenmenu));
        }
        else
        {
            Application.LoadLevel(3);
            StartCoroutine(waitinitscene("single", 2, nScreenmenu));
        }
    }

    /// <summary>
    /// Chooses the key string by version and passes it to the activity together with the debug
    /// flag.
    /// </summary>
    public void InAppInit(bool bDebug)
    {
        string streAcc;
        if (mstrVersion == "Free")
        {
            streAcc = "YOUR_FREE_LICENSE_PUBLIC_KEY";
        }
        else
        {
            streAcc = "YOUR_PRO_LICENSE_PUBLIC_KEY";
        }

        _AndroidpluginObj.Call("InAppInit_U",streAcc,bDebug);
    }

    void InAppInitResult_J(string strResult)
    {
        Debug.Log("InApp Init " + strResult);
    }

    public void InAppBuyItem(string strItemId)
    {
        _AndroidpluginObj.Call("InAppBuyItem_U", strItemId);
    }

    /// <summary>
    /// -1005 is logged as a cancel; every other value, whatever it is, is logged as a failure.
    /// </summary>
    void InAppBuyItemResult_J(string strResult)
    {
        int nResult = Convert.ToInt32(strResult);

        switch (nResult)
        {
            case -1005:
                Debug.Log("InAppBuyItem Cancel");
                break;
            default:
                Debug.Log("InAppBuyItem Failed");
                break;
        }
    }

    void InAppConsumeResult_J(string strResult)
    {
        Debug.Log(strResult);
    }

    public void SendZoomRatio(int ratio)
    {
        _AndroidpluginObj.Call("ReceiveZoomRatio", ratio);
    }

    /// <summary>
    /// Any argument that contains "click" is logged as a click; everything else is logged as a
    /// swipe.
    /// </summary>
    public void Receivenalytics(string arg)
    {
        if (arg.Contains("click"))
        {
            googleAnalytics.LogEvent("Gesture","Event","Click",0);
        }
        else
        {
            googleAnalytics.LogEvent("Gesture", "Event", "Swipe",0);
        }
    }

    /// <summary>
    /// 1 is logged as Normal, 2 as stereo_1 and 3 as 360; any other integer is logged as stereo_2.
    /// </summary>
    public void ReceivenalyticsMode(string arg)
    {
        int mode;

        mode = Convert.ToInt32(arg);
        if(mode == 1)
        {
            googleAnalytics.LogEvent("video", "mode", "Normal", 0);
        }
        else if(mode ==2)
        {
            googleAnalytics.LogEvent("video", "mode", "stereo_1", 0);
        }
        else if(mode == 3)
        {
            googleAnalytics.LogEvent("video", "mode", "360", 0);
        }
        else
        {
            googleAnalytics.LogEvent("video", "mode", "stereo_2", 0);
        }
    }

    public void Receivenalyticsstop(string arg)
    {
        googleAnalytics.StopSession();
    }
}
