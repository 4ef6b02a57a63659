// Stands in for the Unity engine's UI (UnityEngine.UI), which is not here: it draws nothing.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}
