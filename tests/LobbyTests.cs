/*
 * Checks the level lobby: which buttons open a setup, paging by swipe and arrow, the demo lock,
 * the quit dialog and settings that must survive a restart. Buttons are found by label and style.
 * LobbyButton, LobbyButtonLocked and LobbyButtonCompleet mark open, locked and done levels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	[Fact]
	public void DoneAndNextLevelsOpenTheirSetupButALockedOneDoesNothing()
	{
		Game.StartAt(3);
		Game.Tap("5", "LobbyButtonLocked");
		Assert.Equal(GameMaster.LevelState.Lobby, Game.Get<GameMaster>().levelState);
		Game.Tap("4", "LobbyButton");
		Assert.Equal(GameMaster.LevelState.StartLevel, Game.Get<GameMaster>().levelState);
		Assert.Equal(4, Game.Get<GameMaster>().PlayLevel);
		Assert.True(Game.Shows("Level 4"));
	}

	[Fact]
	public void SwipesAndArrowsMoveAcrossTheThreePagesAndSnap()
	{
		Game.StartAt(3);
		// A rightward drag on the first page must leave the lobby open.
		Host.Drag(200, 230, 600, 230);
		Host.Wait(2);
		Assert.Equal(GameMaster.LevelState.Lobby, Game.Get<GameMaster>().levelState);
		Game.Tap("", "ArrowRight");
		Host.Wait(2);
		Assert.True(Game.Shows("11", "LobbyButtonLocked"));
		Assert.False(Game.Shows("1", "LobbyButtonCompleet"));
		// A 200-pixel drag snaps back to the same page, while a 500-pixel drag turns it.
		Host.Drag(300, 300, 500, 300);
		Host.Wait(2);
		Assert.True(Game.Shows("11", "LobbyButtonLocked"));
		Host.Drag(800, 300, 300, 300);
		Host.Wait(2);
		Assert.True(Game.Shows("21", "LobbyButtonLocked"));
		Game.Tap("", "ArrowLeft");
		Host.Wait(2);
		Assert.True(Game.Shows("11", "LobbyButtonLocked"));
		Host.Drag(300, 300, 800, 300);
		Host.Wait(2);
		Assert.True(Game.Shows("1", "LobbyButtonCompleet"));
	}

	[Fact]
	public void DemoLocksLevelsPastItsMaximumAndShowsTheBanner()
	{
		Game.StartAt(5);
		// A demolevelmax of 2 locks level 3 even though progress is 5. One frame lets the lobby
		// redraw with the banner.
		Game.Get<GameMaster>().demo = true;
		Game.Get<GameMaster>().demolevelmax = 2;
		Host.Frames(1);
		Assert.True(Game.Shows("10 level demo version"));
		Game.Tap("3", "LobbyButtonLocked");
		Assert.Equal(GameMaster.LevelState.Lobby, Game.Get<GameMaster>().levelState);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogAndQuitEndsTheGame()
	{
		Game.StartAt(1);
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Assert.True(Game.Shows("Are you sure?"));
		Game.Tap("Cancel");
		Assert.False(Game.Shows("Are you sure?"));
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Game.Tap("Quit");
		Assert.True(Host.Quit);
	}

	[Fact]
	public void SettingsAreSavedAndReadBackAtTheNextStart()
	{
		Game.StartAt(1);
		Game.Tap("", "OptionsButton");
		Assert.Equal(GameMaster.LevelState.Settings, Game.Get<GameMaster>().levelState);
		// Taps every checkbox once, whether checked or not, so each setting flips.
		foreach (GUIItem box in Game.Drawn("CheckboxCheck").Concat(Game.Drawn("Checkbox")).ToList()) Game.Tap(box);
		PlayerMaster pm = Game.Get<PlayerMaster>();
		Assert.True(pm.SoundEffect && pm.Music && pm.Aliasing && !pm.Everyplay && pm.FaceCam);
		// MusicOnOff on the camera reads false while the Music setting is true.
		Assert.False(Game.Get<GameMaster>().Camera.GetComponent<CameraControl>().MusicOnOff);
		Game.Tap("Close");
		Assert.Equal(GameMaster.LevelState.Lobby, Game.Get<GameMaster>().levelState);

		// Restarts with the saved prefs kept, so every value must come back from storage.
		Game.Start(null, keep: true);
		pm = Game.Get<PlayerMaster>();
		Assert.True(pm.SoundEffect && pm.Music && pm.Aliasing && !pm.Everyplay && pm.FaceCam);
		Assert.Equal(0, QualitySettings.antiAliasing);
		Assert.True(Game.Get<EveryplayHandler>().recordingPermissionGranted);
	}
}
