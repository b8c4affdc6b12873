// Stand-in for the Unity engine, not Unity itself: renderers, sound, animation and cameras as
// plain components, written from this project's calls. Nothing is drawn or heard; the host
// prints their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		Material ownMaterial;

		// Each renderer has a material of its own, as in Unity; a copy starts with the original's colour.
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
		protected internal override void Cloned() { if (ownMaterial != null) ownMaterial = new Material { color = ownMaterial.color }; }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		// Every clip played with PlayOneShot, in order, so the host can print what was heard.
		public List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { oneShots.Add(shot); }
		protected internal override void Cloned() { oneShots = new List<AudioClip>(); }
	}

	// In Unity the clips call back through animation events. Here the scene names the message
	// and its delay: setting any parameter true sends that message to this object that long after.
	public class Animator : Behaviour
	{
		public string finishMessage;
		public float finishDelay;
		Dictionary<string, bool> values = new Dictionary<string, bool>();
		float due = -1;

		public bool GetBool(string id) { return values.TryGetValue(id, out bool v) && v; }
		public void SetBool(string id, bool value)
		{
			if (value && !GetBool(id) && finishMessage != null) due = Time.time + finishDelay;
			values[id] = value;
		}

		void Update()
		{
			if (due >= 0 && due <= Time.time)
			{
				due = -1;
				gameObject.SendMessage(finishMessage);
			}
		}

		protected internal override void Cloned() { values = new Dictionary<string, bool>(); due = -1; }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		// Orthographic: the camera shows orthographicSize above and below its centre, over the
		// part of the screen its rect gives.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float w = rect.width * Screen.width, h = rect.height * Screen.height;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * w / h;
			Vector3 c = transform.position;
			return new Vector3(rect.x * Screen.width + (p.x - c.x + halfWidth) / (2 * halfWidth) * w,
				rect.y * Screen.height + (p.y - c.y + halfHeight) / (2 * halfHeight) * h, p.z - c.z);
		}
	}

	public class Collision2D { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
