/*
 * Textured button whose buttonState follows the mouse while the cursor is pressing it, and the
 * tracked touches when the cursor is out or only hovering.
 */
using UnityEngine;

public class SmartButton : Control 
{
  public Texture2D buttonTexture;
	public bool enableMultiTouch;
	public ButtonState buttonState = ButtonState.Normal;
	

  public enum ButtonState
	{
    Normal,
    Down,
    Stay,
    Up
  }
	
	
	protected override void Update()
	{
		base.Update();

		switch(mouseState)
		{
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


	/// <summary>
	/// With multi-touch, the last touch in the list decides between Down and Stay. With no touch
	/// the state is set to Up on every frame, so Normal appears only before the first update.
	/// </summary>
	void CheckTouches()
	{
		if(hasTouches)
		{
		  if(enableMultiTouch)
		  {
			  for(int i = 0; i < touches.Count; i++)
			  {
				  if(touches[i].phase == TouchPhase.Began)
				  {
				    buttonState = ButtonState.Down;
				  }
				  else
				  {
				    buttonState = ButtonState.Stay;
				  }
			  }		
			}
			else
			{
			  if(GetTouch(0).phase == TouchPhase.Began)
			  {
			    buttonState = ButtonState.Down;
			  }
			  else
			  {
			    buttonState = ButtonState.Stay;
			  }
			}
		}
		else
		{
			buttonState = ButtonState.Up;
		}
	}
	

	void OnGUI()
	{
	  GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.StretchToFill);
	}
}
