// Placeholder: to be written.
using UnityEngine;

namespace Example
{
	public static partial class HubLevel
	{
		static void Scenery(GameLevel level) { }
	}
}
