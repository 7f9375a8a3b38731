/*
 * Checks the first screen after launch. A fresh save goes to the level 1 setup with the tutorial.
 * Saved progress opens the lobby with levels, scores and settings read from PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartGoesToLevelOneSetupWithTheTutorial()
	{
		Game.Start();
		Assert.Equal(GameMaster.LevelState.StartLevel, Game.Get<GameMaster>().levelState);
		Assert.Equal(1, Game.Get<GameMaster>().PlayLevel);
		Assert.True(Game.Shows("Level 1"));
		Assert.Contains(Host.Drawn, i => i.style == "TutorialText" && i.text.StartsWith("Ahoy Admiral"));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void SavedProgressShowsTheLobbyWithLevelsScoresAndSettings()
	{
		Game.Start(new Dictionary<string, int> { { "PlayerLevel", 3 }, { "PlayerLevel1", 500 }, { "PlayerLevel2", 300 }, { "PlayerTutCompleet", 6 }, { "Music", 1 }, { "Aliasing", 0 }, { "Everyplay", 1 } });
		Assert.Equal(GameMaster.LevelState.Lobby, Game.Get<GameMaster>().levelState);
		// ScoreBox shows the sum of the saved level scores: 500 + 300 = 800.
		Assert.True(Game.Shows("800", "ScoreBox"));
		Assert.True(Game.Shows("3", "LobbyButtonCompleet"));
		Assert.True(Game.Shows("500", "ScoreInButton"));
		Assert.True(Game.Shows("4", "LobbyButton"));
		Assert.True(Game.Shows("5", "LobbyButtonLocked"));
		Assert.Equal(10, Host.Drawn.Count(i => i.style.StartsWith("LobbyButton")));
		PlayerMaster pm = Game.Get<PlayerMaster>();
		// Music 1 gives Music true and Aliasing 0 gives Aliasing true with antiAliasing 0.
		// Everyplay 1 gives Everyplay false, and a missing SoundEffect key gives false.
		Assert.True(pm.Music && pm.Aliasing && !pm.Everyplay && !pm.SoundEffect);
		Assert.False(Game.Get<GameMaster>().Camera.GetComponent<CameraControl>().MusicOnOff);
		Assert.Equal(0, QualitySettings.antiAliasing);
		Assert.Equal(6, Game.Get<Tutorial>().TutCompleet);
	}
}
