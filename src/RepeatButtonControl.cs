/*
 * Button that reads as pressed on every frame any assigned finger is still down, not only on the
 * frame a touch begins.
 */
using UnityEngine;

public class RepeatButtonControl : Control
{	
  public Texture2D buttonTexture;
  public bool isPressed;
	
	
	protected override void Update()
	{
		base.Update();
		
		isPressed = hasTouches;
	}
	
	
	void OnGUI()
	{
	  GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.StretchToFill);
	}	
}
