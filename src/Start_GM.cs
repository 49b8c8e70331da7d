/*
 * Start_GM makes itself the mouse-event target through Plugin when it starts, hides the progress
 * bar and opens the video list. It needs Plugin.Instance() to be set, so a Plugin must already
 * have run Awake in an earlier scene. Its other methods load scenes by name, clear the mouse-event
 * target, and store a chosen video path in PlayerPrefs.
 */
using UnityEngine;

public class Start_GM : MonoBehaviour {
    string m_strVideoName;
    
    void StartGame()
    {
        Application.LoadLevel("Play");
    }

    void Destory()
    {
        // Sends an empty name so that the activity has no mouse-event target.
        Plugin.Instance().SetMouseEventObject("");
    }

    #region Skybox

    
    float anglex;    
    float angley;
    float initanglex;
    float initangley;
    public string sleft = string.Empty;
    public string sright = string.Empty;
    public string stop = string.Empty;
    public string sbottom = string.Empty;


    private float[] refloatArray = new float[3];

    #endregion

    private float sumx;
    private float sumy;
    private int poscount;

    private float curtime;
    private float pretime;
    private int gyrocount;

    void Start()
    {
        pretime = Time.time;
        // Gestures being on turns gyro sending off for this object.
        if(Plugin.Instance().setting.Gesture != 0)
        {
            bsendgyro = false;
        }
        Plugin.Instance().SetMouseEventObject("Start_GM");
        Plugin.Instance().ProgressHide();
        Plugin.Instance().VideoListShow();
    }

    void SinglePlayer()
    {
        Application.LoadLevel("single");
    }
    void DualPalyer()
    {
        Application.LoadLevel("dual");
    }
    void VideoList()
    {
        Plugin.Instance().VideoListShow();
    }
    void Panoramaplayer()
    {
        Application.LoadLevel("360");
    }
    public void videoName(string arg)
    {
        m_strVideoName = arg;        
        PlayerPrefs.SetString("Name", arg);
        UnityEngine.Debug.Log("videoname : " + arg);
        UnityEngine.Debug.Log(Plugin.Instance().m_strVideoName);
    }

    bool bsendgyro = true;
    public void Gyro(string arg)
    {
       
    }
}
