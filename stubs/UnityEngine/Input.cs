// Stand-in for the engine's input (UnityEngine): the host sets touches, keys and the mouse; scripts read them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Space, LeftArrow, RightArrow }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp;
		static Vector2 mouseMove;

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyUp(KeyCode key) => released.Contains(key);
		public static bool GetMouseButtonDown(int button) => mouseDown;
		public static bool GetMouseButtonUp(int button) => mouseUp;
		public static Vector3 mousePosition { get; private set; }
		public static float GetAxis(string axis) => axis == "Mouse X" ? mouseMove.x : axis == "Mouse Y" ? mouseMove.y : 0;

		/// <summary>The host's own: the touches of the coming step.</summary>
		public static void SetTouches(params Touch[] current)
		{
			touches.Clear();
			touches.AddRange(current);
		}

		/// <summary>The host's own: holds or releases a key; a release reads as GetKeyUp for one step.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (down) held.Add(key);
			else if (held.Remove(key)) released.Add(key);
		}

		/// <summary>The host's own: moves the mouse and presses or releases its button for the coming step.</summary>
		public static void SetMouse(Vector2 position, bool pressed)
		{
			mouseMove = position - (Vector2)mousePosition;
			mousePosition = position;
			mouseDown = pressed && !mouseHeld;
			mouseUp = !pressed && mouseHeld;
			mouseHeld = pressed;
		}

		internal static void EndStep()
		{
			released.Clear();
			mouseDown = mouseUp = false;
			mouseMove = new Vector2(0, 0);
		}

		internal static void Clear()
		{
			touches.Clear(); held.Clear(); released.Clear();
			mouseHeld = false;
			mousePosition = Vector3.zero;
			EndStep();
		}
	}
}
