using UnityEngine;

/// <summary>
/// The golden gift screen. Only the back key leads anywhere: to the replay screen.
/// </summary>
public class GoldenGiftbox : MonoBehaviour, IMenuScreen {

	private GameController m_gameController;

	private void Awake() {
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
	}

	public void GoToBackScreen() {
		AudioManager.Play("buttonclick");
		Globals.eGameState = eGameState.Replay;
		m_gameController.EnableGameState();
	}
}
