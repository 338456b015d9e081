using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the host example does, on a fresh prefs file, and drives it with the host's commands.</summary>
static class Play
{
	public static void Start(string prefs = null)
	{
		Host.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
		File.Delete(Host.PlayerPrefsPath);
		if (prefs != null) File.WriteAllText(Host.PlayerPrefsPath, prefs);
		GameManager.retryLevel = -1;
		GameManager.gplayLogged = false;
		GameManager.hoppyShowed = false;
		GameManager.bestLevel = 0;
		Restart();
	}

	/// <summary>Starts the game again on the prefs it left.</summary>
	public static void Restart()
	{
		Player.BuildStartScene();
		Run("frames 10");
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Player.Run(command);
	}

	/// <summary>What the game logs while it plays.</summary>
	public static string Log(Action play)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { play(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	public static string Log(params string[] commands) => Log(() => Run(commands));

	public static GameObject[] All(string name) => Host.ActiveObjects().Where(g => g.name == name).ToArray();
	public static GameObject Find(string name) => All(name).FirstOrDefault();
	public static string Text(string name) => Find(name).GetComponent<Text>().text;
	public static string Prefs() => File.ReadAllText(Host.PlayerPrefsPath);

	public static Transform Crane => GameObject.FindWithTag("Crane").transform;

	static float Rope()
	{
		CraneScript endless = Crane.GetComponent<CraneScript>();
		LevelCraneScript level = Crane.GetComponent<LevelCraneScript>();
		return endless != null ? endless.ropeLength : level != null ? level.ropeLength : Crane.GetComponent<TutorialCraneScript>().ropeLength;
	}

	/// <summary>The direction the crane swings to, in degrees.</summary>
	static float Swing() => Angle(Crane.parent.rotation * new Vector3(1, 0, 0));
	static float Angle(Vector3 v) => (float)(Math.Atan2(v.y, v.x) * 180 / Math.PI);
	static float Turn(float degrees) => ((degrees % 360) + 540) % 360 - 180;

	/// <summary>Runs two steps and returns the second one's swing in degrees, as the first step on a new circle
	/// repeats the angle it was caught at.</summary>
	public static float SwingStep()
	{
		Run("frames 1");
		float before = Swing();
		Run("frames 1");
		return Turn(Swing() - before);
	}

	/// <summary>Puts a circle of the given type in the crane's reach, beside the crane's circle, the way the game spawns one.</summary>
	public static BaseCircleScript Spawn(GameManager.CIRCLE type, Vector3 offset)
	{
		GameObject circle = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BaseCircle"), Crane.parent.position + offset, Quaternion.identity);
		circle.transform.SetParent(Crane.parent.parent);
		circle.GetComponent<BaseCircleScript>().Init(type, 99, GameScene.GAME_MODE.NORMAL_MODE);
		return circle.GetComponent<BaseCircleScript>();
	}

	/// <summary>Waits for the moment when a rope brought to the target's distance with the arrow keys (or touches)
	/// gets there just before the swing points at it, brings it there, then lets the crane swing until it
	/// catches something; returns what it caught.</summary>
	public static GameObject Catch(Transform target, bool touch = false)
	{
		Transform hub = Crane.parent;
		int steps = (int)Math.Round((Vector3.Distance(hub.position, target.position) - Rope()) / 0.05f);
		float step = SwingStep();
		for (int i = 0; i < 400 && Math.Abs(Turn(Angle(target.position - hub.position) - Swing() - (Math.Abs(steps) + 3) * step)) > Math.Abs(step) / 2 + 0.01f; i++)
			Run("frames 1");
		if (touch) Run($"touch {(steps > 0 ? 600 : 100)} 640 {Math.Abs(steps)}");
		else if (steps != 0) Run($"key {(steps > 0 ? "RightArrow" : "LeftArrow")} {Math.Abs(steps)}");
		for (int i = 0; i < 300 && Crane.parent == hub; i++) Run("frames 1");
		return Crane.parent.gameObject;
	}
}
