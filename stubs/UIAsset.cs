// Stand-in for the UI asset: buttons with a value-changed delegate, sprite texts and progress bars.
using UnityEngine;

public interface IUIObject
{
	GameObject gameObject { get; }
}

public delegate void EZValueChangedDelegate(IUIObject obj);

public class UIButton : MonoBehaviour, IUIObject
{
	public bool controlIsEnabled = true;
	public Texture2D texture;
	private EZValueChangedDelegate changed;

	public void SetValueChangedDelegate(EZValueChangedDelegate del) { changed = del; }

	public void SetTexture(Texture2D tex) { texture = tex; }

	// Used by the host: a tap reaches only an enabled button whose object is active.
	public bool Tap()
	{
		if (!controlIsEnabled || !gameObject.activeInHierarchy)
			return false;
		if (changed != null)
			changed(this);
		return true;
	}
}

public class SpriteText : MonoBehaviour
{
	private string text = "";
	public string Text { get => text; set => text = value; }
}

public class UIProgressBar : MonoBehaviour
{
	public float Value;
}
