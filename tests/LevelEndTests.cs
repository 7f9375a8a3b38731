/*
 * Plays battles to their end and checks the victory and defeat screens, the saved progress and
 * best score, the social log lines and the buttons that follow. Each test starts a battle with
 * Battle.Start, waits for the player's turn and ends it with Sink. It then reads state straight
 * from GameMaster, PlayerMaster and PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEndTests
{
	/// <summary>
	/// Walks a ToList copy, so ships leaving the live team list as they sink cannot break the loop.
	/// The two-second wait lets the game react to the losses.
	/// </summary>
	static void Sink(IEnumerable<GameObject> ships)
	{
		foreach (GameObject ship in ships.ToList()) ship.GetComponent<Boat>().AddjustCurrentHealth(-10000, false);
		Host.Wait(2);
	}

	[Fact]
	public void AWinSavesLevelAndBestScoreAndNextOpensTheFollowingLevel()
	{
		Battle.Start(3, 4);
		Battle.WaitForPlayer();
		Sink(Battle.Teams.TeamB);
		GameMaster gm = Game.Get<GameMaster>();
		Assert.Equal(GameMaster.LevelState.Finshed, gm.levelState);
		Assert.True(Game.Shows("Victory"));
		// ScoresList is zero-based: index 3 holds level 4, which matches the PlayerLevel4 pref
		// checked below.
		int score = Game.Get<PlayerMaster>().ScoresList[3].Score;
		Assert.True(score > 0);
		Assert.Equal(4, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal(score, PlayerPrefs.GetInt("PlayerLevel4"));
		Assert.True(Game.Logged("Social: score " + score));
		Game.Tap("", "FBshare");
		Assert.True(Game.Logged("Facebook: would post to feed"));
		// FBnext must clear the old battle, leaving no ships and an empty grid once the level 5
		// setup opens.
		Game.Tap("", "FBnext");
		Assert.Equal(GameMaster.LevelState.StartLevel, gm.levelState);
		Assert.Equal(5, gm.PlayLevel);
		Assert.Empty(Battle.Teams.AllList);
		Assert.Empty(Battle.Grid);

		// Level 30 also has towers on team B, which are removed with one large hit. After this
		// win, FBnext leads to the lobby instead of another setup.
		Battle.Start(29, 30);
		Battle.WaitForPlayer();
		foreach (GameObject tower in Battle.Teams.TowerTeamB.ToList()) tower.GetComponent<Tower>().GetHitByPlayer(10000);
		Sink(Battle.Teams.TeamB);
		Game.Tap("", "FBnext");
		Assert.Equal(GameMaster.LevelState.Lobby, Game.Get<GameMaster>().levelState);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void ALossScoresNothingAndHomeAndReplayWork()
	{
		Battle.Start(3, 4);
		Battle.WaitForPlayer();
		Sink(Battle.Teams.TeamA);
		Assert.True(Game.Shows("Defeat"));
		Assert.True(Game.Shows("0", "FinshedScoreText"));
		Assert.False(Game.Shows("", "FBnext"));
		// After a loss the saved progress stays at 3.
		Assert.Equal(3, Game.Get<GameMaster>().Level);
		Game.Tap("", "FBreplay");
		Assert.Equal(GameMaster.LevelState.StartLevel, Game.Get<GameMaster>().levelState);
		Assert.Equal(4, Game.Get<GameMaster>().PlayLevel);
		Game.Tap("X", "Back");
		Assert.Equal(GameMaster.LevelState.Lobby, Game.Get<GameMaster>().levelState);
	}

	[Fact]
	public void TheScoreAddsHealthPercentShipsWavesKillsAndDamage()
	{
		Battle.Start(3, 4);
		Battle.WaitForPlayer();
		PlayerMaster pm = Game.Get<PlayerMaster>();
		// A stored best of 100000 is above anything this battle can earn, so Score must leave the
		// best and the PlayerLevel4 pref untouched.
		pm.ScoresList[3].Score = 100000;
		pm.curKilled = 2;
		pm.curDoneDamage = 30;
		Boat ship = Battle.Teams.TeamA[0].GetComponent<Boat>();
		pm.Score();
		// The expected total is the ship's current health, plus five times ProcentA, plus a fixed
		// 100, plus 40 for the two kills and 30 for the 30 damage set above.
		Assert.Equal(ship.curHealth + Game.Get<Interface>().ProcentA * 5 + 100 + 40 + 30, pm.curLevelPoints);
		Assert.Equal(100000, pm.ScoresList[3].Score);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerLevel4"));
	}

	[Fact]
	public void TheThirdCountedFailureOffersASkipThatSavesTheLevel()
	{
		Battle.Start(3, 4, 3);
		GameMaster gm = Game.Get<GameMaster>();
		PlayerMaster pm = Game.Get<PlayerMaster>();
		// The skip offer appears only after the third loss (i == 2). Each earlier loss is replayed
		// and given five seconds to set up.
		for (int i = 0; i < 3; i++)
		{
			Battle.WaitForPlayer();
			Sink(Battle.Teams.TeamA);
			Assert.Equal(i == 2, Game.Shows("Skip level?"));
			if (i < 2)
			{
				Game.Tap("", "FBreplay");
				Game.Tap("Start");
				Host.Wait(5);
			}
		}
		// A skip stores a score of 10 for level 4, raises progress to 4 and opens the setup of
		// level 5.
		Game.Tap("Skip");
		Assert.Equal(4, gm.Level);
		Assert.Equal(10, pm.ScoresList[3].Score);
		Assert.Equal(4, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal(5, gm.PlayLevel);
		Assert.Equal(GameMaster.LevelState.StartLevel, gm.levelState);

		Battle.Start(29, 30);
		Battle.WaitForPlayer();
		// With the attempt flag and two attempts set by hand, this single loss counts as the third
		// one. Skipping then keeps Level at 30 and returns to the lobby.
		Game.Get<PlayerMaster>().levelAttemp = true;
		Game.Get<PlayerMaster>().levelAttempts = 2;
		Sink(Battle.Teams.TeamA);
		Game.Tap("Skip");
		Assert.Equal(30, Game.Get<GameMaster>().Level);
		Assert.Equal(GameMaster.LevelState.Lobby, Game.Get<GameMaster>().levelState);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void AClearedWaveMovesTheFleetToANewMapAndPassingTheMinimumCounts()
	{
		Battle.Start(5, 5, 3);
		Assert.True(Game.Shows("Wave: 1/3"));
		Boat ship = Battle.Teams.TeamA[0].GetComponent<Boat>();
		// At 1 health the refill is visible: the next wave must start with the ship back at
		// maxHealth.
		ship.curHealth = 1;
		Sink(Battle.Teams.TeamB);
		Assert.Equal(GameMaster.LevelState.NextWave, Game.Get<GameMaster>().levelState);
		Host.Wait(6);
		Assert.Equal(GameMaster.LevelState.LevelPlaying, Game.Get<GameMaster>().levelState);
		Assert.Equal(ship.maxHealth, ship.curHealth);
		// On the new map, both the tiles and the camera are expected 28.5 further along x. The
		// ship must stand on the tile of its StartNumber.
		Assert.Equal(28.5f + 1.9f * 0, Battle.Grid[1].transform.position.x, 3);
		Assert.Equal(Battle.Grid[ship.StartNumber].transform.position, ship.transform.position);
		Assert.Equal(13.8f + 28.5f, Camera.main.transform.position.x, 3);
		Assert.NotEmpty(Battle.Teams.TeamB);
		Host.Frames(1);
		Assert.True(Game.Shows("Wave: 2/3"));
		// Once team B has the turn, the camera must still be on the new map.
		Battle.RunUntil(() => Battle.Teams.ActiveBoat.tag == "TeamB");
		Host.Wait(3);
		Assert.Equal(13.8f + 28.5f, Camera.main.transform.position.x, 3);

		Sink(Battle.Teams.TeamB);
		Host.Wait(6);
		Sink(Battle.Teams.TeamA);
		// Losing in wave 3 of a level already done shows Passed and keeps Level at 5. A replay
		// then restarts from wave 1.
		Assert.True(Game.Shows("Passed"));
		Assert.Equal(5, Game.Get<GameMaster>().Level);
		Game.Tap("", "FBreplay");
		Game.Tap("Start");
		Host.Wait(5);
		Assert.True(Game.Shows("Wave: 1/3"));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void EitherTheShipsOrTheCameraMayReportReadyFirst()
	{
		// The state stays at NextWave until both the camera and the ships have reported ready.
		Battle.Start(5, 5);
		GameMaster gm = Game.Get<GameMaster>();
		gm.levelState = GameMaster.LevelState.NextWave;
		gm.StartNextWaveCam();
		Assert.Equal(GameMaster.LevelState.NextWave, gm.levelState);
		gm.StartNextWaveBoat();
		Assert.Equal(GameMaster.LevelState.LevelPlaying, gm.levelState);
	}

	[Fact]
	public void ThePauseMenuContinuesOpensOptionsAndGoesHome()
	{
		Battle.Start(3, 4);
		Battle.WaitForPlayer();
		GameMaster gm = Game.Get<GameMaster>();
		Game.Tap("", "Lobby");
		Assert.Equal(GameMaster.LevelState.Pauze, gm.levelState);
		Game.Tap("Continue");
		Assert.Equal(GameMaster.LevelState.LevelPlaying, gm.levelState);
		// Continue must also restore Time.timeScale to 1.
		Assert.Equal(1f, Time.timeScale);
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Game.Tap("Options");
		Assert.True(Game.Shows("Music"));
		Game.Tap("Close");
		Assert.Equal(GameMaster.LevelState.LevelPlaying, gm.levelState);
		// Two Escapes, each given a frame, reach the quit dialog. After Cancel, Home returns to
		// the lobby with no ships left.
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Assert.True(Game.Shows("Are you sure?"));
		Game.Tap("Cancel");
		Game.Tap("Home");
		Assert.Equal(GameMaster.LevelState.Lobby, gm.levelState);
		Assert.Empty(Battle.Teams.AllList);
	}
}
