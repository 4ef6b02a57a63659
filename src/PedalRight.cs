/*
 * A tall on-screen pedal that maps mouse or touch input to a ButtonState every frame and draws its
 * texture only while time is running. Its rectangle is built in Start from screen height, while
 * Update and CheckTouches decide the state.
 */
using UnityEngine;

public class PedalRight : Control {
	
	public enum ButtonState{ Normal, Down, Stay, Up }
	public bool show = true;

	public Texture2D buttonTexture;
	public bool enableMultiTouch;
	public float ButtonSize,OffSet, BottomPadding;
	public ButtonState buttonState;
	protected override void  Start ()
	{
		base.Start ();
		// Calculate the control rect with some math: 

		float x, y;
		// The rectangle is twice as tall as wide: Screen.height 1080, ButtonSize 0.2, OffSet 0.05
		// and BottomPadding 0.05 give w 162, h 324, x 54, y 1080-324-54 = 702.
		float w = Screen.height * ButtonSize*0.75f;
		float h = Screen.height * ButtonSize*1.5f;
		x = Screen.height * OffSet;
		
		y = Screen.height - h- Screen.height * BottomPadding;
		ControlRect = new Rect(x, y, w, h);
	}
	
	protected override void Update (){
		base.Update ();
		
		// Mouse Down, Up and Stay map one to one; Out and Hover defer to the touch check.
		switch (mouseState) {
		case MouseState.Out:
			CheckTouches();
			break;
		case MouseState.Hover:
			CheckTouches();
			break;
		case MouseState.Down:
			buttonState = ButtonState.Down;
			break;
		case MouseState.Up:
			buttonState = ButtonState.Up;
			break;
		case MouseState.Stay:
			buttonState = ButtonState.Stay;
			break;
		}
	}
	
	void CheckTouches ()
	{
		
		if(hasTouches){
			// Most of the time we use a single touch with type Control.TouchType.Simple:
			// Looping through all of the touches:
			if(enableMultiTouch)
			{
				// Each pass overwrites buttonState, so the final touch decides the result.
				for (int i = 0; i < touches.Count; i ++) {
					// Simple way:
					if(touches[i].phase == TouchPhase.Began)
						buttonState = ButtonState.Down;
					else
						buttonState = ButtonState.Stay;		 
				}
			}
			else
			{
				if(GetTouch(0).phase == TouchPhase.Began)
					buttonState = ButtonState.Down;
				else
					buttonState = ButtonState.Stay;
			}
		}else{
			// With no touches the pedal reads Up every frame.
			buttonState = ButtonState.Up;
		}
	}
	void OnGUI(){
		// Nothing is drawn while timeScale is zero.
		if(Time.timeScale > 0) GUI.DrawTexture(ControlRect,buttonTexture, ScaleMode.ScaleToFit);
	}
}
