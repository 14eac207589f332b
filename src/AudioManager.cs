using UnityEngine;

/// <summary>
/// Plays the one-shot sound effects from Resources/Sounds on the scene's AudioManager object.
/// </summary>
public class AudioManager : MonoBehaviour {

	private static AudioManager m_instance;
	private AudioSource m_audioSource;

	private void Awake() {
		m_audioSource = GetComponent<AudioSource>();
		m_instance = this;
	}

	/// <summary>
	/// Does nothing while sound effects are off, or before the AudioManager object has woken.
	/// </summary>
	public static void Play(string name) {
		if (m_instance == null || Globals.SFXSetting != eToggle.ENABLED) {
			return;
		}
		m_instance.m_audioSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name));
	}
}
