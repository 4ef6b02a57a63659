/*
 * An on-screen square pedal that turns mouse or touch input into a ButtonState each frame and is
 * drawn only while time runs. Start sizes and places it from screen height, and Update reads the
 * Control base state before falling back to CheckTouches.
 */
using UnityEngine;

public class PedalLeft : Control {
	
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
		// Width and height are equal, so the pedal is square: Screen.height 1080, ButtonSize 0.2,
		// OffSet 0.05 and BottomPadding 0.05 give x 54, y 1080-216-54 = 810, w = h = 216.
		float w = Screen.height * ButtonSize;
		float h = Screen.height * ButtonSize;
		x = Screen.height * OffSet;
		
		y = Screen.height - h- Screen.height * BottomPadding;
		ControlRect = new Rect(x, y, w, h);
	}
	
	protected override void Update (){
		base.Update ();
		
		// Down, Up and Stay are copied straight across; only Out and Hover fall through to touch
		// handling.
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
				// Every touch overwrites buttonState, so the state that remains comes from the
				// last touch in the list.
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
			// Without touches the state becomes Up, not Normal, and stays Up on each later frame.
			buttonState = ButtonState.Up;
		}
	}
	void OnGUI(){
		// A zero timeScale hides the pedal.
		if(Time.timeScale > 0) GUI.DrawTexture(ControlRect,buttonTexture, ScaleMode.ScaleToFit);
	}

}
