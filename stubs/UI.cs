// Stand-in for Unity's UI: Canvas, and UnityEngine.UI's Image, Text and Button with the click
// rule of a screen-space canvas. Positions are screen pixels, origin at the bottom left.
using System;

namespace UnityEngine {
	public class Canvas : Behaviour { }
}

namespace UnityEngine.Events {
	public class UnityEvent {
		event Action listeners;
		public void AddListener(Action call) => listeners += call;
		public void Invoke() => listeners?.Invoke();
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		public string text = "";
		public Material material = new Material();
	}

	public struct SpriteState {
		public Sprite highlightedSprite, pressedSprite, disabledSprite;
	}

	public class Button : Behaviour {
		public SpriteState spriteState;
		public Events.UnityEvent onClick = new Events.UnityEvent();
		public Image image => GetComponent<Image>();

		/// <summary>
		/// The host's press: taken only while the button's canvas is enabled, the button is
		/// enabled and it lies on screen.
		/// </summary>
		public bool Click() {
			Canvas canvas = GetComponentInParent<Canvas>();
			Vector3 p = transform.position;
			if (!enabled || canvas == null || !canvas.enabled || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) return false;
			onClick.Invoke();
			return true;
		}
	}
}
