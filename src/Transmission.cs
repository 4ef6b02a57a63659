using UnityEngine;

/// <summary>
/// Gear lever near the right edge; moveUp picks which of the two textures is drawn.
/// </summary>
public class Transmission : Control {
	
	public enum ButtonState{ Normal, Down, Stay, Up }
	public bool show = true;

	public Texture2D buttonTexture1;
	public Texture2D buttonTexture2;
	public bool enableMultiTouch,moveUp;
	public float ButtonSize,OffSet, BottomPadding;
	public ButtonState buttonState;
	private int framesOutsideStay=0;
	private bool HovOff=false;
	protected override void  Start ()
	{
		base.Start ();
		// Calculate the control rect with some math: 
		
		float x, y;
		float w = Screen.height*ButtonSize*0.8f;
		float h = Screen.height*ButtonSize*1.5f;
		// The right edge sits OffSet times screen height from the screen's right side. At 1920 by
		// 1080, OffSet 0.1 and ButtonSize 0.2: w is 172.8 and x is 1920 - 108 - 172.8 = 1639.2.
		x = Screen.width-Screen.height * OffSet-w;
		
		y = Screen.height - h- Screen.height * BottomPadding;
		ControlRect = new Rect(x, y, w, h);
		moveUp = true;
		framesOutsideStay = 0;
	}
	
	protected override void Update (){
	// While time is stopped, neither the state nor framesOutsideStay advances.
	if (Time.timeScale > 0) {
			base.Update ();

			switch (mouseState) {
			case MouseState.Out:
					CheckTouches ();
					break;
			case MouseState.Hover:
					CheckTouches ();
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

		// The first Stay frame after more than five frames outside Stay flips moveUp and resets the
		// count, so a held press flips only once.
		if (buttonState == ButtonState.Stay) {

			if (framesOutsideStay > 5) {
				framesOutsideStay = 0;
				moveUp = !moveUp;
			}

		} else {
			framesOutsideStay++;
		}
		
		}
	}

	void CheckTouches ()
	{
		
		if(hasTouches){
			if(enableMultiTouch)
			{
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
			buttonState = ButtonState.Up;
		}
	}
	void OnGUI(){
	if (Time.timeScale > 0) {
		if (moveUp) 
		{
			GUI.DrawTexture(ControlRect,buttonTexture1);
		} else  
		{
			GUI.DrawTexture(ControlRect,buttonTexture2);
		}
		}
	}
}
