using System;
using UnityEngine;

/// <summary>
/// Shows its object for a set time, as the white fades and the photo pop-in do, then tells the
/// caller.
/// </summary>
public class GameNotificationEffect : MonoBehaviour {

	public float duration = 0.5f;

	private bool m_bDeactivateOnComplete;
	private Action m_onComplete;

	public void Activate(Action onComplete) {
		Activate(true, onComplete);
	}

	/// <summary>
	/// Invoke counts scaled time and runs even while the object is inactive. A second call before
	/// the first ends replaces its callback.
	/// </summary>
	public void Activate(bool deactivateOnComplete, Action onComplete) {
		m_bDeactivateOnComplete = deactivateOnComplete;
		m_onComplete = onComplete;
		gameObject.SetActive(true);
		Invoke("Complete", duration);
	}

	private void Complete() {
		Action onComplete = m_onComplete;
		m_onComplete = null;
		if (onComplete != null) {
			onComplete();
		}
		if (m_bDeactivateOnComplete) {
			gameObject.SetActive(false);
		}
	}
}
