using UnityEngine;


public class GUIOff : MonoBehaviour
{
    Camera cam;

    public bool guiOff;

    void Start()
    {
        // Requires a Camera on this same GameObject.
        cam = gameObject.GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 4 || Input.GetKeyDown(KeyCode.A))
        {
            guiOff = !guiOff;
        }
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
