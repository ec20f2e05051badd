/*
 * Each left mouse press logs a message and saves Screenshot.png at twice the screen resolution.
 */
using UnityEngine;

public class SShot : MonoBehaviour {
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            print("Screen shot!");
            Application.CaptureScreenshot("Screenshot.png", 2);
        }
    }
}
