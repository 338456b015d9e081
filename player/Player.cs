// The host example: it does the engine's part and no more. It builds the start scene, then runs commands read one a
// line from standard input (see README.md) until their end or Application.Quit.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	public static void Main()
	{
		// The PLAYERPREFS environment variable, when set, chooses the PlayerPrefs file; otherwise
		// it is playerprefs.json in the working directory.
		Host.PlayerPrefsPath = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";
		BuildStartScene();
		string line;
		// Ends at the end of input, or once a command's steps have set QuitRequested.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	/// <summary>The camera with the path line, the canvas, the inactive scene manager and the splash that wakes it.</summary>
	public static void BuildStartScene()
	{
		Host.Reset();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<LineDrawScript>();
		GameObject canvas = new GameObject("Canvas");
		canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		canvas.AddComponent<Canvas>();
		GameObject sceneManager = new GameObject("SceneManager");
		sceneManager.tag = "SceneManager";
		// Deactivated before its scripts are added, so SceneManager's Awake, which reads the
		// settings and opens the main menu, waits until the splash activates the object.
		sceneManager.SetActive(false);
		sceneManager.AddComponent<SceneManager>();
		sceneManager.AddComponent<PurchaseListener>();
		new GameObject("Splash").AddComponent<SplashScript>().sceneManager = sceneManager;
	}

	public static void Run(string command)
	{
		string[] a = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		switch (a[0])
		{
			case "frames":
				Steps(int.Parse(a[1]));
				break;
			case "click":
				// The name is the words after click up to the first integer. k is the last word
				// when it is an integer and there are three words or more, and it picks among the
				// active objects of that name that have a Button: "click Next Page 1" takes the
				// second.
				string name = string.Join(" ", a.Skip(1).TakeWhile(w => !int.TryParse(w, out _)));
				int k = a.Length > 2 && int.TryParse(a[a.Length - 1], out int n) ? n : 0;
				Button button = Host.ActiveObjects().Where(g => g.name == name).Select(g => g.GetComponent<Button>()).Where(b => b != null).ElementAtOrDefault(k);
				if (button == null) Console.WriteLine("no button " + name + " " + k);
				else button.onClick.Invoke();
				Steps(1);
				break;
			case "touch":
				Vector2 at = new Vector2(float.Parse(a[1]), float.Parse(a[2]));
				// touch x y n holds a finger for n steps, Began and then Stationary, then gives
				// one Ended step and lifts it: n = 2 takes 3 steps.
				for (int i = 0; i < int.Parse(a[3]); i++)
				{
					Input.SetTouches(new Touch { position = at, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
					Steps(1);
				}
				Input.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
				Steps(1);
				Input.SetTouches();
				break;
			case "key":
				// The key is held for the given number of steps, then released for one more.
				KeyCode key = Enum.Parse<KeyCode>(a[1]);
				Input.SetKey(key, true);
				Steps(int.Parse(a[2]));
				Input.SetKey(key, false);
				Steps(1);
				break;
			case "swipe":
				float from = float.Parse(a[1]), to = float.Parse(a[2]);
				int count = int.Parse(a[3]);
				// The mouse is pressed at count + 1 evenly spaced x values at height 640, then
				// released: swipe 600 100 5 steps at x 600, 500, 400, 300, 200 and 100, then once
				// more released at 100.
				for (int i = 0; i <= count; i++)
				{
					Input.SetMouse(new Vector2(from + (to - from) * i / count, Screen.height / 2f), true);
					Steps(1);
				}
				Input.SetMouse(new Vector2(to, Screen.height / 2f), false);
				Steps(1);
				break;
			case "dump":
				foreach (GameObject g in Host.ActiveObjects())
				{
					int depth = 0;
					// Depth is the number of ancestors; each level indents the line by two more
					// spaces.
					for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
					Text text = g.GetComponent<Text>();
					RectTransform rect = g.GetComponent<RectTransform>();
					// Anchors place canvas pages; the level menu turns its pages by moving them.
					string anchors = rect != null && (rect.anchorMin.x != 0.5f || rect.anchorMax.x != 0.5f) ? " anchors " + rect.anchorMin + "-" + rect.anchorMax : "";
					Console.WriteLine(new string(' ', depth * 2) + g.name + " " + g.transform.position + anchors + (text != null ? " \"" + text.text + "\"" : ""));
				}
				break;
			case "prefs":
				// Prints {} when the file does not exist.
				Console.WriteLine(File.Exists(Host.PlayerPrefsPath) ? File.ReadAllText(Host.PlayerPrefsPath) : "{}");
				break;
			default:
				Console.WriteLine("unknown command " + a[0]);
				break;
		}
	}

	static void Steps(int count)
	{
		for (int i = 0; i < count && !Host.QuitRequested; i++) Host.Step();
	}
}
