/*
 * Base class for on-screen touch and mouse controls. Start registers each instance with
 * TouchController; finger ids then arrive through AddFinger and RemoveFinger, and every Update
 * rebuilds the touches list from those ids before refreshing mouseState. Subclasses call
 * base.Update first and then read touches through touchCount, GetTouch and the position helpers.
 * Positions are converted to GUI coordinates, with y measured from the top, so they match
 * ControlRect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Control : MonoBehaviour 
{
	public ControlState state = ControlState.Control;
	public Priority priority = Priority.Low;

	public MouseState mouseState = MouseState.Out;
	
	/// <summary>
	/// Finger ids assigned to this control; adding the same id twice gives two entries, and each
	/// Remove takes out one of them.
	/// </summary>
	List<int> fingers;
	/// <summary>
	/// Read once, when the object is created; used to flip y from screen space (origin bottom-left)
	/// to GUI space (origin top-left).
	/// </summary>
	int screenHeight = Screen.height;
	
	
	public Rect ControlRect { get; set; }

	
	public enum ControlState
	{
	    Control,
    	World
	}
	
	public enum Priority
	{
  	  Low,
      Middle,		
      High
	}
	
	public enum MouseState
	{
	    Out,
      Hover,
      Down,
      Stay,
      Up
	}

	
	protected virtual void Awake()
	{
		fingers = new List<int>();
		touches = new List<Touch>();		
	}
	
	
	protected virtual void Start()
	{		
		TouchController.Instance.AddControl(this);
	}
	
	
	protected virtual void Update()
	{		
		UpdateTouches();
		UpdateMouse();
	}


	void UpdateMouse()
	{
		Vector2 m_pos = new Vector2(Input.mousePosition.x, screenHeight - Input.mousePosition.y);

		if(ControlRect.Contains(m_pos))
		{
			// Down and Up are tested before the held state, so a press or release frame reports
			// the transition instead of Stay.
			if(Input.GetMouseButtonDown(0))
				mouseState = MouseState.Down;
			else if(Input.GetMouseButtonUp(0))
				mouseState = MouseState.Up;
			else if(Input.GetMouseButton(0))
				mouseState = MouseState.Stay;
			else 
				mouseState = MouseState.Hover;
		}
		else
		{
			mouseState = MouseState.Out;
		}
	}


	/// <summary>
	/// Orders Control-state items before World-state items and, within the same state, higher
	/// priority first.
	/// </summary>
	public class ControlComparer : IComparer<Control>
	{			  
		public int Compare(Control x, Control y)
		{
			// Для контролов
			if(x.state == ControlState.Control && y.state == ControlState.Control)
				return CheckPriority(x.priority, y.priority);			
		
			// Для x-контролов y-игровых объектов
			if(x.state == ControlState.Control && y.state == ControlState.World)
				return - 1;	
			
			// Для x-игровых объектов y-контролов
			if(x.state == ControlState.World && y.state == ControlState.Control)
				return 1;
			
			// Для объектов
			if(x.state == ControlState.World && y.state == ControlState.World)
				return CheckPriority(x.priority, y.priority);
			
			return 1;
		}
		
		
		/// <summary>
		/// Maps Low, Middle and High to 0, 1 and 2 and returns -1 when pr1 ranks higher, so the
		/// higher priority sorts earlier; High against Low compares 2 with 0 and returns -1.
		/// </summary>
		int CheckPriority(Priority pr1, Priority pr2)
		{
		  int c1, c2;
	
	    if(pr1 == Priority.High) c1 = 2;	
	    else if(pr1 == Priority.Middle) c1 = 1;	
	    else c1 = 0;
		
		  if(pr2 == Priority.High) c2 = 2;	
	    else if(pr2 == Priority.Middle) c2 = 1;	
	    else c2 = 0;
	
	    if(c1 < c2) return 1;	
	    if(c1 == c2) return 0;
	
	    return -1;		
		}
	}
	
	
	protected List<Touch> touches { get; set; }
	
	
	void UpdateTouches()
	{
		// Ids with no match in this frame's Input.touches are skipped, so the list holds only
		// fingers still down, in the order they were added.
		touches.Clear();
		
		for(int i = 0; i < fingers.Count; i++)
		{
			Touch touch;
			
			if(FindTouch(fingers[i], out touch))
			{
				touches.Add(touch);
			}
		}
	}
		

	bool FindTouch(int fingerId, out Touch touch)
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
		  if(Input.touches[i].fingerId == fingerId)
		  {
		    touch = Input.touches[i];
		    return true;
		  }
		}
		
		// On a miss the out value is a default Touch, which callers do not use.
		touch = new Touch();
		return false;
	}
	
	
	protected int touchCount 
	{ 
	  get
	  {
		  return touches.Count;
	  }
  }	
	
	
	public bool hasTouches 
	{ 
    get
    {
      return touchCount > 0 ? true : false;
    }
  }
	
	
	protected Touch GetTouch(int i)
	{
		return touches[i];
	}
	
	
	protected Vector2 GetTouchPosition(int i)
	{
		// Same y flip as the mouse, so the result can be compared directly with ControlRect.
		return new Vector2(touches[i].position.x, screenHeight - touches[i].position.y);
	}
	
	
	protected Vector2 GetRelativeTouchPosition(int i)
	{
		Vector2 abs_position = GetTouchPosition(i);
		
		// center minus half the size is the rect's left or top edge; for rect (100, 50, 200, 100)
		// and touch (150, 100) this gives (0.25, 0.5).
		float x_pos = (abs_position.x - (ControlRect.center.x - ControlRect.width/2.0f)) / ControlRect.width;		
        float y_pos = (abs_position.y - (ControlRect.center.y - ControlRect.height/2.0f)) / ControlRect.height;		
		
		return new Vector2(x_pos, y_pos);
	}
	
	
	public void AddFinger(int fingerId)
	{
		fingers.Add(fingerId);
	}
	
	
	public void RemoveFinger(int fingerId)
	{
		fingers.Remove(fingerId);
	}
}
