/*
 * Checks the fleet setup screen opened for a level. It covers filling and emptying slots from the
 * ship picker, the info popup, refusing to start without a ship, wave paging and the start into a
 * battle. It also drives the ad counter through UnityAdsCall.CheckForAds. Picker gathers the ship
 * buttons from the draw list, and Slots reads the player's slot list live.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SetupTests
{
	static List<GUIItem> Picker()
	{
		GUIItem window = Game.Drawn("trans").First();
		// Picker items sit at or below the top of the "trans" window, share its height and are
		// styled Button or Locked.
		return Host.Drawn.Where(i => i.rect.y >= window.rect.y && i.rect.height == window.rect.height && (i.style == "Button" || i.style == "Locked")).ToList();
	}

	static List<SlotsInfo> Slots { get { return Game.Get<PlayerMaster>().SlotsList; } }

	[Fact]
	public void PickerFillsTheFirstFreeSlotCountsStockAndTheSlotsXReturnsIt()
	{
		Game.StartAt(3);
		Game.Open(4);
		GUIItem first = Picker()[0];
		// A drag that starts on a picker button must not fill any slot.
		Host.Drag(first.rect.x + 40, first.rect.center.y, Picker()[1].rect.center.x, first.rect.center.y);
		Host.Wait(1);
		Assert.All(Slots, s => Assert.Equal(0, s.ShipType));
		// The stock for level 4 comes from UnlockList index 3 of the first ship.
		int stock = Game.Get<Items>().ShipList[0].UnlockList[3].MaxQuantity;
		Assert.Equal("" + stock, Game.Drawn("TextQuantity")[0].text);
		// One tap more than the stock still fills only that many slots, leaves the count at 0 and
		// turns the button Locked.
		for (int i = 0; i < stock + 1; i++) Game.Tap(first);
		Assert.Equal(stock, Slots.Count(s => s.ShipType == Game.Get<Items>().ShipList[0].Index));
		Assert.Equal("0", Game.Drawn("TextQuantity")[0].text);
		Assert.Equal("Locked", Picker()[0].style);

		// Closing slot 0 returns one ship to stock, and the next ship picked goes into that first
		// free slot.
		Game.Tap(Game.Drawn("SlotClose")[0]);
		Assert.Equal(0, Slots[0].ShipType);
		Assert.Equal("1", Game.Drawn("TextQuantity")[0].text);
		Game.Tap(Picker()[1]);
		Assert.Equal(Game.Get<Items>().ShipList[1].Index, Slots[0].ShipType);
	}

	[Fact]
	public void InfoButtonShowsTheShipsStatsUntilTheNextTap()
	{
		Game.StartAt(3);
		Game.Open(4);
		Game.Tap(Game.Drawn("SlotInfo")[0]);
		Assert.True(Game.Get<Lobby>().ShipInfo);
		Assert.Contains(Host.Drawn, i => i.text == Game.Get<Items>().ShipList[0].Name);
		Host.Wait(0.6f);
		// The closing tap comes after a 0.6-second wait and is given two frames to take effect.
		Host.Tap(10, 10);
		Host.Frames(2);
		Assert.False(Game.Get<Lobby>().ShipInfo);
	}

	[Fact]
	public void StartWithNoShipIsRefusedAndTheXGoesBackToTheLobby()
	{
		Game.StartAt(3);
		Game.Open(4);
		Game.Tap("Start");
		Assert.True(Game.Logged("Select first a ship!"));
		Assert.Equal(GameMaster.LevelState.StartLevel, Game.Get<GameMaster>().levelState);
		Game.Tap("X", "Back");
		Assert.Equal(GameMaster.LevelState.Lobby, Game.Get<GameMaster>().levelState);
	}

	[Fact]
	public void MultiWaveLevelShowsEachWavesFleet()
	{
		Game.StartAt(5);
		Game.Open(5);
		Assert.True(Game.Shows("Wave 1/3"));
		Assert.Equal(8, Game.Get<LevelStatsInfo>().EnemyFleetList.Count);
		Game.Tap("", "LobbyFleetRight");
		Assert.True(Game.Shows("Wave 2/3"));
		Game.Tap("", "LobbyFleetLeft");
		Assert.True(Game.Shows("Wave 1/3"));
	}

	[Fact]
	public void StartWithAShipSetsTheWaterAndBuildsTheLevel()
	{
		Game.StartAt(3);
		Game.Open(4);
		Game.Tap(Picker()[0]);
		Game.Tap("Start");
		Host.Wait(1);
		GameMaster gm = Game.Get<GameMaster>();
		Assert.Equal(GameMaster.LevelState.LevelPlaying, gm.levelState);
		// Level 4 builds 151 grid tiles with the Water0 sprite and a single player ship.
		Assert.Equal(151, gm.Creator.GetComponent<CreateMap>().GridList.Count);
		Assert.Equal("Water0", gm.Water.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Single(Game.Get<Teams>().TeamA);
		Assert.NotEmpty(Game.Get<Teams>().TeamB);
	}

	[Fact]
	public void AnAdIsForcedAfterFiveChecksWithoutOneAndNeverThreeInARow()
	{
		Game.StartAt(0);
		UnityAdsCall ads = Game.Get<GameMaster>().Plugins.GetComponent<UnityAdsCall>();
		// Five checks show no ad and the sixth forces one. Time scale is back to 1 afterwards.
		for (int i = 0; i < 5; i++) ads.CheckForAds();
		Assert.False(Game.Logged("Ads: ad shown"));
		ads.CheckForAds();
		Assert.True(Game.Logged("Ads: ad shown"));
		Assert.Equal(1f, Time.timeScale);

		Game.Get<GameMaster>().Level = 5;
		List<bool> shown = new List<bool>();
		for (int i = 0; i < 200; i++)
		{
			int before = Host.Log.Count(l => l.StartsWith("Ads: ad shown"));
			ads.CheckForAds();
			shown.Add(Host.Log.Count(l => l.StartsWith("Ads: ad shown")) > before);
		}
		Assert.Contains(true, shown);
		// The range ends at 198 so that i + 2 stays inside the 200 results.
		Assert.DoesNotContain(Enumerable.Range(0, 198), i => shown[i] && shown[i + 1] && shown[i + 2]);
	}
}
