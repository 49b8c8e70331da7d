/// <summary>
/// The app's settings, and the PlayerPrefs keys that Plugin saves and restores them under.
/// mouseeventr and viswidevine are taken as Plugin passes them; nothing reads them back.
/// </summary>
public class SysInfo
{
    public const string m_strZoom = "Zoom";
    public const string m_strVolume = "Volume";
    public const string m_strSeek = "Seek";
    public const string m_strGesture = "Gesture";
    public const string m_strVR = "VR";
    public const string m_strVideoSource = "VideoSource";
    public const string m_strCameraSelect = "CameraSelect";
    public const string m_strHandType = "HandType";

    public int Zoom;
    public int Volume;
    public int Seek;
    public int Gesture;
    public int VR;
    public int videosource;
    public int nCameraselect;
    public int nHandType;

    public SysInfo(int mouseeventr, int zoom, int volumn, int seek, int gesture, int vr, int videosource, int viswidevine)
    {
        Zoom = zoom;
        Volume = volumn;
        Seek = seek;
        Gesture = gesture;
        VR = vr;
        this.videosource = videosource;
    }
}
