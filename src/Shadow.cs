/*
 * Sets its directional light to hard shadows or none from the global shadow setting, applying it
 * at Start and registering in Awake for the ShadowSetting notification.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {

	private Light m_directionalLight;
	void Awake () {
		m_directionalLight = GetComponent<Light>();
		NotificationCenter.Instance.AddObserver(this,"ShadowSetting");
	}
	
	void Start () {
		ShadowSetting();
	}
	
	private void ShadowSetting() 
	{
		if(Globals.ShadowSetting == eToggle.DISABLED)
		{
			DisableShadow();
		}
        else
		{
			EnableShadow();
		}
	}
	
	private void EnableShadow()
	{
		m_directionalLight.shadows = LightShadows.Hard;
	}
	
	private void DisableShadow()
	{
		m_directionalLight.shadows = LightShadows.None;
	}
}
