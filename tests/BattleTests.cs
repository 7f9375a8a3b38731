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
		Assert.Equal(151, Battle.Grid.Count);
		LevelInfo level = Game.Get<LevelStatsInfo>().LevelList.Find(l => l.Index == 10);
		Assert.Contains(Battle.Grid.Skip(1), g => g.GetComponent<GridItem>().gridState == GridItem.GridState.Wave);
		Assert.Contains(Battle.Grid.Skip(1), g => g.GetComponent<GridItem>().gridState == GridItem.GridState.Wirl);
		Assert.Equal(new[] { 5, 6 }, Battle.Teams.TeamA.Select(b => b.GetComponent<Boat>().StartNumber));
		Assert.Equal(level.AIList.Count(a => a.ShipType != 0), Battle.Teams.TeamB.Count);
		Assert.NotEmpty(Battle.Teams.TowerTeamA);
		Assert.NotEmpty(Battle.Teams.TowerTeamB);
		foreach (GameObject unit in Battle.Teams.TeamA.Concat(Battle.Teams.TowerTeamB))
		{
			int tile = unit.GetComponent<Boat>() != null ? unit.GetComponent<Boat>().StartNumber : unit.GetComponent<Tower>().StartNumber;
			Assert.Same(unit, Battle.Tile(tile).BoatOnGrid);
		}
		Assert.Equal(Battle.Teams.TeamA.Count + Battle.Teams.TeamB.Count + Battle.Teams.TowerTeamA.Count + Battle.Teams.TowerTeamB.Count, Battle.Teams.AllList.Count);
	}

	[Fact]
	public void ThePlayerMovesToAReachableTileButNotOutOfReach()
	{
		Battle.Start(3, 4);
		Battle.WaitForPlayer();
		Boat ship = Battle.Teams.ActiveBoat.GetComponent<Boat>();
		int far = Enumerable.Range(1, 150).First(n => !Battle.Tile(n).Active && Battle.Tile(n).BoatOnGrid == null && n > 100);
		Battle.TapTile(far);
		Host.Wait(1);
		Assert.Equal(5, ship.StartNumber);
		int near = Enumerable.Range(1, 150).Last(n => Battle.Tile(n).Active && Battle.Tile(n).BoatOnGrid == null);
		Battle.TapTile(near);
		Host.Wait(3);
		Assert.Equal(near, ship.StartNumber);
		Assert.Same(ship.gameObject, Battle.Tile(near).BoatOnGrid);
		Assert.Null(Battle.Tile(5).BoatOnGrid);
		Assert.Equal(Battle.Grid[near].transform.position, ship.transform.position);
	}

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
		Host.Wait(3);
		float defence = target.Defence + (Battle.Tile(target.StartNumber).gridState == GridItem.GridState.Wave ? target.WaveBonus : Battle.Tile(target.StartNumber).gridState == GridItem.GridState.Wirl ? target.WhirleBonus : 0);
		int damage = attacker.Damage;
		Assert.Equal(before - (int)(damage * (damage * 2f / (damage * 2f + defence))), target.curHealth);
		Assert.True(attacker.curHealth < attackerBefore);
		Assert.True(Game.Get<PlayerMaster>().curDoneDamage > 0);
		Assert.True(Game.Get<Interface>().ProcentB < 100);
	}
}
