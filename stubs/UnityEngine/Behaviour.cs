// Stand-in for the game engine (UnityEngine): a component that can be switched off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		internal bool isEnabled = true;
	}
}
