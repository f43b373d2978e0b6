// Stand-in for Unity's UI components the scripts touch (Canvas, UnityEngine.UI Image, Button, ScrollRect,
// UnityEngine.EventSystems EventTrigger) and the UnityEngine.SceneManagement namespace they import.
// Nothing is drawn: each keeps the state the scripts set and read.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		float fill = 1;

		public float fillAmount { get { return fill; } set { fill = System.Math.Clamp (value, 0f, 1f); } }

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventTrigger : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
	// Scenes load through Application.LoadLevel; the scripts import this namespace and call nothing in it.
	internal static class SceneManager { }
}
