using UnityEngine;

/// <summary>
/// Follows the position, not the rotation, of the first object tagged PlayerShip.
/// </summary>
public class changeparent : MonoBehaviour {
	GameObject parent;
	// Use this for initialization
	void Start () {
		parent=GameObject.FindGameObjectWithTag("PlayerShip");
		this.transform.position=parent.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.position=parent.transform.position;
	}
}
