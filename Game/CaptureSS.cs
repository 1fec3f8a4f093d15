/*
 * Saves one screenshot to a fixed absolute file path when the scene starts.
 */
using UnityEngine;

public class CaptureSS : MonoBehaviour{
    void Start()
    {
        Application.CaptureScreenshot("C:\\DRIVE\\Game Development\\Games\\Zombie Royale\\Zombie Royale 1.0\\MenuScreenshot.png");
    }

    void Update()
    {
    }
}
