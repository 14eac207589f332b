using UnityEngine;

/// <summary>
/// An empty component. GameController's m_friendOnLevel is never assigned in the shown code.
/// </summary>
public class FriendOnLevel : MonoBehaviour
{
}
