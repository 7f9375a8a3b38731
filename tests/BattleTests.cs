/*
 * Plays levels through the Battle and Game helpers and checks what the game does. Each test begins
 * with a fresh game from Battle.Start, which resets the host, clears the prefs file and seeds
 * Random with 1, so a level lays out the same way on every run. Time moves only as the host runs
 * frames, and the helpers count 50 frames to a second. Tiles are addressed by number from 1 to 150
 * through Battle.Tile, and taps land where the camera shows a tile.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	[Fact]
	public void LevelStartBuildsTheMapAndSpawnsFleetsAndTowersOnTheirTiles()
	{
		Battle.Start(9, 10, 2);
		// Grid is indexed by tile number, so it has one entry more than the 150 tiles; the checks
		// below skip entry 0.
		Assert.Equal(151, Battle.Grid.Count);
		LevelInfo level = Game.Get<LevelStatsInfo>().LevelList.Find(l => l.Index == 10);
		Assert.Contains(Battle.Grid.Skip(1), g => g.GetComponent<GridItem>().gridState == GridItem.GridState.Wave);
		Assert.Contains(Battle.Grid.Skip(1), g => g.GetComponent<GridItem>().gridState == GridItem.GridState.Wirl);
		// The two ships picked from the picker are expected on start tiles 5 and 6.
		Assert.Equal(new[] { 5, 6 }, Battle.Teams.TeamA.Select(b => b.GetComponent<Boat>().StartNumber));
		// AIList entries whose ShipType is 0 are expected to spawn no ship.
		Assert.Equal(level.AIList.Count(a => a.ShipType != 0), Battle.Teams.TeamB.Count);
		Assert.NotEmpty(Battle.Teams.TowerTeamA);
		Assert.NotEmpty(Battle.Teams.TowerTeamB);
		foreach (GameObject unit in Battle.Teams.TeamA.Concat(Battle.Teams.TowerTeamB))
		{
			int tile = unit.GetComponent<Boat>() != null ? unit.GetComponent<Boat>().StartNumber : unit.GetComponent<Tower>().StartNumber;
			Assert.Same(unit, Battle.Tile(tile).BoatOnGrid);
		}
		// AllList is expected to be the four lists together, with no unit counted twice.
		Assert.Equal(Battle.Teams.TeamA.Count + Battle.Teams.TeamB.Count + Battle.Teams.TowerTeamA.Count + Battle.Teams.TowerTeamB.Count, Battle.Teams.AllList.Count);
	}

	[Fact]
	public void ThePlayerMovesToAReachableTileButNotOutOfReach()
	{
		Battle.Start(3, 4);
		Battle.WaitForPlayer();
		Boat ship = Battle.Teams.ActiveBoat.GetComponent<Boat>();
		// This is the first free tile above 100 that is not marked reachable, so tapping it must
		// leave the ship where it is.
		int far = Enumerable.Range(1, 150).First(n => !Battle.Tile(n).Active && Battle.Tile(n).BoatOnGrid == null && n > 100);
		Battle.TapTile(far);
		Host.Wait(1);
		Assert.Equal(5, ship.StartNumber);
		// A taken tile, here the ship's own, is refused even when the search lists it.
		Game.Get<GameMaster>().Creator.GetComponent<Pad>().SearchPad(5);
		Assert.True(Battle.Tile(5).canMove);
		// This is the highest-numbered free reachable tile; Wait(3) gives the move time to finish
		// before the ship is checked.
		int near = Enumerable.Range(1, 150).Last(n => Battle.Tile(n).Active && Battle.Tile(n).BoatOnGrid == null);
		Battle.TapTile(near);
		Host.Wait(3);
		Assert.Equal(near, ship.StartNumber);
		Assert.Same(ship.gameObject, Battle.Tile(near).BoatOnGrid);
		Assert.Null(Battle.Tile(5).BoatOnGrid);
		Assert.Equal(Battle.Grid[near].transform.position, ship.transform.position);
	}

	/// <summary>
	/// Gives the first enemy on a tile marked in range, but only while a player ship has the turn;
	/// otherwise it gives null.
	/// </summary>
	static Boat InRange()
	{
		if (Battle.Teams.ActiveBoat == null || Battle.Teams.ActiveBoat.tag != "TeamA") return null;
		return Battle.Teams.TeamB.Select(b => b.GetComponent<Boat>()).FirstOrDefault(b => Battle.Tile(b.StartNumber).Range);
	}

	[Fact]
	public void AnEnemyInRangeIsShotAndFiresBack()
	{
		Battle.Start(3, 4);
		Boat target = null;
		// For up to 10 turns, the ship moves to the free reachable tile nearest the first enemy.
		// It then runs up to 500 frames until an enemy is in range or the turn passes.
		for (int turn = 0; turn < 10 && target == null; turn++)
		{
			Battle.WaitForPlayer();
			target = InRange();
			if (target != null) break;
			Vector3 enemy = Battle.Teams.TeamB[0].transform.position;
			Battle.TapTile(Enumerable.Range(1, 150).Where(n => Battle.Tile(n).Active && Battle.Tile(n).BoatOnGrid == null).OrderBy(n => Vector3.Distance(Battle.Grid[n].transform.position, enemy)).First());
			Host.Wait(2);
			target = InRange();
			for (int i = 0; target == null && i < 500 && Battle.Teams.ActiveBoat.tag == "TeamA"; i++) Host.Frame();
		}
		Assert.NotNull(target);
		Boat attacker = Battle.Teams.ActiveBoat.GetComponent<Boat>();
		int before = target.curHealth, attackerBefore = attacker.curHealth;
		Battle.TapTile(target.StartNumber);
		Host.Wait(0.5f);
		Assert.True(Game.Logged("In Attack Range"));
		// The enemy fires back to its left with its own team's sprite.
		ShipsSprites sprites = GameObject.FindWithTag("ShipsSprites").GetComponent<ShipsSprites>();
		List<Sprite> shown = new List<Sprite>();
		// Records the target's sprite for 150 frames, which is 3 s. The check on target skips
		// frames after the ship has been destroyed.
		for (int i = 0; i < 150; i++, Host.Frame())
			if (target) shown.Add(target.Ship.GetComponent<SpriteRenderer>().sprite);
		Assert.Contains(sprites.ShipSpriteListBRight[target.ShipType], shown);
		Assert.DoesNotContain(sprites.ShipSpriteListARight[target.ShipType], shown);
		float defence = target.Defence + (Battle.Tile(target.StartNumber).gridState == GridItem.GridState.Wave ? target.WaveBonus : Battle.Tile(target.StartNumber).gridState == GridItem.GridState.Wirl ? target.WhirleBonus : 0);
		int damage = attacker.Damage;
		// Hits deal damage × 2d / (2d + defence), where d is the attacker's damage, and the result
		// is truncated. For example, with damage 10 and defence 20, 10 × 20 / 40 gives 5.
		Assert.Equal(before - (int)(damage * (damage * 2f / (damage * 2f + defence))), target.curHealth);
		Assert.True(attacker.curHealth < attackerBefore);
		Assert.True(Game.Get<PlayerMaster>().curDoneDamage > 0);
		Assert.True(Game.Get<Interface>().ProcentB < 100);
	}

	static float Gap(GameObject a, GameObject b) { return Vector3.Distance(a.transform.position, b.transform.position); }

	[Fact]
	public void TheQueueRunsThroughEveryUnitShowsTheNextTwoAndAnEnemyClosesIn()
	{
		Battle.Start(3, 4);
		Battle.WaitForPlayer();
		Teams teams = Battle.Teams;
		Assert.Same(teams.ActiveList[0].transform, teams.NextShip1);
		Assert.Same(teams.ActiveList[1].transform, teams.NextShip2);
		GameObject player = teams.TeamA[0];
		float before = teams.TeamB.Min(b => Gap(b, player));
		// Tapping the active ship's own tile ends its turn.
		Battle.TapTile(player.GetComponent<Boat>().StartNumber);
		Assert.True(Game.Logged("Go next!"));
		List<Transform> seen = new List<Transform>();
		// Notes each change of active unit for up to 3000 frames. It stops once the turn comes
		// back to the player after another unit, so one full round is seen.
		for (int i = 0; i < 3000 && seen.Count < teams.AllList.Count + 1; i++)
		{
			if (seen.Count == 0 || seen[seen.Count - 1] != teams.ActiveBoat) seen.Add(teams.ActiveBoat);
			Host.Frame();
			if (teams.ActiveBoat.tag == "TeamA" && seen.Count > 1) break;
		}
		// The round starts with the player's ship, so the order seen must be AllList's order.
		Assert.Equal(teams.AllList.Select(u => u.transform), seen);
		Assert.True(teams.TeamB.Min(b => Gap(b, player)) < before || player.GetComponent<Boat>().curHealth < player.GetComponent<Boat>().maxHealth);
	}

	[Fact]
	public void TowersShootAnOpposingShipInReachAndTakeHits()
	{
		Battle.Start(9, 10, 2);
		Teams teams = Battle.Teams;
		Tower enemyTower = teams.TowerTeamB[0].GetComponent<Tower>();
		Boat ship = teams.TeamA[0].GetComponent<Boat>();
		// Only the tile's BoatOnGrid is set, which puts the ship in the tower's reach without
		// moving it.
		enemyTower.TowerTargets[0].GetComponent<GridItem>().BoatOnGrid = ship.gameObject;
		Battle.RunUntil(() => Game.Logged(enemyTower.name + " Shot a player!"));
		Host.Wait(0.5f);
		Assert.True(ship.curHealth < ship.maxHealth);
		Host.Wait(1.5f);
		// Two seconds after the shot, the turn is expected to have moved on from the tower.
		Assert.NotSame(enemyTower.transform, teams.ActiveBoat);
		Assert.Equal(18, enemyTower.TowerTargets.Count);

		enemyTower.GetHitByPlayer(10);
		Assert.Equal(enemyTower.maxHealth - 10, enemyTower.curHealth);
		enemyTower.GetHitByPlayer(enemyTower.curHealth);
		Host.Frames(2);
		Assert.Equal(1, Game.Get<PlayerMaster>().TowerDestroyed);
		// A destroyed object compares equal to null, so this checks that the killing blow
		// destroyed the tower.
		Assert.True(enemyTower == null);
		Assert.True(Battle.Tile(114).BoatOnGrid == null);
	}

	[Fact]
	public void BonusButtonsShowFromTheirLevelAndSpendStockOnTheActiveShip()
	{
		Battle.Start(5, 6);
		Battle.WaitForPlayer();
		// At level 6 the cannon bonus is shown. The health bonus is not drawn at all, not even in
		// its locked style.
		Assert.True(Game.Shows("", "BonusCannonx1"));
		Assert.False(Game.Shows("", "BonusHealthx1") || Game.Shows("", "BonusHealthx1Locked"));
		BonusesInfo stock = Game.Get<LevelStatsInfo>().BonusesList[0];
		int cannons = stock.CannonX1Turn;
		Assert.True(Game.Shows("" + cannons, "BonusQualtity"));
		Boat ship = Battle.Teams.ActiveBoat.GetComponent<Boat>();
		Game.Tap("", "BonusCannonx1");
		Assert.Equal(cannons - 1, stock.CannonX1Turn);
		Assert.Equal(ship.Damage, ship.Attackbonus);
		Assert.True(ship.BonusSprite.activeSelf);
		// A second tap while a bonus is active spends nothing.
		Game.Tap("", "BonusCannonx1");
		Assert.Equal(cannons - 1, stock.CannonX1Turn);

		GUIItem button = Game.Find("", "BonusCannonx1");
		// A 0.5 s hold opens the bonus description instead of using the bonus.
		Host.Hold(button.rect.center.x, button.rect.center.y, 0.5f);
		Host.Frames(1);
		Assert.True(Game.Get<Interface>().ShowActiveBonus);

		Battle.Start(26, 27);
		Battle.WaitForPlayer();
		stock = Game.Get<LevelStatsInfo>().BonusesList[0];
		int rounds = stock.CannonX1Round;
		foreach (string[] bonus in new[] { new[] { "BonusHealthx1", "Heal your ship" }, new[] { "BonusDefensex1", "Defense 1 turn" }, new[] { "BonusDefensex1Round", "Defense hole round" }, new[] { "BonusCannonx1", "Attack 1 turn" }, new[] { "BonusCannonx1Round", "Attack hole round" } })
		{
			button = Game.Find("", bonus[0]);
			Host.Hold(button.rect.center.x, button.rect.center.y, 0.5f);
			Host.Frames(1);
			Assert.StartsWith(bonus[1], Game.Drawn("ActiveBonusWindow")[0].text);
			Host.Tap(900, 50);
			Host.Frames(2);
		}
		Assert.Equal(rounds, stock.CannonX1Round);
	}

	[Fact]
	public void AddBonusGivesOneAtATimeAndRoundBonusesLast()
	{
		Battle.Start(3, 4);
		Boat ship = Battle.Teams.TeamA[0].GetComponent<Boat>();
		int damage = ship.Damage, defence = (int)ship.Defence;
		ship.AddBonus(3);
		Assert.Equal(defence, ship.Defensebonus);
		// Bonus 1 is refused while bonus 3 is active, so Attackbonus stays 0.
		ship.AddBonus(1);
		Assert.Equal(0, ship.Attackbonus);
		ship.Defensebonus = 0;
		ship.BonusActive = false;
		ship.AddBonus(4);
		Assert.Equal(damage * 2, ship.Damage);
		Assert.True(ship.Round);
		ship.BonusActive = false;
		ship.AddBonus(5);
		Assert.Equal(defence, (int)ship.Defence);
		ship.curHealth = 1;
		// BonusActive was not cleared after bonus 5, so the heal is expected to leave health at 1.
		ship.AddBonus(2);
		Assert.Equal(1, ship.curHealth);
	}

	[Fact]
	public void DamageFallsWithDefenceAndTheTilesWaveOrWhirlBonus()
	{
		Battle.Start(3, 4);
		Boat ship = Battle.Teams.TeamA[0].GetComponent<Boat>();
		ship.Defence = 20;
		ship.WaveBonus = 20;
		ship.curHealth = ship.maxHealth = 100;
		ship.GetAttacked(10, Battle.Teams.TeamB[0]);
		Assert.Equal(95, ship.curHealth);
		Battle.Tile(ship.StartNumber).gridState = GridItem.GridState.Wave;
		ship.GetAttacked(10, Battle.Teams.TeamB[0]);
		// The wave bonus raises defence to 40: 10 × 20 / 60 ≈ 3.33, truncated to 3, takes 95 to
		// 92.
		Assert.Equal(92, ship.curHealth);
		ship.Defensebonus = 60;
		ship.CounterDamage(10);
		// Counter damage counts defence 20, wave 20 and Defensebonus 60: 10 × 20 / 120 ≈ 1.67,
		// truncated to 1. The bonus is then spent.
		Assert.Equal(91, ship.curHealth);
		Assert.Equal(0, ship.Defensebonus);

		Boat enemy = Battle.Teams.TeamB[0].GetComponent<Boat>();
		enemy.AddjustCurrentHealth(-10000, false);
		// An overkill is expected to keep the fleet percentage between 0 and 99.
		Assert.InRange(Game.Get<Interface>().ProcentB, 0, 99);
		ship.AddjustCurrentHealth(-ship.curHealth, false);
		Assert.True(ship.Dead);
	}

	[Fact]
	public void ALongPressShowsTheShipsValuesAndATapClosesThem()
	{
		Battle.Start(3, 4);
		Battle.WaitForPlayer();
		Boat ship = Battle.Teams.TeamA[0].GetComponent<Boat>();
		Vector3 p = Camera.main.WorldToScreenPoint(ship.transform.position);
		// Taps count y from the top, so the screen point's y is flipped.
		Host.Hold(p.x, Screen.height - p.y, 0.5f);
		Transform window = Game.Get<Interface>().ShipInfoWindow;
		Assert.True(window.gameObject.activeSelf);
		Assert.Equal(ship.Name, window.GetComponent<ShipObjectInfo>().Title.GetComponent<TextMesh>().text);
		Assert.Equal("" + ship.curHealth, window.GetComponent<ShipObjectInfo>().Health.GetComponent<TextMesh>().text);
		Assert.Equal("" + ship.RangeAttack, window.GetComponent<ShipObjectInfo>().Range.GetComponent<TextMesh>().text);
		Assert.Equal(5, ship.StartNumber);
		// While the info window is open, the first tap only closes it, so the ship stays on tile
		// 5.
		Battle.TapTile(Enumerable.Range(1, 150).Last(n => Battle.Tile(n).Active && Battle.Tile(n).BoatOnGrid == null));
		Host.Wait(3);
		Assert.False(window.gameObject.activeSelf);
		Assert.Equal(5, ship.StartNumber);
	}
}
