// Stand-in for Unity's UI, scene and event-system modules (namespaces UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.EventSystems): the members the scripts call; nothing is
// drawn.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		float fill = 1;
		public Sprite overrideSprite;

		// Clamped to 0..1, as Unity does; the scripts rely on it.
		public float fillAmount { get { return fill; } set { fill = value < 0 ? 0 : value > 1 ? 1 : value; } }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the end of the frame, as Unity does.
		public static void LoadScene(string sceneName) { EngineHost.LoadAtEndOfFrame(sceneName); }
	}
}

namespace UnityEngine.EventSystems
{
	// The scripts only import this namespace.
	public class EventSystem : MonoBehaviour { }
}
