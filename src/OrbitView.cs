/*
 * Full-screen control that orbits this transform around target at a fixed distance, turning drags
 * of the first tracked touch into yaw and pitch.
 */
using UnityEngine;

public class OrbitView : Control 
{	
	public Transform target;	
	public float xSpeed;
	public float ySpeed;
	public float yMinLimit;
	public float yMaxLimit;
	
    // PRIVATE	
	Transform tform;
	float x;
	float y;

	public float distance = 10.0f;
	
	
	protected override void Start()
	{					
		base.Start();
		
		ControlRect = new Rect(0, 0, Screen.width, Screen.height);			
			
		tform = transform;
		x = tform.eulerAngles.y;
		y = tform.eulerAngles.x;
	}
	
	
	/// <summary>
	/// Runs after all Update calls, so the view follows the target's final position for the frame.
	/// </summary>
	void LateUpdate()
	{
		if(target)
		{			
			if(hasTouches)	
			{
				Touch touch = GetTouch(0);
			  x += touch.deltaPosition.x * xSpeed * 0.02f;
			  y -= touch.deltaPosition.y * ySpeed * 0.02f;
			}
	
	    // Only pitch is limited; yaw grows without bound.
	    y = ClampAngle(y, yMinLimit, yMaxLimit);
	
	    Quaternion rotation = Quaternion.Euler(y, x, 0);
	    Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
	    
	    transform.rotation = rotation;
	    transform.position = position;
		}
	}
	
	
	/// <summary>
	/// Shifts the angle by 360 once when it is beyond ±180, then clamps; 350 becomes -10 before
	/// clamping.
	/// </summary>
	float ClampAngle ( float angle, float min, float max ) 
	{
		if (Mathf.Abs(angle) > 180.0f) 
		{
			angle -= 360.0f * Mathf.Sign(angle);		
		}
		
		return Mathf.Clamp(angle, min, max);
	}
}
