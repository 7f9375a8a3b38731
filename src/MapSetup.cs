/*
 * Holds map configuration as data for the Unity inspector and serializer, with no behaviour of its
 * own. The MapSetup component keeps lists of island settings, bonus settings, combined map
 * settings and placed islands. Each settings class nests further lists of islands, bonus cells and
 * locked grids. Every constructor creates its lists empty, so code that adds entries never has to
 * test for null first.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSetup : MonoBehaviour {

	public Transform Waves;
	public Transform Wirle;
	public List<IslandSettingInfo> IslandSetting;
	public List<BonusSettingInfo> BonusSetting;
	public List<MapSettingInfo> MapSetting;
	public List<IslandInfo> IslandList;



	// Use this for initialization
	public MapSetup () {
		// Lists start empty here; Unity serialization can then replace them with the values stored
		// for the component.
		IslandSetting = new List<IslandSettingInfo>();
		BonusSetting = new List<BonusSettingInfo>();
		MapSetting = new List<MapSettingInfo>();
		IslandList = new List<IslandInfo>();
	}
	

}
[System.Serializable]
public class IslandSettingInfo {
	public int Index;
	public List<MapIslandsinfo> MapIslandsList;
	
	// Use this for initialization
	public IslandSettingInfo () {
		MapIslandsList = new List<MapIslandsinfo>();
	}
	
}
[System.Serializable]
public class BonusSettingInfo {
	public int Index;
	public List<MapBonusInfo> MapBonusList;
	
	// Use this for initialization
	public BonusSettingInfo () {
		MapBonusList = new List<MapBonusInfo>();
	}
	
}
[System.Serializable]
public class MapSettingInfo {
	public int Index;
	public List<MapIslandsinfo> MapIslandsList;
	public List<MapBonusInfo> MapBonusList;
	
	// Use this for initialization
	public MapSettingInfo () {
		MapIslandsList = new List<MapIslandsinfo>();
		MapBonusList = new List<MapBonusInfo>();
	}
	
}
[System.Serializable]
public class MapIslandsinfo {
	public int IslandIndex;
	public int GridNumber;
	public List<MapLockGrid> MapLockGridList;
	
	// Use this for initialization
	public MapIslandsinfo () {
		MapLockGridList = new List<MapLockGrid>();
	}
	
}
[System.Serializable]
public class MapLockGrid{
	public int gridlock;
}
[System.Serializable]
public class MapBonusInfo {
	/// <summary>
	/// The kind of bonus placed on the grid cell that GridNumber identifies in the same entry.
	/// </summary>
	public enum BonusState{
		Waves,
		LowWater,
		Wirle
	}
	public int GridNumber;
	public MapBonusInfo.BonusState Bonusstate;
	
	public MapBonusInfo () {
	}
	
}
[System.Serializable]
public class IslandInfo {
	public int Index;
	public Transform Island;
	public Vector3 Offset;

	public IslandInfo () {
	}
	
}
