/*
 * Defines an empty component with only a parameterless constructor and no behaviour.
 */
using UnityEngine;


public class LeaderboardScreen : MonoBehaviour {

	public LeaderboardScreen() {
	}
	
}
