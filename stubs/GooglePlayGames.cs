// Stand-in for the Google Play Games plugin: Activate only marks the platform active.
namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		public static bool Active { get; private set; }

		public static void Activate()
		{
			Active = true;
			UnityEngine.Debug.Log("PlayGames: platform activated");
		}
	}
}
