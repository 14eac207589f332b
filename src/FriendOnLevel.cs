using UnityEngine;

/// <summary>
/// An empty component. GameController's m_friendOnLevel is never assigned.
/// </summary>
public class FriendOnLevel : MonoBehaviour
{
}
