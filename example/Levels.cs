// The levels, as the scripts number them (enum Levels), each built in code as its level file
// would hold it.
using UnityEngine;

namespace Example
{
	public static class GameLevels
	{
		public static void Register()
		{
			EngineHost.RegisterLevel(0, "Pregame", PregameLevel.Build);
			EngineHost.RegisterLevel(1, "Login", LoginLevel.Build);
			EngineHost.RegisterLevel(2, "HubLoad", HubLoadLevel.Build);
			EngineHost.RegisterLevel(3, "Title", TitleLevel.Build);
			EngineHost.RegisterLevel(4, "Animatic", AnimaticLevel.Build);
			EngineHost.RegisterLevel(5, "Hub1", HubLevel.BuildHub1);
			EngineHost.RegisterLevel(6, "Hub2", HubLevel.BuildHub2);
		}
	}
}
