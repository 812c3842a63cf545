// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and Transform, with only
// the members that the scripts, the start and the tests call. Objects live in Engine.objects, the
// current scene; a prefab is taken out of it by Engine.Prefab.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate (Object original)
		{
			GameObject prefab = (GameObject)original;
			return prefab.Copy (prefab.transform.position);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return ((GameObject)original).Copy (position);
		}

		public static void Destroy (Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			Engine.objects.Remove (gameObject);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool destroyed;
		internal bool kept;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.Find (c => c is T) as T;
		}

		/// <summary>
		/// Calls the method on every MonoBehaviour of the object, private ones too, with value as
		/// its argument when it takes one; the host side taps buttons and delivers collisions so.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component component in components.ToArray ()) {
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null) {
					behaviour.Call (methodName, value);
				}
			}
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.Find (o => o.active && o.name == name);
		}

		/// <summary>
		/// The object and its components with their field values, placed in the current scene.
		/// </summary>
		internal GameObject Copy (Vector3 position)
		{
			GameObject copy = new GameObject (name + "(Clone)");
			copy.tag = tag;
			copy.active = active;
			copy.transform.position = position;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component component in components) {
				if (!(component is Transform)) {
					Component clone = component.Clone ();
					clone.gameObject = copy;
					copy.components.Add (clone);
				}
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			gameObject.SendMessage (methodName, value);
		}

		internal virtual Component Clone ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// Position without rotation or scale from the parent; Translate moves in the object's own
	/// space, turned by its rotation about z, as Unity's default.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Translate (Vector3 translation)
		{
			double angle = eulerAngles.z * Math.PI / 180;
			float cos = (float)Math.Cos (angle);
			float sin = (float)Math.Sin (angle);
			position = position + new Vector3 (translation.x * cos - translation.y * sin, translation.x * sin + translation.y * cos, translation.z);
		}

		public void Translate (float x, float y, float z)
		{
			Translate (new Vector3 (x, y, z));
		}
	}
}
