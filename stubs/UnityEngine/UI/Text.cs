// Stand-in for the Unity engine's UI Text (the engine can't be had here): keeps its text.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
