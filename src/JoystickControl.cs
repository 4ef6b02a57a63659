/*
 * Virtual joystick that turns the first tracked touch into a -1..1 offset per axis in joyPosition,
 * using the Horizontal and Vertical axes in the editor instead. joyCenter is a screen fraction
 * with y measured from the top, and radius is a fraction of the shorter screen side.
 */
using UnityEngine;

public class JoystickControl : Control
{
	public Texture2D joyTexture;
  public Vector2 joyCenter; 
	public float radius;
  public Vector2 joyPosition;
	
	Vector2 jCenter;
	float rad;
	
	protected override void Start()
	{			
		base.Start();
		
		float width = Screen.width;
		float height = Screen.height;
		
		// For 1920x1080, joyCenter (0.15, 0.75) and radius 0.1: jCenter = (288, 270) in screen
		// space, rad = 108, ControlRect = (180, 702, 216, 216) in GUI space.
		jCenter = new Vector2(width * joyCenter.x, height - height * joyCenter.y);
		
		rad = height < width ? height * radius : width * radius;
		
		ControlRect = new Rect(jCenter.x - rad, height - jCenter.y - rad, 2 * rad, 2 * rad);		
	}
	
	
	protected override void Update()
	{
		base.Update();
		
		if(Application.isEditor)
		{
		  joyPosition = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		}
		else
		{
			if(touchCount > 0)
			{
				Touch touch = GetTouch(0);
		
			  // Works out to (touch - centre) / rad, so 54 px right of centre with rad 108 gives
			  // 0.5; each axis is clamped on its own, so corners reach (1, 1).
			  float x = ((touch.position.x - jCenter.x) / (rad * 0.01f)) * 0.01f;
			  float y = ((touch.position.y - jCenter.y) / (rad * 0.01f)) * 0.01f;
					
			  x = Mathf.Clamp(x, -1.0f, 1.0f);
			  y = Mathf.Clamp(y, -1.0f, 1.0f);
					
			  joyPosition = new Vector2(x, y);
			}
			else
			{
				joyPosition = Vector2.zero;
			}
		}
	}
	
	
	void OnGUI()
	{
	  GUI.DrawTexture(ControlRect, joyTexture);
	}
}
