/*
 * Fills one friend row of index, name, score and picture. Awake caches the four child widgets. One
 * SetInfo overload writes the texts and downloads the picture from a URL in a coroutine. The other
 * takes a texture and shows a resampled 50x50 copy of it.
 */
using UnityEngine;
using System.Collections;

public class MyFriendData : MonoBehaviour {
	
	private int m_iIndex;
	private string m_strFriendName;
	private string m_strScore;
	private string m_strImageURL;
	private Texture2D m_imageTex;
	
	SpriteText m_indexText;
	UIButton m_friendIcon;
	SpriteText m_friendNameText;
	SpriteText m_ScoreText;
	
	private void Awake()
	{
		m_indexText = this.transform.Find("index").GetComponent<SpriteText>();
		m_friendIcon = this.transform.Find("image").GetComponent<UIButton>();
		m_friendNameText = this.transform.Find("name").GetComponent<SpriteText>();
		m_ScoreText = this.transform.Find("score").GetComponent<SpriteText>();
	}
	
	public void SetInfo( int index, string friendName, string score, string imageUrl )
	{
		m_iIndex 			= index;
		m_strFriendName 	= friendName;
		m_strScore 			= score;
		m_strImageURL 		= imageUrl;
		// Clears any earlier texture so the row does not show the previous friend's image.
		m_imageTex = null;
		
		m_indexText.Text		= m_iIndex.ToString();
		m_friendNameText.Text 	= m_strFriendName;
		m_ScoreText.Text		= m_strScore;
		
		// Each call starts its own download, and earlier downloads keep running.
		StartCoroutine(FetchImageUsingURL());
	}
	
	
	
	public void SetInfo( int index, string friendName, string score, Texture2D tex )
	{
		m_iIndex 			= index;
		m_strFriendName 	= friendName;
		m_strScore 			= score;
		m_imageTex 			= tex;
		// The URL is cleared, so this row keeps only the texture.
		m_strImageURL		= string.Empty;
		
		m_indexText.Text		= m_iIndex.ToString();
		m_friendNameText.Text 	= m_strFriendName;
		m_ScoreText.Text		= m_strScore;
		
		FetchImageUsingTexture2D();
	}

	private IEnumerator FetchImageUsingURL()
	{
		WWW www = new WWW(m_strImageURL.Trim());
		// Yielding the WWW waits until the request finishes before the texture is read.
		yield return www;
		m_friendIcon.SetTexture(www.texture);
	}
	
	private void FetchImageUsingTexture2D()
	{
		// With a null texture the icon keeps whatever it showed before.
		if(m_imageTex != null)
		{
			// Scales the passed-in texture into a 50x50 copy, so it stays as it is for its other users.
			Texture2D icon = new Texture2D(50,50);
			Color[] pixels = new Color[50 * 50];
			for(int i = 0; i < pixels.Length; i++)
			{
				// Samples pixel centres in normalized coordinates: i=0 reads (0.01, 0.01) and i=51
				// reads (0.03, 0.03), filling rows from the bottom as SetPixels expects.
				pixels[i] = m_imageTex.GetPixelBilinear((i % 50 + 0.5f) / 50, (i / 50 + 0.5f) / 50);
			}
			icon.SetPixels(pixels);
			icon.Apply();
			m_friendIcon.SetTexture(icon);
		}
	}
	
	
	
}
