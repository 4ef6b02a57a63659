/*
 * Textured touch button that inherits finger tracking from Control and occupies a fixed 200-pixel
 * square in the top-left corner.
 */
using UnityEngine;

public class ButtonControl : Control
{	
  public Texture2D buttonTexture;
  public bool isPressed;
	
	
	protected override void Start()
	{		
		base.Start();
		ControlRect = new Rect(0, 0, 200, 200);
	}	
	
	
	protected override void Update()
	{
		base.Update();
		
		// isPressed is true only on the frame the first touch begins; with no tracked touches it
		// keeps its last value.
		if(hasTouches)
		{
		  if(GetTouch(0).phase == TouchPhase.Began)
		  {
		    isPressed = true;
		  }
		  else
		  {
		    isPressed = false;
		  }
		}				
	}
	
	
	void OnGUI()
	{
	  GUI.DrawTexture(ControlRect, buttonTexture, ScaleMode.StretchToFill);
	}	
}
