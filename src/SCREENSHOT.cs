/*
 * Saves a screenshot to Screenshot2.png whenever W is pressed, checking once per frame in Update.
 */
using UnityEngine;

public class SCREENSHOT : MonoBehaviour {

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.W)) {
            Debug.Log("SCREEN TAKEN");
            ScreenCapture.CaptureScreenshot("Screenshot2.png");
        }
	}

    void OnMouseDown()
    {
        
    }
}
