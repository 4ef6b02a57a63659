// Stands in for the Unity engine, which is not here: input, as the host (Engine.cs) sets it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Space, Return, Escape,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow
	}

	/// <summary>
	/// Read once a frame (Step) from what the host has set: fingers at screen points (origin
	/// bottom-left), held keys, the mouse and its left button.
	/// </summary>
	public static class Input
	{
		internal static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2> ();
		internal static readonly HashSet<int> lifted = new HashSet<int> ();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static Vector2 mouse;
		internal static bool button;
		static readonly Dictionary<int, Vector2> last = new Dictionary<int, Vector2> ();
		static Vector2 mouseDelta;
		static bool buttonBefore, buttonNow;

		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Vector3 mousePosition { get; private set; }

		internal static void Step ()
		{
			touches = fingers.Select (f => {
				bool known = last.TryGetValue (f.Key, out Vector2 before);
				Vector2 delta = known ? f.Value - before : Vector2.zero;
				TouchPhase phase = lifted.Contains (f.Key) ? TouchPhase.Ended : !known ? TouchPhase.Began
					: delta.x != 0 || delta.y != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
				last [f.Key] = f.Value;
				return new Touch { fingerId = f.Key, position = f.Value, deltaPosition = delta, phase = phase };
			}).ToArray ();
			foreach (int id in lifted) {
				fingers.Remove (id);
				last.Remove (id);
			}
			lifted.Clear ();
			mouseDelta = mouse - new Vector2 (mousePosition.x, mousePosition.y);
			mousePosition = new Vector3 (mouse.x, mouse.y, 0);
			buttonBefore = buttonNow;
			buttonNow = button;
		}

		internal static void Clear ()
		{
			fingers.Clear ();
			lifted.Clear ();
			keys.Clear ();
			last.Clear ();
			touches = new Touch[0];
			mouse = mouseDelta = Vector2.zero;
			mousePosition = Vector3.zero;
			button = buttonBefore = buttonNow = false;
		}

		public static bool GetKey (KeyCode key)
		{
			return keys.Contains (key);
		}

		public static bool GetMouseButton (int b)
		{
			return b == 0 && buttonNow;
		}

		public static bool GetMouseButtonDown (int b)
		{
			return b == 0 && buttonNow && !buttonBefore;
		}

		public static bool GetMouseButtonUp (int b)
		{
			return b == 0 && !buttonNow && buttonBefore;
		}

		/// <summary>
		/// Horizontal and Vertical from the arrow keys, Mouse X and Mouse Y from the mouse's
		/// movement since the last frame.
		/// </summary>
		public static float GetAxis (string axisName)
		{
			switch (axisName) {
			case "Horizontal":
				return (GetKey (KeyCode.RightArrow) ? 1 : 0) - (GetKey (KeyCode.LeftArrow) ? 1 : 0);
			case "Vertical":
				return (GetKey (KeyCode.UpArrow) ? 1 : 0) - (GetKey (KeyCode.DownArrow) ? 1 : 0);
			case "Mouse X":
				return mouseDelta.x;
			case "Mouse Y":
				return mouseDelta.y;
			default:
				return 0;
			}
		}
	}
}
