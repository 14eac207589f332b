/// <summary>
/// A screen that GameController can send back to, when Escape is released.
/// </summary>
public interface IMenuScreen {
	void GoToBackScreen();
}
