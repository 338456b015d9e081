// Stand-in for the engine's camera, renderers, audio, animator and 2D physics (UnityEngine): plain holders, no drawing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Orthographic; maps world units to screen pixels through its position and size.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		float PixelsPerUnit => Screen.height / 2f / orthographicSize;

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) =>
			transform.position + new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit, (s.y - Screen.height / 2f) / PixelsPerUnit, s.z);
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public class LineRenderer : Behaviour
	{
		public Material material { get; set; }
		public Vector3[] positions = new Vector3[2];
		public Color startColor, endColor;
		public float startWidth, endWidth;

		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	/// <summary>Keeps the vertices of the lines drawn in the current step.</summary>
	public static class GL
	{
		public const int LINES = 1;
		public static readonly List<Vector3> lines = new List<Vector3>();
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) => lines.Add(new Vector3(x, y, z));
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AnimatorEvent
	{
		public float time;
		public string function;
	}

	public class AnimatorClip
	{
		public float length;
		public List<AnimatorEvent> events = new List<AnimatorEvent>();
	}

	/// <summary>Records the state it plays. Clips are art and are not played, but the events a prefab lists
	/// for a state are sent to the object's scripts at their time, looping, while it is enabled in that state.</summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, AnimatorClip> clips = new Dictionary<string, AnimatorClip>();
		public string state { get; private set; }
		float time;

		public void Play(string stateName)
		{
			state = stateName;
			time = 0;
		}

		public void Stop() => state = null;

		internal void Step()
		{
			if (!enabled || state == null || !clips.TryGetValue(state, out AnimatorClip clip) || clip.length <= 0) return;
			float from = time;
			time += Time.deltaTime;
			foreach (AnimatorEvent e in clip.events)
				for (float at = e.time + (float)Math.Floor(from / clip.length) * clip.length; at <= time; at += clip.length)
					if (at > from) gameObject.SendMessage(e.function);
		}
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
	}

	/// <summary>Circles only: trigger enters are found by overlap once a step. A collider never triggers with one on its
	/// own parent chain: in the engine a child's collider is part of its parent's body.</summary>
	public static class Physics2D
	{
		internal static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

		static List<CircleCollider2D> Colliders() => Host.Active().SelectMany(g => g.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();

		static bool OnChain(Transform a, Transform b) => a != null && (a == b || OnChain(a.parent, b));

		static bool Overlap(CircleCollider2D a, CircleCollider2D b) =>
			Vector3.Distance((Vector2)a.transform.position, (Vector2)b.transform.position) < a.WorldRadius + b.WorldRadius &&
			!OnChain(a.transform, b.transform) && !OnChain(b.transform, a.transform);

		public static Collider2D OverlapCircle(Vector2 point, float radius) =>
			Colliders().FirstOrDefault(c => Vector3.Distance(point, (Vector2)c.transform.position) < radius + c.WorldRadius);

		internal static void Step()
		{
			List<CircleCollider2D> colliders = Colliders();
			HashSet<(CircleCollider2D, CircleCollider2D)> now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Overlap(colliders[i], colliders[j]))
						now.Add(colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]));
			foreach ((CircleCollider2D a, CircleCollider2D b) in now.Where(p => !touching.Contains(p)).ToList())
			{
				foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Host.Call(s, "OnTriggerEnter2D", b);
				foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Host.Call(s, "OnTriggerEnter2D", a);
			}
			touching = now;
		}
	}
}
