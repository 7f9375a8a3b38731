/*
 * Runs the tutorials of levels 1, 2, 3 and 10 step by step, tapping, dragging and pinching where
 * each step asks. It checks TutAction, the saved TutCompleet and that control is handed back. A
 * finished tutorial must not reappear when its level is opened again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void LevelOnesTutorialRunsFromTheFirstStartToItsEnd()
	{
		Game.Start();
		Tutorial tut = Game.Get<Tutorial>();
		// A tap on the intro text moves the tutorial on to the ship picker.
		Host.Tap(500, 450);
		Host.Wait(1);
		Assert.True(Game.Shows("Select first your ship!"));
		GUIItem first = Host.Drawn.First(b => b.style == "Button" && b.rect.y == Game.Drawn("trans")[0].rect.y);
		Game.Tap(first);
		Host.Wait(1);
		Assert.Contains(Host.Drawn, i => i.style == "TutorialText" && i.text.StartsWith("Start Battle!"));
		Game.Tap("Start");
		Host.Wait(6);
		// Tapping the enemy's tile 65 before moving must leave the ship on tile 5. The tap on 54
		// then moves it.
		Battle.TapTile(65);
		Host.Wait(1);
		Assert.Equal(5, Battle.Teams.TeamA[0].GetComponent<Boat>().StartNumber);
		Battle.TapTile(54);
		Host.Wait(10);
		Assert.Equal(54, Battle.Teams.TeamA[0].GetComponent<Boat>().StartNumber);
		Boat enemy = Battle.Teams.TeamB[0].GetComponent<Boat>();
		Assert.Equal(65, enemy.StartNumber);
		Host.Wait(5);
		Assert.Contains(Host.Drawn, i => i.style == "TutorialText" && i.text.StartsWith("Shoot!"));
		int health = enemy.curHealth;
		Battle.TapTile(65);
		Host.Wait(4);
		Assert.True(enemy.curHealth < health);
		Assert.Equal(6, tut.TutAction);
		// Steps frames, at most 1500, until the tutorial lets the player move and team A has the
		// turn again.
		for (int i = 0; i < 1500 && !(tut.PlayerCanMove && Battle.Teams.ActiveBoat.tag == "TeamA"); i++) Host.Frame();
		Host.Wait(1);
		Assert.Contains(Host.Drawn, i => i.style == "TutorialText" && i.text.StartsWith("Shoot agian!"));
		Battle.TapTile(65);
		Host.Wait(4);
		// The second hit ends the tutorial: TutCompleet 1 is saved, control returns and the level
		// is won.
		Assert.Equal(1, tut.TutCompleet);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerTutCompleet"));
		Assert.True(Game.Get<TouchControl>().canControl);
		Assert.True(Game.Shows("Victory"));
	}

	[Fact]
	public void ATapEndsTheGridColoursTutorialOfLevelTwo()
	{
		Game.Start(new Dictionary<string, int> { { "PlayerLevel", 1 }, { "PlayerTutCompleet", 1 } });
		Game.Open(2);
		GUIItem window = Game.Drawn("trans").First();
		Game.Tap(Host.Drawn.First(b => b.style == "Button" && b.rect.y == window.rect.y));
		Game.Tap("Start");
		Host.Wait(6);
		Tutorial tut = Game.Get<Tutorial>();
		Assert.Equal(10, tut.TutAction);
		Assert.Contains(Host.Drawn, i => i.style == "TutorialTextWith" && i.text.StartsWith("Green Grid"));
		// One tap anywhere closes the Green Grid hint and stores TutCompleet 2.
		Host.Tap(500, 300);
		Host.Frames(2);
		Assert.Equal(2, tut.TutCompleet);
		Assert.False(Game.Get<Interface>().TutorialOn);
		Assert.True(Game.Get<TouchControl>().canControl);
	}

	[Fact]
	public void LevelThreesTutorialOpensTheSecondShipsInfoThenAsksForAPinchAndADrag()
	{
		Game.Start(new Dictionary<string, int> { { "PlayerLevel", 2 }, { "PlayerTutCompleet", 2 } });
		Game.Open(3);
		Tutorial tut = Game.Get<Tutorial>();
		Host.Wait(1);
		Host.Tap(500, 300);
		Host.Wait(1);
		Assert.Equal(21, tut.TutAction);
		GUIItem window = Game.Drawn("trans").First();
		// Tapping the third info button in the picker row must move the tutorial from step 21 to
		// step 22.
		GUIItem info = Game.Drawn("SlotInfo").Where(b => b.rect.y == window.rect.y).ElementAt(2);
		Host.Tap(info.rect.center.x, info.rect.center.y);
		Host.Frames(2);
		Assert.Equal(22, tut.TutAction);
		Host.Frames(1);
		Assert.Contains(Host.Drawn, i => i.text == Game.Get<Items>().ShipList[1].Name);
		Host.Wait(1);
		Host.Tap(10, 10);
		GUIItem picker = Host.Drawn.First(b => b.style == "Button" && b.rect.y == window.rect.y);
		Game.Tap(picker);
		Game.Tap("Start");
		Host.Wait(6);
		// A pinch advances to step 23, and a drag completes the tutorial, stored as 3.
		Host.Pinch(500, 300, 100, 400);
		Host.Wait(1);
		Assert.Equal(23, tut.TutAction);
		Host.Drag(300, 300, 700, 300);
		Assert.Equal(3, tut.TutCompleet);
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerTutCompleet"));
	}

	[Fact]
	public void ADoneTutorialIsNotShownAgainAndLevelTensStillRunsAfterLevelSeven()
	{
		Game.StartAt(5);
		Game.Open(2);
		Assert.False(Game.Get<Interface>().TutorialOn);
		Assert.False(Game.Get<Lobby>().Tutorial);
		Game.Tap("X", "Back");
		Game.Open(1);
		Assert.False(Game.Get<Lobby>().Tutorial);

		// With progress at 5, the tutorial of level 7 is skipped. Level 10's tower hint still
		// appears, and tapping it stores 6.
		Game.Start(new Dictionary<string, int> { { "PlayerLevel", 9 }, { "PlayerTutCompleet", 5 } });
		Game.Open(7);
		Game.Tap("X", "Back");
		Game.Open(10);
		GUIItem window = Game.Drawn("trans").First();
		Game.Tap(Host.Drawn.First(b => b.style == "Button" && b.rect.y == window.rect.y));
		Game.Tap("Start");
		Host.Wait(8);
		Assert.Contains(Host.Drawn, i => i.style == "TutorialTextWith" && i.text.StartsWith("Watch out for the towers!"));
		Host.Tap(500, 300);
		Host.Frames(2);
		Assert.Equal(6, Game.Get<Tutorial>().TutCompleet);
		Assert.True(Game.Get<TouchControl>().canControl);
	}
}
