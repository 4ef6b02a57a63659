/*
 * Waypoint data: ai_bot reads nextWp[0] when entering a trigger named WP1.
 */
using UnityEngine;

public class wp : MonoBehaviour {
	public Transform[] nextWp;
}
