/*
 * Saves a screenshot at three times the screen resolution whenever H is pressed.
 */
using UnityEngine;
using System;

public class HighresScreenshot : MonoBehaviour {

    void Update() {
        if(Input.GetKeyDown(KeyCode.H)) {
            // The current file time in the name gives each capture a different file name.
            ScreenCapture.CaptureScreenshot("Blocky_Gate_" + DateTime.Now.ToFileTime() + ".png", 3);
        }
    }
}
