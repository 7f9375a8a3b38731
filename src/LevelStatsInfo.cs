using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level data: the 30 levels, the tower layouts and the bonus stock. BonusesList[0] is the stock
/// the HUD buttons spend during a level; BonusesList[1] is the start stock every level begins with.
/// </summary>
public class LevelStatsInfo : MonoBehaviour {

	public List<LevelInfo> LevelList;
	public List<EnemyFleetInfo> EnemyFleetList;
	public List<TowerTeamsInfo> TowerTeamsList;
	public List<BonusesInfo> BonusesList;

	public LevelStatsInfo () {
		LevelList = new List<LevelInfo>();
		EnemyFleetList = new List<EnemyFleetInfo>();
		TowerTeamsList = new List<TowerTeamsInfo>();
		BonusesList = new List<BonusesInfo>();
	}

	public void SetupBoneses(){
		BonusesInfo stock = BonusesList[0];
		BonusesInfo start = BonusesList[1];

		stock.CannonX1Turn = start.CannonX1Turn;
		stock.HealthX1Turn = start.HealthX1Turn;
		stock.DefenseX1Turn = start.DefenseX1Turn;
		stock.CannonX1Round = start.CannonX1Round;
		stock.DefenseX1Round = start.DefenseX1Round;
	}
}
/// <summary>
/// One level, looked up by Index (1..30). A level with MultipleWaves takes its enemies, towers,
/// islands and bonus cells from WaveList; otherwise from AIList and the settings here. A setting
/// of 0 means none (islands and bonus cells then fall back to setting 7).
/// </summary>
[System.Serializable]
public class LevelInfo {
	public int Index;
	public int MaxPlayerShips;
	public int StartEnemy;
	public int IslandSetting;
	public int BonusSetting;
	public int TowerSetting;
	public int Water;
	public bool Rain;
	public bool MultipleWaves;
	public int MultipleWaveMinimaal;
	public List<AIInfo> AIList;
	public List<WaveInfo> WaveList;

	public LevelInfo () {
		AIList = new List<AIInfo>();
		WaveList = new List<WaveInfo>();
	}
}
[System.Serializable]
public class WaveInfo {
	public int WaveTowerSetting;
	public int WaveIslandSetting;
	public int WaveBonusSetting;
	public List<AIInfo> AIList;

	public WaveInfo () {
		AIList = new List<AIInfo>();
	}
}
/// <summary>
/// One enemy ship: ShipType is an Items.ShipList Index, 0 an empty entry. ActiveBonus is the
/// Boat.AddBonus id it starts with (0 none).
/// </summary>
[System.Serializable]
public class AIInfo {
	public int ShipType;
	public int ActiveBonus;
}
[System.Serializable]
public class EnemyFleetInfo {
	public int ShipType;
}
[System.Serializable]
public class TowerTeamsInfo {
	public int Index;
	public List<TowerPlaceInfo> TowersAList;
	public List<TowerPlaceInfo> TowersBList;

	public TowerTeamsInfo () {
		TowersAList = new List<TowerPlaceInfo>();
		TowersBList = new List<TowerPlaceInfo>();
	}
}
/// <summary>
/// A tower of kind TowerType (a position in Items.TowerList) on tile TowerGrid.
/// </summary>
[System.Serializable]
public class TowerPlaceInfo {
	public int TowerType;
	public int TowerGrid;
}
[System.Serializable]
public class BonusesInfo {
	public int CannonX1Turn;
	public int HealthX1Turn;
	public int DefenseX1Turn;
	public int CannonX1Round;
	public int DefenseX1Round;
}
