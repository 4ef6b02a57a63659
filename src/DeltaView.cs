/*
 * Full-screen control that reports a per-frame drag delta: mouse axes in the editor, otherwise the
 * first tracked touch's movement scaled by sense, with y negated so a downward drag is positive,
 * as in GUI orientation.
 */
using UnityEngine;

public class DeltaView : Control
{
	public float sense; 
	public Vector2 delta;	
	
	protected override void Start()
	{			
		base.Start();		
		ControlRect = new Rect(0, 0, Screen.width, Screen.height);			
	}	
	
	protected override void Update()
	{
		base.Update();
		
		if(Application.isEditor)
		{
			delta = new Vector2(Input.GetAxis("Mouse X"), -Input.GetAxis("Mouse Y"));
		}
		else
		{
			if(touchCount > 0)
			{
				Touch touch = GetTouch(0);
				delta = new Vector2(touch.deltaPosition.x * sense, -touch.deltaPosition.y * sense); 
			}
			else
			{
				delta = Vector2.zero;
			}
		}
	}		
}
