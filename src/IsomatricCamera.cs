using UnityEngine;

/// <summary>
/// Follows the character along z: it eases toward the z of the last platform landing, offset by
/// where the camera started.
/// </summary>
public class IsomatricCamera : MonoBehaviour {

	private const float m_fFollowSpeed = 2.0f;

	private float m_fStartZ;
	private float m_fLastPosZ;

	private void Awake() {
		m_fStartZ = transform.position.z;
	}

	private void Update() {
		Vector3 pos = transform.position;
		pos.z = Mathf.Lerp(pos.z, m_fStartZ + m_fLastPosZ, Time.deltaTime * m_fFollowSpeed);
		transform.position = pos;
	}

	/// <summary>
	/// Called on each platform landing with the landing z.
	/// </summary>
	public void SaveLastPos(float z) {
		m_fLastPosZ = z;
	}

	/// <summary>
	/// Puts the camera on its target at once, as a revive needs.
	/// </summary>
	public void ResetLastPos() {
		Vector3 pos = transform.position;
		pos.z = m_fStartZ + m_fLastPosZ;
		transform.position = pos;
	}
}
