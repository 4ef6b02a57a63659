using UnityEngine;

/// <summary>
/// Steering wheel. Angle is in GUI rotation degrees, positive clockwise on screen, and kept within
/// plus or minus maxAngle.
/// </summary>
public class WheelControl : Control {
	
	public float maxAngle, wheelSize,BottomPadding;
	public float angle;
	public Texture wheelTexture;

	public bool show =true;

	public float Angle{
		get{
			return angle;
		}
		set{
			// Only writes through Angle are clamped; assigning the angle field directly skips the
			// clamp.
			angle = Mathf.Clamp(value, -maxAngle, maxAngle);
		}
	}
	
	protected override void  Start ()
	{
		base.Start ();
		
		float x, y;
		// Height is 0.91 of width. At 1080 pixels high with wheelSize 0.4, that is 432 by 393.12.
		float w = Screen.height * wheelSize;
		float h = Screen.height * wheelSize* 0.91f;
		// Leaves 0.2 of the wheel's width between its right edge and the screen edge.
		x = Screen.width-w*1.2f;
		
		y = Screen.height - h- Screen.height * BottomPadding;
		ControlRect = new Rect(x, y, w, h);
	}

	protected override void Update() {
	if (Time.timeScale > 0) {
			base.Update ();

			Vector2 fp = Vector2.zero;
			Vector2 delta = Vector2.zero;

			// Let us debug with a mouse first:
			if (mouseState == MouseState.Stay) {
					// Mouse y is flipped into GUI space so it can be compared with ControlRect.
					fp = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);

					// Input delta of physical mouse movements: 
					delta = new Vector2 (Input.GetAxis ("Mouse X"), Input.GetAxis ("Mouse Y"));
					// Multiply by some number to speed things up:
					delta *= 5;

					UpdateWheel (fp, delta);
			} else if (hasTouches) {

					// Lets use a simple touch:
					Touch touch = GetTouch (0);

					// Get the finger position of this touch:
					fp = new Vector2 (touch.position.x, (Screen.height - touch.position.y));

					// Easy enough, set the deltas to the change in touch positions:
					delta = new Vector2 (touch.deltaPosition.x, touch.deltaPosition.y);

					// Update the wheel with these values
					UpdateWheel (fp, delta);

			} else {
					// Without input the wheel eases back to the centre:
					Angle = Mathf.Lerp (Angle, 0, Time.smoothDeltaTime * 3);  
			}

		} 
	}
	void UpdateWheel(Vector2 position, Vector2 delta){
		// Let us multiply our deltas just a touch so that the steering speed is more comfortable to us:
		delta.x *= 1;
		delta.y *= 1;
		
		// Below the centre (larger GUI y), dragging right turns the wheel anticlockwise, so the
		// rim follows the finger.
		if (position.y > ControlRect.center.y ) {
			Angle -= delta.x;
		}else{
			Angle += delta.x;
		}

		
		// delta.y is screen space with y up, so on the left half an upward drag turns the wheel
		// clockwise.
		if (position.x < ControlRect.center.x) {
			Angle += delta.y;
		} else {
			Angle -= delta.y;
		}
		
	}

	void OnGUI(){
	if (Time.timeScale > 0) {
		// The matrix is restored after drawing so the rotation does not carry into other GUI drawn
		// afterwards.
		Matrix4x4 gm = GUI.matrix;
		
			GUIUtility.RotateAroundPivot(Angle, ControlRect.center);
			GUI.DrawTexture (ControlRect, wheelTexture, ScaleMode.StretchToFill);
		
			GUI.matrix = gm;
		}
	}
}
