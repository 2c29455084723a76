// Stand-in for the MadLevelManager plug-in: hands the level load on to the engine stand-in.
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public static void LoadLevelByName (string levelName)
		{
			Application.LoadLevel (levelName);
		}
	}
}
