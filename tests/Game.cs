using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, from a prefs file holding the given values.</summary>
static class Game
{
	public static GameObject Master { get { return GameObject.FindWithTag("GameMaster"); } }
	public static T Get<T>() { return Master.GetComponent<T>(); }

	public static void Start(Dictionary<string, int> prefs = null, int width = 1024, int height = 576, bool keep = false)
	{
		Host.Reset();
		Host.Echo = false;
		Screen.width = width;
		Screen.height = height;
		UnityEngine.Random.InitState(1);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "seabattle-test-prefs.txt");
		if (!keep) PlayerPrefs.DeleteAll();
		foreach (KeyValuePair<string, int> p in prefs ?? new Dictionary<string, int>()) PlayerPrefs.SetInt(p.Key, p.Value);
		Host.Register("Lobby", Loadgame.LobbyScene);
		Host.Register("Loadgame", Loadgame.LoadgameScene);
		Host.Load("Lobby");
		Host.Wait(2);
	}

	/// <summary>A player who has done the tutorials and reached the given level.</summary>
	public static void StartAt(int level) { Start(new Dictionary<string, int> { { "PlayerLevel", level }, { "PlayerTutCompleet", 6 } }); }

	public static GUIItem Find(string text, string style = null)
	{
		return Host.Drawn.FirstOrDefault(i => i.text == text && (style == null || i.style == style));
	}

	/// <summary>Opens a level's fleet set-up from the lobby, paging on with the arrow.</summary>
	public static void Open(int level)
	{
		for (int page = 0; page < (level - 1) / 10; page++)
		{
			Tap("", "ArrowRight");
			Host.Wait(2);
		}
		Tap("" + level, "LobbyButton" + (level > Get<GameMaster>().Level ? "" : "Compleet"));
	}

	public static List<GUIItem> Drawn(string style) { return Host.Drawn.Where(i => i.style == style).ToList(); }

	public static void Tap(GUIItem item)
	{
		Host.Tap(item.rect.center.x, item.rect.center.y);
		Host.Frames(2);
	}

	public static bool Shows(string text, string style = null) { return Find(text, style) != null; }

	public static void Tap(string text, string style = null)
	{
		GUIItem item = Find(text, style);
		Assert.True(item != null, "not on screen: " + text + " " + style);
		Host.Tap(item.rect.center.x, item.rect.center.y);
		Host.Frames(2);
	}

	public static bool Logged(string part) { return Host.Log.Any(l => l.Contains(part)); }
}

/// <summary>Plays a level through the screen: tiles are tapped where the camera shows them.</summary>
static class Battle
{
	public static Teams Teams { get { return Game.Get<Teams>(); } }
	public static List<GameObject> Grid { get { return Game.Get<GameMaster>().Creator.GetComponent<CreateMap>().GridList; } }
	public static GridItem Tile(int n) { return Grid[n].GetComponent<GridItem>(); }

	/// <summary>Opens the level, fills its first slots from the first ships in the picker, starts it and waits for the player's first turn.</summary>
	public static void Start(int reached, int level, int ships = 1, string pref = null)
	{
		Dictionary<string, int> prefs = new Dictionary<string, int> { { "PlayerLevel", reached }, { "PlayerTutCompleet", 6 } };
		if (pref != null) prefs[pref] = 1;
		Game.Start(prefs);
		Game.Open(level);
		GUIItem window = Game.Drawn("trans").First();
		for (int i = 0; i < ships; i++)
			Game.Tap(Host.Drawn.First(b => b.style == "Button" && b.rect.y == window.rect.y));
		Game.Tap("Start");
		Host.Wait(5);
	}

	public static void TapTile(int n)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(Grid[n].transform.position);
		Host.Tap(p.x, Screen.height - p.y);
		Host.Frames(2);
	}

	public static bool PlayersTurn { get { return Teams.ActiveBoat != null && Teams.ActiveBoat.tag == "TeamA" && !Game.Get<GameMaster>().Creator.GetComponent<Pad>().canMove == false; } }

	/// <summary>Runs frames until the player's ship has its turn and its reachable tiles are shown.</summary>
	public static void WaitForPlayer(float seconds = 60)
	{
		for (int i = 0; i < seconds * 50 && !(Teams.ActiveBoat != null && Teams.ActiveBoat.tag == "TeamA" && Grid.Skip(1).Any(g => g.GetComponent<GridItem>().Active)); i++) Host.Frame();
		Host.Wait(0.5f);
	}

	/// <summary>Runs frames until the condition holds, ending each of the player's turns by tapping the active ship.</summary>
	public static void RunUntil(System.Func<bool> done, float seconds = 120)
	{
		for (int i = 0; i < seconds * 50 && !done(); i++)
		{
			if (Teams.ActiveBoat != null && Teams.ActiveBoat.tag == "TeamA" && Grid.Skip(1).Any(g => g.GetComponent<GridItem>().Active) && Game.Get<Interface>().StartMoveDone)
			{
				Host.Wait(0.5f);
				TapTile(Teams.ActiveBoat.GetComponent<Boat>().StartNumber);
			}
			Host.Frame();
		}
	}
}
