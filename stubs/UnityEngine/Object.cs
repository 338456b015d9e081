// Stand-in for the engine's object model (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		static int created;
		internal readonly int id = ++created;
		public string name { get; set; }

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Takes effect at the end of the current step.</summary>
		public static void Destroy(Object obj)
		{
			if (!(obj is null)) Host.pendingDestroy.Add(obj);
		}

		/// <summary>
		/// Casts to GameObject and rebuilds from the prefab JSON, so a non-GameObject or anything
		/// not loaded from a prefab fails here, whereas Unity clones any Object as it is.
		/// </summary>
		public static Object Instantiate(Object original) => Prefab.Build(((GameObject)original).prefab, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Prefab.Build(((GameObject)original).prefab, position, rotation);
	}

	public class GameObject : Object
	{
		internal JsonElement prefab;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		internal GameObject(JsonElement prefab) { this.prefab = prefab; }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			Transform t = rect ? new RectTransform() : new Transform();
			Attach(t);
			Host.roots.Add(t);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) Host.Wake(this);
		}

		public bool CompareTag(string t) => tag == t;

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (activeInHierarchy) Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);

		public void SendMessage(string method)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Host.Call(b, method);
		}

		/// <summary>
		/// Matches the whole name only; Unity also accepts a slash-separated path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => Host.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public new string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		/// <summary>Calls the named method of this script once the delay has passed, in a later phase of a step.</summary>
		public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

		/// <summary>Runs at once to the first yield; the rest resumes in the coroutine phase of later steps.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			if (co.Advance()) Host.coroutines.Add(co);
			return co;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;

		internal bool Advance()
		{
			if (!routine.MoveNext()) return false;
			resumeAt = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored and nothing is added, whereas Unity adds the named component when
		/// the script carrying this attribute is added.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
