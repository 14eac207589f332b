/*
 * Widens an orthographic camera's view when the screen is narrower than a base aspect ratio: 2:3
 * in portrait and 3:2 in landscape. Wider screens keep the size set in the scene.
 */
using UnityEngine;

public enum eScreenOrientation
{
    Portrait,
    Landscape
};

public class GUICamera : MonoBehaviour
{
    public eScreenOrientation Orientation;
    float m_fBaseScreenFactor;

	void Awake(){
		
        float screenfactor = (float)Screen.width / (float)Screen.height;

        if (Orientation == eScreenOrientation.Portrait)
        {
            m_fBaseScreenFactor = 1.0f / 1.5f;

            if (screenfactor < m_fBaseScreenFactor)
            {
                camera.orthographicSize = (m_fBaseScreenFactor / screenfactor) * camera.orthographicSize;
            }

        }

        if (Orientation == eScreenOrientation.Landscape)
        {
            m_fBaseScreenFactor = 1.5f;

            if (screenfactor < m_fBaseScreenFactor)
            {
                // Example: a 4:3 landscape screen gives 1.333, so the size grows by 1.5 / 1.333 =
                // 1.125.
                camera.orthographicSize = (m_fBaseScreenFactor / screenfactor) * camera.orthographicSize;
            }
        }
		
	}
}
