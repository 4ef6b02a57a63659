using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Gives each new touch to the first control whose rect holds it. On end or cancel, it releases the
/// finger id from every control.
/// </summary>
public class TouchController : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one kept.
	/// </summary>
	public static TouchController Instance;
	
	// All of the controls on the screen now:
	List<Control> controls; 
	
	int screenHeight;
	
	void Awake () {
		
		Instance = this;
		// Read once here. Touches are flipped against this cached height, so a later resolution
		// change is not followed.
		screenHeight = Screen.height;
		controls = new List<Control>();
	}
	
	void Update () {
		
		for (int i = 0; i < Input.touchCount; ++i) {
			
			Touch touch = Input.touches[i];
					
			switch (touch.phase) {
			// A new touch!
			case TouchPhase.Began:				
				AddTouch(touch);
				break;
			
			// touch has been released!
			case TouchPhase.Canceled:
				RemoveTouch(touch);
				break;
			case TouchPhase.Ended:
				RemoveTouch(touch);
				break;
			default:
				break;
			}
		}
	}
	
	public void AddControl (Control control) {
		controls.Add(control);
		// Sort them by z order
		controls.Sort(new Control.ControlComparer() );

	}
	void AddTouch(Touch touch)
	{
		// convert touch positon to this new coordinate space:
		Vector2 fp = new Vector2(touch.position.x,screenHeight - touch.position.y);
		// Controls stay sorted by ControlComparer, so the first match wins and a touch never goes
		// to two overlapping controls.
		for (int j = 0; j < controls.Count; j ++){
			if(controls[j].ControlRect.Contains(fp)){
				controls[j].AddFinger(touch.fingerId);
				break;
			}
		}
	}
	
	void RemoveTouch (Touch touch) {
		
		for (int i = 0; i < controls.Count; i ++) {
			// Every control is asked to drop the id, since the one holding it is not recorded
			// here.
			controls[i].RemoveFinger(touch.fingerId);
		}
	}
}
