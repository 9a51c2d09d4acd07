// Stand-in for Unity's engine: CanvasGroup, Canvas and the UnityEngine.UI components. Not Unity: they keep their values,
// nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;

		public bool interactable = true;

		public bool blocksRaycasts = true;
	}

	public class Canvas : Behaviour
	{
		public static void ForceUpdateCanvases()
		{
		}
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = new Color(1f, 1f, 1f);

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = "";

		public int fontSize = 14;

		/// <summary>
		/// Lines come only from splitting on newlines, with no wrapping to the rect width as in
		/// Unity.
		/// </summary>
		public TextGenerator cachedTextGenerator { get { return new TextGenerator { lines = new List<string>(text.Split('\n')) }; } }
	}

	public class TextGenerator
	{
		public IList<string> lines;
	}

	public class Image : Graphic
	{
		public Sprite sprite;

		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		public float minValue;

		public float maxValue = 1f;

		public float value;
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;

			public OptionData(string text) { this.text = text; }
		}

		public List<OptionData> options = new List<OptionData>();

		public int value;

		public void ClearOptions() { options.Clear(); }

		public void AddOptions(List<string> newoptions) { options.AddRange(newoptions.ConvertAll(o => new OptionData(o))); }

		public void RefreshShownValue()
		{
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class CanvasScaler : MonoBehaviour
	{
		public float matchWidthOrHeight;
	}
}
