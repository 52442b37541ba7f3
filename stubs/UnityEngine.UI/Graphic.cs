// Stand-in for Unity's UnityEngine.UI graphics (Graphic, Text, Image): plain, only what src/ uses.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		string m_Text = "";
		public int fontSize = 14;

		public string text { get => m_Text; set => m_Text = value ?? ""; }

		// no font here: a narrow character is half the font size wide, a wide one (Korean, Japanese, Chinese) the full size
		public float preferredWidth
		{
			get
			{
				float max = 0f;
				foreach (string line in m_Text.Split('\n'))
				{
					float width = 0f;
					foreach (char c in line)
						width += c < 0x1100 ? fontSize * 0.5f : fontSize;
					if (width > max)
						max = width;
				}
				return max;
			}
		}

		public float preferredHeight => m_Text.Split('\n').Length * fontSize * 1.15f;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		// the size of the sprite's texture
		public void SetNativeSize()
		{
			if (sprite != null)
				GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
		}
	}
}
