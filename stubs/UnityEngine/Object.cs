// Stand-in for the Unity engine, not Unity itself: objects, components and transforms as this
// project's scripts use them, written from their calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Unity's null rules: a destroyed object equals null and converts to false.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent) go = go.transform.parent.gameObject;
			go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool keep;
		readonly Transform ownTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			if (register) Engine.Register(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }

		internal void Attach(Component c) { c.owner = this; components.Add(c); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (inScene) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return Tree().SelectMany(g => g.components.OfType<T>()).ToArray(); }
		public Component[] GetComponentsInChildren(Type type)
		{
			return Tree().SelectMany(g => g.components.Where(type.IsInstanceOfType)).ToArray();
		}

		// This object first, then its children depth first.
		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Tree()) yield return g;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, value);
		}

		/// <summary>
		/// Matches the whole name only; Unity also reads a name containing a slash as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that no object carries gives null here, while Unity throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		// A copy made by Instantiate gets its own state where a field copy would share it.
		protected internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		// A child keeps its offset from its parent, so it moves with the parent.
		public Vector3 position
		{
			// Only the parents' positions are added here, unlike Unity, where a parent's rotation
			// and scale also change a child's world position.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = world;
			}
		}

		internal void Adopt(Transform child)
		{
			child.parentTransform = this;
			children.Add(child);
		}
	}
}
