/*
 * Drives Everyplay recording from four buttons: start, stop, open the Everyplay view and replay
 * the last recording. The static IsRecordingStarted flag decides whether the start or the stop
 * button shows, and OnEnable rereads it so the buttons match after the panel is shown again.
 * Stopping also reveals the replay button and opens the sharing modal.
 */
using UnityEngine;

public class VideoRecordingScreen : MonoBehaviour {
	
	
	private UIButton m_openEveryPlayButton,
	m_recordingStartButton,
	m_recordingStopButton,
	m_recordedVideoButton;
	
	private GameController m_gameController;
	/// <summary>
	/// Static, so every instance shares the recording state and it persists while this object is
	/// disabled.
	/// </summary>
	public static bool IsRecordingStarted{get;set;}
	
	void Awake () 
	{
		m_openEveryPlayButton		= transform.Find("BR/everyplay_button").GetComponent<UIButton>();
		m_recordingStartButton		= transform.Find("BR/recording_start_button").GetComponent<UIButton>();
		m_recordingStopButton		= transform.Find("BR/recording_stop_button").GetComponent<UIButton>();
		m_recordedVideoButton		= transform.Find("BR/recorded_video_button").GetComponent<UIButton>();
		
		m_gameController = GameObject.Find("UI").GetComponent<GameController>();
		
		m_openEveryPlayButton.SetValueChangedDelegate(OpenEveryplayButtonDelegate);
		m_recordingStartButton.SetValueChangedDelegate(StartRecordingButtonDelegate);
		m_recordingStopButton.SetValueChangedDelegate(StopRecordingButtonDelegate);
		m_recordedVideoButton.SetValueChangedDelegate(RecordedVideoButtonDelegate);
		
		// The replay button stays hidden until a stop press in this object's lifetime reveals it.
		m_recordedVideoButton.gameObject.SetActive(false);
	}

	
	private void OnEnable()
	{
		SetRecordingStatus();
	}
	private void OpenEveryplayButtonDelegate (IUIObject obj)
	{
		Everyplay.Show();
	}
	
	private void StartRecordingButtonDelegate(IUIObject obj)
	{
		Everyplay.StartRecording();
		IsRecordingStarted = true;
		SetRecordingStatus();
	}
	
	private void StopRecordingButtonDelegate(IUIObject obj)
	{
		Everyplay.StopRecording();
		IsRecordingStarted = false;
		SetRecordingStatus();
		m_recordedVideoButton.gameObject.SetActive(true);
		Everyplay.ShowSharingModal();
	}
	
	private void RecordedVideoButtonDelegate(IUIObject obj)
	{
		Everyplay.PlayLastRecording();
	}
	
	public void EnableRecordingOption(bool enable)
	{
		gameObject.SetActive(enable);
	}
	
	private void SetRecordingStatus()
	{
		if(IsRecordingStarted)
		{
			m_recordingStartButton.gameObject.SetActive(false);
			m_recordingStopButton.gameObject.SetActive(true);
		}
		else
		{
			m_recordingStartButton.gameObject.SetActive(true);
			m_recordingStopButton.gameObject.SetActive(false);
		}
	}
}
