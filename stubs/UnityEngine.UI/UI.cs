// Stand-in for the engine's UI and events (UnityEngine.UI, UnityEngine.Events): plain holders; the host clicks buttons.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Canvas : Behaviour
	{
		public float scaleFactor { get; set; } = 1;
	}

	public class Graphic : Behaviour
	{
		public Color color { get; set; } = new Color(1, 1, 1, 1);
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
		public int fontSize { get; set; } = 14;
	}

	public struct SpriteState
	{
		public Sprite pressedSprite { get; set; }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
		public SpriteState spriteState { get; set; }
	}
}
namespace UnityEngine.Experimental.Director
{
	// Only imported by src/; a namespace exists for the compiler once it holds a type.
	internal static class Namespace { }
}
