// Stand-in for the engine's UI module (UnityEngine.UI), written for this game: the three components
// the scripts read and write. Nothing is drawn; the host prints them. UnityEngine.EventSystems is
// only imported by the game, so it holds one empty type.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	internal static class Imported
	{
	}
}

namespace UnityScript.Lang
{
	internal static class Imported
	{
	}
}
