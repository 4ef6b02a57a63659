using UnityEngine;
public class rotate : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Rocks around local x by sin(time)/30 degrees per frame, at most 1/30 of a degree. It
		// stops when timeScale is zero.
		transform.Rotate(Mathf.Sin (Time.time)/30*Time.timeScale,0,0,Space.Self);
	}
}
