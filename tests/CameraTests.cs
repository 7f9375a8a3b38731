/*
 * Checks the camera and the music: the glide-in and start framing, drag panning clamped to bounds,
 * pinch zoom clamped between 5 and 11, a wider start on a 4:3 screen, and the hand-over between
 * the two tracks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CameraTests
{
	static Transform Cam { get { return Camera.main.transform; } }

	[Fact]
	public void TheCameraGlidesInThenPansAndZoomsWithinItsBoundsAndADragTapsNoTile()
	{
		Battle.Start(3, 4);
		Assert.Equal(new Vector3(9.5f, 9, -7.3f), Cam.position);
		Assert.Equal(8, Camera.main.orthographicSize);
		Battle.WaitForPlayer();
		Boat ship = Battle.Teams.ActiveBoat.GetComponent<Boat>();
		Vector3 p = Camera.main.WorldToScreenPoint(ship.transform.position);
		// A drag that starts on the ship pans the camera and does not count as a tap, so the ship
		// keeps its tile.
		Host.Drag(p.x, Screen.height - p.y, p.x - 200, Screen.height - p.y);
		Assert.True(Cam.position.x > 9.5f);
		Host.Wait(1);
		Assert.Equal(5, ship.StartNumber);
		// Two long drags each way push the camera to its bounds: x from 6 to 22, z from -13 to
		// -2.5, and y stays at 9.
		Host.Drag(100, 300, 1000, 100);
		Host.Drag(100, 300, 1000, 100);
		Assert.Equal(6, Cam.position.x, 3);
		Assert.Equal(-13, Cam.position.z, 3);
		Host.Drag(1000, 100, 100, 550);
		Host.Drag(1000, 100, 100, 550);
		Assert.Equal(22, Cam.position.x, 3);
		Assert.Equal(-2.5f, Cam.position.z, 3);
		Assert.Equal(9, Cam.position.y, 3);
		// Closing fingers zooms out to the limit of 11; spreading them zooms in to 5.
		Host.Pinch(500, 300, 400, 50);
		Assert.Equal(11, Camera.main.orthographicSize);
		Host.Pinch(500, 300, 50, 600);
		Assert.Equal(5, Camera.main.orthographicSize);
	}

	[Fact]
	public void AFourToThreeScreenStartsWiderAndMayZoomOutFurther()
	{
		Game.Start(null, 1024, 768);
		CameraControl control = Game.Get<GameMaster>().Camera.GetComponent<CameraControl>();
		// On a 4:3 screen the size is 9.5 and the limit is 12, against 8 and 11 on a 16:9 screen.
		Assert.Equal(9.5f, Camera.main.orthographicSize);
		Assert.Equal(12, control.MaxCameraOrtho);
	}

	[Fact]
	public void TheFirstTrackFadesInAndTheOtherTakesOverWhenItEnds()
	{
		Game.StartAt(1);
		CameraControl control = Game.Get<GameMaster>().Camera.GetComponent<CameraControl>();
		AudioSource one = control.Music1.GetComponent<AudioSource>(), two = control.Music2.GetComponent<AudioSource>();
		Assert.True(one.isPlaying && !two.isPlaying);
		Assert.True(one.time > 5 && one.volume > 0 && one.volume < 0.3f);
		// Jumps to 0.05 s before the clip ends, so the second track takes over within the 0.2 s
		// wait.
		one.time = one.clip.length - 0.05f;
		Host.Wait(0.2f);
		Assert.True(two.isPlaying && !one.enabled);
		Assert.True(two.time >= 5 && two.volume < 0.01f);
		control.MusicOnOff = false;
		Host.Frames(1);
		Assert.False(control.Music1.activeSelf || control.Music2.activeSelf);
	}
}
