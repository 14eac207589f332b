/*
 * Scrolls this object sideways by mouse or single-finger drag, with glide after release and
 * spring-back at the ends. While held, horizontal movement per frame sets the scroll direction and
 * speed. On release the direction eases towards zero. Whenever x passes maxX or minX, the position
 * is pulled back and the easing speeds up. Each frame ends by translating along the direction.
 */
using UnityEngine;

public class ListScroller : MonoBehaviour {

	public float DragThreshold = 2f;
	public float autoScrollSpeed = 5f;
	public Transform lastCharacter;
	
	private Transform thisTransform;
	private float scrollingSpeed = 2f;
	private Vector3 m_prevPos;
	private Vector3 m_scrollDirection;
    private bool m_bEnableAutoScroll;
	private float maxX,minX;
	private float maxScrollSpeed;

	void Awake () {
		thisTransform = transform;
	}

	void Start()
	{
		maxX = thisTransform.parent.position.x;
		// Bounds are measured once in Start, so moving the parent or last character later does not
		// update them.
		minX = -lastCharacter.position.x;
	}

	/// <summary>
	/// Sets y to the negated value, while drag scrolling moves only x.
	/// </summary>
	public void SetMapInitialPosition(float posY)
	{
		thisTransform.position = new Vector3(thisTransform.position.x,-posY,thisTransform.position.z);
	} 
	
	void Update () {
		
		// Multi-touch gestures are ignored, so pinches do not scroll.
		if( Input.touchCount > 1 ) {
			return;
		}
		
        // Get new click point
        if ( Input.GetMouseButtonDown ( 0 ) ){
			m_prevPos = Input.mousePosition;
		}
        
        // If mouse button is clicked, slide map
        if ( Input.GetMouseButton ( 0 ) ) {

            m_scrollDirection = Vector3.zero;
			Vector3	currPos = Input.mousePosition;
			
			Vector3 dragVector = currPos - m_prevPos;
            
			// threshold, to control drag finger speed
			dragVector.y = dragVector.z = 0;        
			// Only x movement counts; a frame moving DragThreshold pixels or less leaves the
			// direction zero, so holding still stops the list.
			if( dragVector.magnitude > DragThreshold ) {
				// Speed follows finger speed within 2 to 30, e.g. a 50-pixel frame gives 30 and a
				// 10-pixel frame gives 10.
				scrollingSpeed = Mathf.Clamp(dragVector.magnitude,2,30);
				m_scrollDirection = dragVector.normalized;
			}

			m_prevPos = currPos;
		}
        
        // for smooth animation
		if ( Input.GetMouseButtonUp ( 0 ) ) {

            m_prevPos = Input.mousePosition;
            m_bEnableAutoScroll = true;
            maxScrollSpeed = autoScrollSpeed;
        }

        // smooth animation
		if ( m_bEnableAutoScroll ) {
            // At speed 5 and 60 fps t is about 0.083, so each frame keeps about 92% of the
            // direction; Unity's approximate Vector3 equality then ends the glide.
            m_scrollDirection = Vector3.Lerp( m_scrollDirection, Vector3.zero, maxScrollSpeed * Time.deltaTime );
        
            if ( m_scrollDirection == Vector3.zero ) {
                m_bEnableAutoScroll = false;
            }
        }

		if(thisTransform.position.x > maxX)
		{
			m_bEnableAutoScroll = true;
			maxScrollSpeed = 10;
			// Pulls back a fraction deltaTime*10 of the gap per frame, about 17% at 60 fps, while
			// a stronger easing damps the remaining motion.
			thisTransform.position = new Vector3(Mathf.Lerp(thisTransform.position.x,maxX,Time.deltaTime * 10),thisTransform.position.y,thisTransform.position.z);
		}
		else if(thisTransform.position.x < minX)
		{
			m_bEnableAutoScroll = true;
			maxScrollSpeed = 10;
			thisTransform.position = new Vector3(Mathf.Lerp(thisTransform.position.x,minX,Time.deltaTime * 10),thisTransform.position.y,thisTransform.position.z);
		}
		
		thisTransform.Translate( m_scrollDirection * Time.deltaTime *scrollingSpeed );
	}
}
