// Stands in for the Unity engine, which is not here: objects, their components and transforms,
// with the members that the scripts call. Engine.cs runs them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// A destroyed object tests false, as a missing one does.
		/// </summary>
		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static Object Instantiate (Object original)
		{
			return Engine.Clone ((GameObject)original);
		}

		public static void Destroy (Object obj, float t = 0)
		{
			Engine.Destroy (obj, t);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			Add (new Transform ());
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			Engine.Wake ();
		}

		/// <summary>
		/// A RectTransform takes the place of the Transform, as in the engine; add it before any child.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			if (c is Transform) {
				c.gameObject = this;
				components [0] = c;
			} else {
				Add (c);
			}
			Engine.Wake ();
			return c;
		}

		internal void Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().ToArray ();
		}

		public static GameObject Find (string name)
		{
			return Engine.Active ().FirstOrDefault (o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.Active ().FirstOrDefault (o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Active ().Where (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// Engine.cs sends its messages (Awake, Start, Update, LateUpdate, OnGUI, OnTriggerEnter,
	/// OnTriggerExit) to the methods of those names.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	/// <summary>
	/// World position and rotation go through the parents; scale stays local.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Keeps the world position and rotation, as the engine does.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Transform Find (string name)
		{
			return children.FirstOrDefault (c => c.name == name);
		}

		public Transform FindChild (string name)
		{
			return Find (name);
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0)
				rotation = Quaternion.LookRotation (d);
		}

		public void Rotate (Vector3 eulerAngles)
		{
			Rotate (eulerAngles.x, eulerAngles.y, eulerAngles.z, Space.Self);
		}

		public void Rotate (float x, float y, float z, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler (x, y, z);
			else
				rotation = Quaternion.Euler (x, y, z) * rotation;
		}

		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToList ().GetEnumerator ();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition {
			get { return new Vector2 (localPosition.x, localPosition.y); }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}

	/// <summary>
	/// Forces and torques turn into velocity at the next physics step (Engine.cs), and drag slows
	/// both the velocity and the turning.
	/// </summary>
	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		Vector3 force, torque, angularVelocity;

		public Vector3 velocity { get; set; }

		public void AddForce (Vector3 force)
		{
			this.force += force;
		}

		public void AddRelativeForce (Vector3 force)
		{
			this.force += transform.rotation * force;
		}

		public void AddTorque (Vector3 torque)
		{
			this.torque += torque;
		}

		internal void Step (float dt)
		{
			float keep = System.Math.Max (0, 1 - drag * dt);
			velocity = (velocity + force / mass * dt) * keep;
			angularVelocity = (angularVelocity + torque / mass * dt) * keep;
			force = torque = Vector3.zero;
			transform.position += velocity * dt;
			transform.rotation = Quaternion.Euler (angularVelocity * dt * Mathf.Rad2Deg) * transform.rotation;
		}
	}

	/// <summary>
	/// A sphere of radius about its object's position.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	/// <summary>
	/// Plays no sound.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public void Play ()
		{
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class GUIStyle
	{
	}
}
