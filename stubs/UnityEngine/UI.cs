// Stand-in for Unity's UI package (UnityEngine.UI): the components the scripts read and write.
// Nothing is drawn; the host prints the texts and sprites.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Slider : Component
	{
		public float value;
	}

	public class GridLayoutGroup : Component
	{
		public Vector2 cellSize;
		public Vector2 spacing;
		public int constraintCount;
	}

	/// <summary>A tap on a button that is not interactable does nothing.</summary>
	public class Button : Component
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
		}
	}
}
