/*
 * Test places two matching sets of four UI panels for a side-by-side layout. Start keeps each
 * panel's y and sets its x to a quarter of the screen width, positive for the first set and
 * negative for the second, so at 1920 pixels wide the sets sit at +480 and -480. OnGUI draws two
 * fixed-position "intro" buttons, and either one loads level 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class Test : MonoBehaviour {

    public GameObject m_Screenmode;
    public GameObject m_Inputmode;
    public GameObject m_Handmode;
    public GameObject m_Videolist;

    public GameObject m_Screenmode2;
    public GameObject m_Inputmode2;
    public GameObject m_Handmode2;
    public GameObject m_Videolist2;

    private Text m_Screenmodebtn;
    private Text m_Inputmodebtn;
    private Text m_Handmodebtn;
    private Text m_Videolistbtn;

    private Text m_Screenmodebtn2;
    private Text m_Inputmodebtn2;
    private Text m_Handmodebtn2;
    private Text m_Videolistbtn2;

    

	// Use this for initialization
	void Start () {
        // The quarter width is measured in screen pixels and then used as a local offset from each
        // panel's parent.
        int halfx = Screen.width/4;
        UnityEngine.Debug.Log("halg : " + halfx);
        m_Screenmode.GetComponent<RectTransform>().localPosition = new Vector3(halfx, m_Screenmode.GetComponent<RectTransform>().localPosition.y, 0);
        m_Inputmode.GetComponent<RectTransform>().localPosition = new Vector3(halfx, m_Inputmode.GetComponent<RectTransform>().localPosition.y, 0);
        m_Handmode.GetComponent<RectTransform>().localPosition = new Vector3(halfx, m_Handmode.GetComponent<RectTransform>().localPosition.y, 0);
        m_Videolist.GetComponent<RectTransform>().localPosition = new Vector3(halfx, m_Videolist.GetComponent<RectTransform>().localPosition.y, 0);

        // The second set mirrors the first across the parent's centre.
        m_Screenmode2.GetComponent<RectTransform>().localPosition = new Vector3(-halfx, m_Screenmode2.GetComponent<RectTransform>().localPosition.y, 0);
        m_Inputmode2.GetComponent<RectTransform>().localPosition = new Vector3(-halfx, m_Inputmode2.GetComponent<RectTransform>().localPosition.y, 0);
        m_Handmode2.GetComponent<RectTransform>().localPosition = new Vector3(-halfx, m_Handmode2.GetComponent<RectTransform>().localPosition.y, 0);
        m_Videolist2.GetComponent<RectTransform>().localPosition = new Vector3(-halfx, m_Videolist2.GetComponent<RectTransform>().localPosition.y, 0);

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        
        // The rectangles use fixed pixel coordinates and do not scale with the screen, so at
        // widths below 1120 the right-hand button is partly off screen.
        if (GUI.Button(new Rect(970, 10, 150, 100), "intro"))
        {
            Application.LoadLevel(1);

        }
        if (GUI.Button(new Rect(10, 10, 150, 100), "intro"))
        {
            Application.LoadLevel(1);
        }
    }

    public void test2()
    {
        UnityEngine.Debug.Log("halg : dddddddddddffffffffffffffffffffffffffffffffffffffffffddddd");
    }
}
