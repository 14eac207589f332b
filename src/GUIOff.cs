using UnityEngine;


public class GUIOff : MonoBehaviour
{
    Camera cam;

    public bool guiOff;

    bool fiveTouchesHeld;

    void Start()
    {
        // Requires a Camera on this same GameObject.
        cam = gameObject.GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Five touches toggle once when they arrive, not on every frame they are held.
        bool fiveTouches = Input.touchCount > 4;
        if ((fiveTouches && !fiveTouchesHeld) || Input.GetKeyDown(KeyCode.A))
        {
            guiOff = !guiOff;
        }
        fiveTouchesHeld = fiveTouches;
        if (guiOff)
        {
            // Only bit 7 is set, so the camera draws layer 7 alone.
            cam.cullingMask = 1 << 7;
        }
        if (!guiOff)
        {
            cam.cullingMask = 1 << 8;
        }
    }
}
