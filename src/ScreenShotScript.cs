/*
 * Saves a PNG screenshot named by the current game time on every frame Tab is held.
 */
using UnityEngine;


public class ScreenShotScript : MonoBehaviour {
	
	void Update() {
        if (Input.GetKey(KeyCode.Tab))
        {
            
            ScreenCapture.CaptureScreenshot(string.Format("{0}.png", Time.time));
        }
        
    }
	
}
