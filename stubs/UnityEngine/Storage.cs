// Stand-in for the engine's PlayerPrefs and Resources (UnityEngine). Prefs live in a JSON file (Host.PlayerPrefsPath);
// resources are read from the Resources folder beside the program: .prefab (JSON), .png, .mat, .wav.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static JsonObject values;

		static JsonObject Values => values ??= File.Exists(Host.PlayerPrefsPath) ? (JsonObject)JsonNode.Parse(File.ReadAllText(Host.PlayerPrefsPath)) : new JsonObject();

		static void Set(string key, JsonNode value)
		{
			Values[key] = value;
			// Every set rewrites the file at once, whereas Unity keeps prefs in memory until
			// PlayerPrefs.Save or quitting.
			File.WriteAllText(Host.PlayerPrefsPath, Values.ToJsonString());
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key) => Values[key] is JsonValue v && v.TryGetValue(out int i) ? i : 0;
		public static string GetString(string key) => Values[key] is JsonValue v && v.TryGetValue(out string s) ? s : string.Empty;
	}

	public class Sprite : Object { }
	public class Material : Object
	{
		/// <summary>
		/// Always true and sets no render state, unlike Unity, where it activates the material's
		/// pass for the GL drawing that follows.
		/// </summary>
		public bool SetPass(int pass) => true;
	}
	public class AudioClip : Object { }

	public static class Resources
	{
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, JsonElement> prefabs = new Dictionary<string, JsonElement>();

		public static Object Load(string path)
		{
			string folder = Path.GetDirectoryName(Path.Combine(Root, path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			// Builds a new object on each call, whereas Unity hands back the same loaded asset for
			// the same path.
			return file == null ? null : FromFile(file);
		}

		/// <summary>
		/// The first file of that name is taken before the type is checked, so a file of another
		/// type gives null, whereas Unity looks for an asset of type T.
		/// </summary>
		public static T Load<T>(string path) where T : Object => Load(path) as T;

		/// <summary>Every resource of the type in the folder, in name order.</summary>
		public static T[] LoadAll<T>(string path) where T : Object =>
			Directory.GetFiles(Path.Combine(Root, path)).OrderBy(f => f, StringComparer.Ordinal).Select(FromFile).OfType<T>().ToArray();

		static Object FromFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".prefab":
					if (!prefabs.TryGetValue(file, out JsonElement root)) prefabs[file] = root = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
					return new GameObject(root) { name = root.GetProperty("name").GetString() };
				case ".png": return new Sprite { name = name };
				case ".mat": return new Material { name = name };
				case ".wav": return new AudioClip { name = name };
			}
			return null;
		}
	}

	/// <summary>Builds a live object tree from a prefab's JSON.</summary>
	static class Prefab
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static GameObject Build(JsonElement json, Vector3? position, Quaternion rotation = default)
		{
			GameObject g = Create(json, null);
			g.name += "(Clone)";
			if (position.HasValue)
			{
				g.transform.position = position.Value;
				g.transform.rotation = rotation;
			}
			Host.Wake(g);
			return g;
		}

		static GameObject Create(JsonElement json, Transform parent)
		{
			JsonElement[] components = json.TryGetProperty("components", out JsonElement list) ? list.EnumerateArray().ToArray() : new JsonElement[0];
			GameObject g = new GameObject(json.GetProperty("name").GetString(), components.Any(c => c.GetProperty("type").GetString() == "RectTransform"));
			if (parent != null) g.transform.AttachTo(parent);
			if (json.TryGetProperty("tag", out JsonElement tag)) g.tag = tag.GetString();
			if (json.TryGetProperty("active", out JsonElement active) && !active.GetBoolean()) g.SetActive(false);
			if (json.TryGetProperty("position", out JsonElement p)) g.transform.localPosition = (Vector3)Convert(p, typeof(Vector3));
			if (json.TryGetProperty("rotation", out JsonElement r)) g.transform.localRotation = Quaternion.Euler((Vector3)Convert(r, typeof(Vector3)));
			if (json.TryGetProperty("scale", out JsonElement s)) g.transform.localScale = (Vector3)Convert(s, typeof(Vector3));
			foreach (JsonElement c in components)
			{
				string typeName = c.GetProperty("type").GetString();
				Component component = typeName == "RectTransform" ? g.transform : (Component)Activator.CreateInstance(TypeNamed(typeName));
				if (component != g.transform) g.Attach(component);
				foreach (JsonProperty field in c.EnumerateObject().Where(f => f.Name != "type"))
					Set(component, field);
			}
			if (json.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray()) Create(child, g.transform);
			return g;
		}

		static Type TypeNamed(string name)
		{
			if (!types.TryGetValue(name, out Type type))
				types[name] = type = AppDomain.CurrentDomain.GetAssemblies().Where(a => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(Component).Assembly.GetName().Name))
					.SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
			return type;
		}

		static void Set(Component component, JsonProperty field)
		{
			if (field.Name == "onClick")
			{
				UI.Button button = (UI.Button)component;
				foreach (JsonElement method in field.Value.EnumerateArray())
				{
					string name = method.GetString();
					button.onClick.AddListener(() => Host.CallUp(button.transform, name));
				}
				return;
			}
			MemberInfo member = component.GetType().GetMember(field.Name, BindingFlags.Public | BindingFlags.Instance).First();
			if (member is FieldInfo f) f.SetValue(component, Convert(field.Value, f.FieldType));
			else ((PropertyInfo)member).SetValue(component, Convert(field.Value, ((PropertyInfo)member).PropertyType));
		}

		static object Convert(JsonElement v, Type t)
		{
			float[] n = v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().Select(e => e.GetSingle()).ToArray() : null;
			if (t.IsEnum) return Enum.Parse(t, v.GetString());
			if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
			if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
			return JsonSerializer.Deserialize(v.GetRawText(), t, new JsonSerializerOptions { IncludeFields = true });
		}
	}
}
