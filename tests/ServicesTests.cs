/*
 * Checks what the game reports to outside services: Play Games sign-in, achievement progress, the
 * leaderboard score, Facebook requests, Everyplay recording and ads. Most assertions search
 * Host.Log for the service lines. A few read the PlayerPrefs counters that the reports are built
 * from.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void APlayedLevelReportsShotsSunkShipsAndTheScoreAndTheLobbyShowsTheLists()
	{
		Game.Start(new Dictionary<string, int> { { "PlayerLevel", 3 }, { "PlayerTutCompleet", 6 }, { "PlayerShotsFired", 19 }, { "PlayerShipDestroyed", 1 } });
		Assert.True(Game.Logged("PlayGames: "));
		Assert.True(Game.Logged("Social: signed in"));
		Game.Open(4);
		GUIItem window = Game.Drawn("trans").First();
		// The first ship button in the picker row is the one whose top y matches the window's.
		Game.Tap(Host.Drawn.First(b => b.style == "Button" && b.rect.y == window.rect.y));
		Game.Tap("Start");
		Host.Wait(5);
		// Points the first ship at an enemy with a tiny attack timer, so a shot fires within the
		// one second waited.
		Battle.Teams.TeamA[0].GetComponent<Boat>().AttackDir.GetComponent<BoatAttackDir>().AttackTarget = Battle.Teams.TeamB[0];
		Battle.Teams.TeamA[0].GetComponent<Boat>().AttackDir.GetComponent<BoatAttackDir>().isCounter = true;
		Battle.Teams.TeamA[0].GetComponent<Boat>().AttackDir.GetComponent<BoatAttackDir>().TimerAttack = 0.01f;
		Host.Wait(1);
		// The 19 saved shots plus this one give 20, and the achievement reports progress 20.
		Assert.Equal(20, PlayerPrefs.GetInt("PlayerShotsFired"));
		Assert.True(Game.Logged("Social: achievement ACHIEVEMENT_ID_SHOT_FIRED_100 progress 20"));
		foreach (GameObject ship in Battle.Teams.TeamB.ToList()) ship.GetComponent<Boat>().AddjustCurrentHealth(-10000, false);
		Host.Wait(2);
		// The expected count is the one saved sunk ship plus every level 4 enemy whose ShipType is
		// not 0.
		Assert.Equal(1 + Game.Get<LevelStatsInfo>().LevelList[3].AIList.Count(a => a.ShipType != 0), PlayerPrefs.GetInt("PlayerShipDestroyed"));
		Assert.True(Game.Logged("Social: score " + Game.Get<PlayerMaster>().TotalScorePoints));
		Game.Tap("", "FBhome");
		Game.Tap("", "ButtonArchie");
		Assert.Contains(Host.Log, l => l.StartsWith("Social: achievements ") && l.Contains("SHOT_FIRED_100 20%"));
		Game.Tap("", "ButtonLeaderboard");
		Assert.Contains(Host.Log, l => l.StartsWith("Social: leaderboard ") && l.Contains("" + Game.Get<PlayerMaster>().TotalScorePoints));
	}

	[Fact]
	public void OnlyMilestoneCountsReportAndSignInCatchesUpEarnedTiers()
	{
		Game.Start(new Dictionary<string, int> { { "PlayerLevel", 12 }, { "PlayerTutCompleet", 6 } });
		// Starting at progress 12 catches up on tiers already earned. It reports REACH_LEVEL_10
		// exactly once and stores PlayerArchLevel 2.
		Assert.True(Game.Logged("ACHIEVEMENT_ID_FIRST_BATTLE progress 100"));
		Assert.True(Game.Logged("progress 100") && Host.Log.Count(l => l.Contains("REACH_LEVEL_10")) == 1);
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerArchLevel"));
		PlayerMaster pm = Game.Get<PlayerMaster>();
		int reports = Host.Log.Count(l => l.StartsWith("Social: achievement"));
		// Two calls take the count from 2 to 4, and only the second one produces a report.
		pm.ShipDestroyed = 2;
		pm.ArchiefShipsDestroyed();
		Assert.Equal(reports, Host.Log.Count(l => l.StartsWith("Social: achievement")));
		pm.ArchiefShipsDestroyed();
		Assert.True(Game.Logged("progress 40"));
		Assert.Equal(4, PlayerPrefs.GetInt("PlayerShipDestroyed"));

		// With tier 2 already stored, a new start must not report REACH_LEVEL_10 again.
		Game.Start(new Dictionary<string, int> { { "PlayerLevel", 12 }, { "PlayerTutCompleet", 6 }, { "PlayerArchLevel", 2 } }, keep: true);
		Assert.False(Game.Logged("REACH_LEVEL_10"));
	}

	[Fact]
	public void FacebookSignsInThenSendsTheInviteThatWasAskedFor()
	{
		Game.StartAt(3);
		// When not signed in, the invite first signs in and then sends the app request, with no
		// feed post.
		Game.Tap("", "ButtonInvites");
		Assert.True(Game.Logged("Facebook: signed in"));
		Assert.True(Game.Logged("Facebook: would send app request"));
		Assert.False(Game.Logged("Facebook: would post to feed"));
	}

	[Fact]
	public void RecordingStartsPausesResumesAndStopPlaysItBackWithItsLevelAndScore()
	{
		Battle.Start(3, 4, 1, "FaceCam");
		EveryplayHandler rec = Game.Get<EveryplayHandler>();
		Assert.True(rec.canRecord);
		Game.Tap("", "RecStart");
		Assert.True(Game.Logged("Everyplay: face camera session started"));
		Assert.False(rec.isRecording);
		// Recording is still off right after RecStart and on after 0.6 seconds.
		Host.Wait(0.6f);
		Assert.True(rec.isRecording);
		// RecRecord pauses a running recording, and RecContinue resumes it.
		Game.Tap("", "RecRecord");
		Assert.True(rec.isPaused);
		Game.Tap("", "RecContinue");
		Assert.False(rec.isPaused);
		Game.Tap("", "RecRecord");
		Game.Tap("", "RecStop");
		Assert.False(rec.isRecording);
		// Stopping tags the clip with the played level, 4, and plays it back.
		Assert.True(Game.Logged("Everyplay: metadata level = 4"));
		Assert.True(Game.Logged("Everyplay: playing the last recording"));

		rec.ShowSharingModal();
		// The status label is the first child with a GUIText, and its text changes about two
		// seconds later.
		GUIText label = Enumerable.Range(0, rec.transform.childCount).Select(i => rec.transform.GetChild(i).GetComponent<GUIText>()).First(g => g != null);
		Assert.Equal("Upload 1 completed.", label.text);
		Host.Wait(2.2f);
		Assert.Equal("Not uploading", label.text);
	}

	[Fact]
	public void TheDevButtonSkipsAWaveAndTheTestKeysShowAnAdAndLogTowerSearches()
	{
		Battle.Start(9, 10);
		GameMaster gm = Game.Get<GameMaster>();
		// The U key forces an ad, and the T key logs a tower's grid numbers.
		Host.Key(KeyCode.U);
		Assert.True(Game.Logged("Ads: ad shown"));
		Host.Key(KeyCode.T);
		Assert.True(Game.Logged(Battle.Teams.TowerTeamB[0].name + " gridnummers: 18"));
		Battle.Start(5, 5);
		gm = Game.Get<GameMaster>();
		// With dev on, tapping OptionText ends wave 1 and moves the state to NextWave.
		gm.dev = true;
		Host.Frames(1);
		Game.Tap("", "OptionText");
		Assert.True(Game.Logged("NextWave is NR: 1"));
		Assert.Equal(GameMaster.LevelState.NextWave, gm.levelState);
	}
}
