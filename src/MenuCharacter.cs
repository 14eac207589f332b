/*
 * Animates one character in the selection carousel. When its x lies strictly between -1.5 and 1.5
 * it becomes the focused character: it grows to four times its scale, moves to z -15, spins and
 * reports itself to the selection screen. Outside that range it returns to its original scale and
 * z -8. m_bIsReset flips on each change, so each transition runs once.
 */
using UnityEngine;

	public class MenuCharacter : MonoBehaviour {

	public  bool						isSelected;

	private	Transform				myTransform;
	
	private Quaternion				initRotation;

	private Vector3					m_vecOriginalScale;
	private Vector3					m_vecBiggerScale;
	private Vector3					m_vecTargetScale;

	float m_fScaleRatio 			= 4.0f;
	float m_fSpeed 					= 30.0f;

	private float m_fStartTime;
	private float m_fLength;

	/// <summary>
	/// Starts true with the target set to the bigger scale; a character not centred on its first
	/// Update flips it and shrinks back.
	/// </summary>
	public bool m_bIsReset 			= true;
	private	bool m_bCanCharacterRotate;
	private float m_fTargetPosZ 	= -8.0f;

	public CharacterSelectionScreen m_characterSelectionScreenObj;

	private void Awake()
	{
		if(m_characterSelectionScreenObj == null)
			m_characterSelectionScreenObj = GameObject.Find("Character").GetComponent<CharacterSelectionScreen>();
	}
	
	void Start () {
		m_bCanCharacterRotate 	= false;
		
		myTransform 			= transform;
		initRotation 			= myTransform.rotation;
		
		m_vecOriginalScale		= myTransform.localScale;
		m_vecBiggerScale		= m_fScaleRatio * m_vecOriginalScale;
		m_vecTargetScale		= m_vecBiggerScale;
		
		m_fStartTime			= Time.time;
		// With original scale (1,1,1) the bigger scale is (4,4,4), so this distance is about 5.2.
		m_fLength				= Vector3.Distance( m_vecOriginalScale, m_vecBiggerScale);
	}
	
	
	void ResetStartValues()
	{
		m_bIsReset 				= !m_bIsReset;
		m_fStartTime			= Time.time;
	}
	
	
	void Update () 
	{ 
		if( myTransform.position.x > -1.5f && myTransform.position.x < 1.5f )
		{
			if(!m_bIsReset)
			{
				ResetStartValues();
				m_bCanCharacterRotate = true;
				m_fTargetPosZ = -15;
				m_vecTargetScale = m_vecBiggerScale;
				// The object's name identifies the character that the selection screen shows.
				Globals.CurrentCharacterFromList = gameObject.name;
				m_characterSelectionScreenObj.SetCharacterInfo();
			}
		}
		else
		{
			if(m_bIsReset)
			{
				ResetStartValues();
				m_bCanCharacterRotate = false;
				m_fTargetPosZ = -8;
				m_vecTargetScale = m_vecOriginalScale;
			}
		}
	}
	
	void FixedUpdate () {
		// With that 5.2 length, 0.1 s after a change the fraction is about 0.58; Lerp clamps
		// values above 1, so scaling finishes within about 0.17 s.
		float currCoverAmt 				= (Time.time - m_fStartTime) * m_fSpeed;
		float fracComplete 				= currCoverAmt/ m_fLength;
		myTransform.localScale			= Vector3.Lerp(myTransform.localScale, m_vecTargetScale, fracComplete);
		// A Lerp factor of 1 moves z straight to its target on every step.
		myTransform.position			= new Vector3(myTransform.position.x,myTransform.position.y,Mathf.Lerp(myTransform.position.z,m_fTargetPosZ,1.0f));
		
		if(m_bCanCharacterRotate)
			myTransform.RotateAround(Vector3.up, Time.deltaTime);
		
	}
	

}
