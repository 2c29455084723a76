// Stand-in for Unity's UI components.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Toggle : Component
	{
		public bool isOn;
	}
}
