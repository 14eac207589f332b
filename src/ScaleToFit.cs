/*
 * Once at startup, enlarges its object's scale when the screen is wider than a 320 by 480
 * reference shape; narrower screens keep their authored scale.
 */
using UnityEngine;

public class ScaleToFit : MonoBehaviour
{
    Transform myTransform;
    private void Start()
    {
    }

    private void Awake()
    {
        myTransform = transform;
       
        float fScaleFactor = 1.0f;
        // Only Portrait and LandscapeLeft are checked; any other orientation keeps the factor at
        // 1.
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            float fDesiredScreenRatio = 320.0f / 480.0f;
            float fCurrentScreenRatio = (float)Screen.width / (float)Screen.height;
            if (fCurrentScreenRatio >= fDesiredScreenRatio)
            {
                // A 640 by 960 screen gives 1, so it is unchanged, while 768 by 1024 gives 0.75 /
                // 0.667, about 1.125.
                fScaleFactor = fCurrentScreenRatio / fDesiredScreenRatio;
            }
        }

        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            float fDesiredScreenRatio = 480.0f / 320.0f;
            float fCurrentScreenRatio = (float)Screen.width / (float)Screen.height;
            if (fCurrentScreenRatio > fDesiredScreenRatio)
            {
                fScaleFactor = fCurrentScreenRatio / fDesiredScreenRatio;
            }
        }

        myTransform.localScale = myTransform.localScale * fScaleFactor;
    }

    private void Update()
    {
    }
}
