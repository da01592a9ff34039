/*
 * Runs the title screen. OnGUI draws three buttons near the right edge and, at random real-time
 * intervals, lights one of six window objects. Pressing Play plays this object's sound, clears the
 * windows and starts a zoom. On each OnGUI call the zoom moves and narrows the camera and darkens
 * the house sprite, and at the end it loads the 1_Kitchen level. Start must find the named camera,
 * house and window objects before any of this runs.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

    bool zooming = false;
    float zoomLevel;
    Vector3 zoomStart;
    Vector3 zoomEnd;

    float lastTime;
    float nextWindowChange;
    GameObject theCamera;
    GameObject menuBack;
    GameObject[] windows = new GameObject[6];
    int lastWindow;
    public float x = 435f;
    public float y = 180f;
    void SwitchWindow()
    {
        // Range(0, 8) returns 0 to 7, but only 0 to 5 are windows. A 6 or 7 leaves every window
        // dark until the next switch, and a repeat of the current value changes nothing.
        int ran = Random.Range(0, 8);

        if(ran != lastWindow)
        {
            // The bound checks skip the array when lastWindow holds 6 or 7.
            if (lastWindow < windows.Length)
                windows[lastWindow].renderer.material.color = new Color(1, 1, 1, 0);
            lastWindow = ran;
            if (lastWindow < windows.Length)
                windows[lastWindow].renderer.material.color = new Color(1, 1, 1, 0.8f);
        }
    }
	// Use this for initialization
	void Start () {
        lastTime = Time.realtimeSinceStartup;
        nextWindowChange = 1f;

        zooming = false;
        zoomStart = new Vector3(0.09f, -0.22f, -10f);
        zoomEnd = new Vector3(-.00026f, -1.9f, -10f);
        theCamera = GameObject.Find("Main Camera");
        theCamera.transform.position = zoomStart;
        theCamera.camera.orthographicSize = 5;

        menuBack = GameObject.Find("menu-house");

        windows[0] = GameObject.Find("window1");
        windows[1] = GameObject.Find("window2");
        windows[2] = GameObject.Find("window3");
        windows[3] = GameObject.Find("window4");
        windows[4] = GameObject.Find("window5");
        windows[5] = GameObject.Find("window6");

        foreach(GameObject window in windows)
        {
            window.renderer.material.color = new Color(1, 1, 1, 0);
        }
        menuBack.renderer.material.color = new Color(1, 1, 1, 1f);
        lastWindow = 0;
	}

    void DoZoom()
    {
        // The zoom advances per OnGUI call, not per second. About 100 calls take zoomLevel from 0
        // to 1, the camera size from 5 to 1, and the house shade from white to black.
        if (zoomLevel < 1f)
        {
            theCamera.camera.orthographicSize = Mathf.Lerp(5f, 1f, zoomLevel);
            theCamera.transform.position = Vector3.Lerp(zoomStart, zoomEnd, zoomLevel);
            zoomLevel += 0.01f;
            float shade = Mathf.Lerp(1f, 0f, zoomLevel);
            menuBack.renderer.material.color = new Color(shade, shade, shade, 1f);
        }
        else
        {
            zooming = false;
            Application.LoadLevel("1_Kitchen");
        }
    }
    void OnGUI()
    {
        // The buttons are centred one third of the screen height in from the right edge, starting
        // just below mid-height. On a 1920×1080 screen, x is 1560 and the Play button's rect
        // starts at (1520, 580).
        x = Screen.width - (Screen.height / 3);
        y = Screen.height / 2;
        if (zooming)
        {
            DoZoom();
        }
        else
        {
            if (GUI.Button(new Rect(x - 40, y + 40, 80, 20), "Play"))
            {
                if(!zooming)
                    this.GetComponent<AudioSource>().Play();
                zooming = true;
                zoomLevel = 0f;
                foreach (GameObject window in windows)
                {
                    window.renderer.material.color = new Color(1, 1, 1, 0);
                }
            }

            if (GUI.Button(new Rect(x - 40, y + 70, 80, 20), "Options"))
                Debug.Log("Options clicked.");

            if (GUI.Button(new Rect(x - 40, y + 100, 80, 20), "About"))
                Debug.Log("About clicked.");

            float curTime = Time.realtimeSinceStartup;
            if (curTime - lastTime >= nextWindowChange)
            {
                lastTime = curTime;
                // The integer range excludes its maximum, so the next interval is 1.00 to 4.99
                // seconds of real time, unaffected by time scale.
                nextWindowChange = Random.Range(100, 500) / 100f;
                SwitchWindow();
            }
        }
    }
	// Update is called once per frame
	void Update () {

	}
}
