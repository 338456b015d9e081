// Stand-in for the engine's player loop (UnityEngine). Host is the stand-in's own entry point: the host program
// builds its scene, sets input, runs steps and resets everything for tests through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frame;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Set by Application.Quit; the host's loop ends on it.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Where PlayerPrefs keeps its JSON file.</summary>
		public static string PlayerPrefsPath { get; set; } = "playerprefs.json";

		/// <summary>Empties the scene and every stand-in's state, for a fresh start.</summary>
		public static void Reset()
		{
			roots.Clear(); pendingDestroy.Clear(); invokes.Clear(); coroutines.Clear();
			frame = 0; QuitRequested = false;
			Random.generator = new System.Random(0);
			Input.Clear();
			Physics2D.touching.Clear();
			DG.Tweening.DOTween.tweens.Clear();
			PlayerPrefs.values = null;
			Social.Reset();
			UnityEngine.Advertisements.Advertisement.nextResult = UnityEngine.Advertisements.ShowResult.Finished;
			UnityEngine.Purchasing.UnityPurchasing.paid = false;
		}

		/// <summary>One step of 0.02 s.</summary>
		public static void Step()
		{
			frame++;
			// Scripts added by a Start are started in the same phase.
			for (List<MonoBehaviour> fresh; (fresh = Live().Where(b => !b.started).ToList()).Count > 0;)
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					Call(b, "Start");
				}
			Send("FixedUpdate");
			Physics2D.Step();
			Send("Update");
			foreach (var due in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(due);
				if (due.owner != null) Call(due.owner, due.method);
			}
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
				else if (co.resumeAt <= Time.time + 1e-4f && !co.Advance()) coroutines.Remove(co);
			}
			DG.Tweening.DOTween.Step(Time.deltaTime);
			foreach (Animator a in Active().SelectMany(g => g.components.OfType<Animator>()).ToList()) a.Step();
			Send("LateUpdate");
			GL.lines.Clear();
			Camera camera = Camera.main;
			if (camera != null)
				foreach (MonoBehaviour b in camera.gameObject.components.OfType<MonoBehaviour>().Where(b => b.started && b.enabled).ToList())
					Call(b, "OnPostRender");
			while (pendingDestroy.Count > 0)
			{
				List<Object> batch = pendingDestroy.ToList();
				pendingDestroy.Clear();
				batch.ForEach(DestroyNow);
			}
			Input.EndStep();
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				g.transform.Siblings.Remove(g.transform);
				foreach (Component c in g.components.ToList()) Remove(c);
			}
			else if (obj is Component c && !(c is Transform))
			{
				Remove(c);
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void Remove(Component c)
		{
			if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
			c.destroyed = true;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Live().Where(b => b.started)) Call(b, message);
		}

		/// <summary>Enabled scripts on active objects, in hierarchy order.</summary>
		static List<MonoBehaviour> Live() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();

		/// <summary>The host's own: active objects in hierarchy order, depth first.</summary>
		public static IEnumerable<GameObject> ActiveObjects() => Active();

		internal static List<GameObject> Active()
		{
			List<GameObject> found = new List<GameObject>();
			void Walk(Transform t)
			{
				if (!t.gameObject.activeSelf) return;
				found.Add(t.gameObject);
				t.children.ToList().ForEach(Walk);
			}
			roots.ToList().ForEach(Walk);
			return found;
		}

		/// <summary>Runs Awake on the scripts of an active object tree that have not had it.</summary>
		internal static void Wake(GameObject g)
		{
			if (!g.activeSelf) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			g.transform.children.ToList().ForEach(t => Wake(t.gameObject));
		}

		internal static MethodInfo Find(Type type, string name, int argumentCount)
		{
			if (!methods.TryGetValue((type, name, argumentCount), out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argumentCount);
				methods[(type, name, argumentCount)] = found;
			}
			return found;
		}

		/// <summary>Sends a message by name, the way the engine does: a script without that method is skipped.</summary>
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), name, args.Length);
			if (m == null) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		/// <summary>Calls the method on the nearest script, from this object up its parents, that has it.</summary>
		internal static void CallUp(Transform t, string name)
		{
			for (; t != null; t = t.parent)
			{
				MonoBehaviour b = t.gameObject.components.OfType<MonoBehaviour>().FirstOrDefault(s => Find(s.GetType(), name, 0) != null);
				if (b != null) { Call(b, name); return; }
			}
		}
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float fixedDeltaTime => 0.02f;
		public static float time => Host.frame * 0.02f;
		public static int frameCount => Host.frame;
	}

	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum SystemLanguage { English, Dutch, French, German, Indonesian, Italian, Portuguese, Russian, Spanish, Turkish }

	public static class Application
	{
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static void Quit() => Host.QuitRequested = true;
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}
}
