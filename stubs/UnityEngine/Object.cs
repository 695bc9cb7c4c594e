// Stand-in for the Unity engine: objects, components and the hierarchy, only what the game's
// scripts and the example call. Unity itself does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name;

		// As in Unity, a destroyed object equals null and is false.
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) => Destroy(obj, 0);

		/// <summary>
		/// Takes the object and its children away at the end of the frame in which t seconds of
		/// scaled time have passed.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj is GameObject go && go)
				Engine.destroys.Add((go, Time.time + t));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Copy(original as GameObject, null);
			copy.transform.position = position;
			return copy as T;
		}

		static GameObject Copy(GameObject o, Transform parent)
		{
			GameObject c = new GameObject(parent == null ? o.name + "(Clone)" : o.name);
			c.active = o.active;
			if (o.transform is RectTransform r)
				c.AddComponent<RectTransform>().anchoredPosition = r.anchoredPosition;
			c.transform.position = o.transform.position;
			foreach (Component k in o.components)
				c.components.Add(k.Clone(c));
			foreach (Transform child in o.transform)
				Copy(child.gameObject, c.transform);
			c.transform.SetParent(parent, false);
			return c;
		}
	}

	public class GameObject : Object
	{
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		/// <summary>
		/// A new object belongs to the running scene; Engine.Prefab takes it out.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T GetComponent<T>()
		{
			if (transform is T t)
				return t;
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default;
		}

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>
		/// A Transform type replaces the object's transform, as a RectTransform does in Unity; it
		/// is added before the object has a place in the hierarchy.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			if (c is Transform t)
				transform = t;
			else
				components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Clone(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b)
				b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Console.WriteLine(message);

		/// <summary>
		/// Calls the method of that name after time seconds of scaled time.
		/// </summary>
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		/// <summary>
		/// Runs the routine up to its first yield now, and on from there as its waits end.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Positions are kept as they are given: the stand-in has no local space, so a parent orders
	/// and activates its children but does not move them.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);

		public void SetSiblingIndex(int index)
		{
			if (parent == null)
				return;
			parent.children.Remove(this);
			parent.children.Insert(Math.Clamp(index, 0, parent.children.Count), this);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
