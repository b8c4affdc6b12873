// Stand-in for the Unity engine, not Unity itself: the player loop, scene loading and Resources,
// for the host to drive, written from this project's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate;
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Engine.resources.TryGetValue(path, out GameObject prefab) ? prefab : null;
		}
	}

	public static class Engine
	{
		const float FrameTime = 1f / 60f;
		public static string sceneName { get; private set; }
		// Told of every scene the engine builds, and of every error a script throws.
		public static event Action<string> SceneLoaded;
		public static Action<string> Log = Console.Error.WriteLine;
		public static readonly List<string> errors = new List<string>();

		internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
		internal static string levelToLoad;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static List<Behaviour> unwoken;

		// Back to no scene at time 0, with no scenes or resources registered.
		public static void Reset()
		{
			foreach (GameObject g in objects) Mark(g);
			objects.Clear();
			toDestroy.Clear();
			scenes.Clear();
			resources.Clear();
			errors.Clear();
			levelToLoad = null;
			sceneName = null;
			SceneLoaded = null;
			Time.time = Time.deltaTime = 0;
			Time.frameCount = 0;
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// A prefab is a template: it is taken out of the scene, and nothing finds, wakes or
		// updates it until it is instantiated.
		public static GameObject AddResource(string path, GameObject prefab) { return resources[path] = Prefab(prefab); }
		public static GameObject Prefab(GameObject prefab)
		{
			foreach (GameObject g in prefab.Tree())
			{
				g.inScene = false;
				objects.Remove(g);
				unwoken?.RemoveAll(b => b.gameObject == g);
			}
			return prefab;
		}

		// Runs build with Awake held back, then wakes what it made, as a scene load does.
		public static void Build(Action build)
		{
			List<Behaviour> outer = unwoken;
			unwoken = new List<Behaviour>();
			try { build(); }
			finally
			{
				List<Behaviour> made = unwoken;
				unwoken = outer;
				foreach (Behaviour b in made) Awaken(b);
			}
		}

		public static void LoadScene(string name)
		{
			levelToLoad = null;
			toDestroy.Clear();
			foreach (GameObject g in objects.Where(g => !g.keep && !g.transform.parent).ToList()) Remove(g);
			sceneName = name;
			Build(scenes[name]);
			SceneLoaded?.Invoke(name);
		}

		// One frame: time moves on, then Starts, Updates, LateUpdates, the destroys and a level load.
		public static void Frame()
		{
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			Time.frameCount++;
			List<Behaviour> all = Live().SelectMany(g => g.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in all.Where(b => Runs(b) && !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (string step in new[] { "Update", "LateUpdate" })
				foreach (Behaviour b in all.Where(b => Runs(b) && b.started)) Call(b, step, null);
			foreach (Object o in toDestroy.ToList())
			{
				if (o is GameObject g) Remove(g);
				else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			toDestroy.Clear();
			if (levelToLoad != null) LoadScene(levelToLoad);
		}

		// A copy, so that scripts may make and destroy objects while a caller goes through it.
		public static IEnumerable<GameObject> Live() { return objects.ToList(); }

		static bool Runs(Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.inScene && !b.gameObject.destroyed; }

		internal static void Register(GameObject g)
		{
			g.inScene = true;
			objects.Add(g);
		}

		internal static void Awaken(Component c)
		{
			if (!(c is Behaviour b) || b.awoken) return;
			if (unwoken != null) { unwoken.Add(b); return; }
			b.awoken = true;
			Call(b, "Awake", null);
		}

		internal static void Destroy(Object o)
		{
			if (o && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		static void Remove(GameObject root)
		{
			if (root.transform.parent) root.transform.parent.children.Remove(root.transform);
			foreach (GameObject g in root.Tree().ToList())
			{
				Mark(g);
				objects.Remove(g);
			}
		}

		static void Mark(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
		}

		// Calls a message method, public or private, with no argument or with value; an error in
		// a script is logged and the loop goes on, as in Unity.
		internal static void Call(Component target, string method, object value)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && Fits(x.GetParameters(), value));
				if (m == null) continue;
				try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
				catch (TargetInvocationException e)
				{
					string text = target.GetType().Name + "." + method + ": " + e.InnerException;
					errors.Add(text);
					Log(text);
				}
				return;
			}
		}

		static bool Fits(ParameterInfo[] ps, object value)
		{
			if (ps.Length == 0) return true;
			return ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, map);
			// References inside the copied tree point at the copies, as in Unity.
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
			foreach (GameObject g in copy.Tree().ToList())
			{
				Register(g);
				foreach (Component c in g.components.ToList()) Awaken(c);
			}
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false) { tag = source.tag };
			map[source] = copy;
			Transform from = source.transform, to = copy.transform;
			map[from] = to;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.localRotation = from.localRotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)c.ShallowCopy();
				if (clone is Behaviour b) b.awoken = b.started = false;
				clone.destroyed = false;
				copy.Attach(clone);
				clone.Cloned();
				map[c] = clone;
			}
			foreach (Transform child in from.children) to.Adopt(Copy(child.gameObject, map).transform);
			return copy;
		}
	}
}
