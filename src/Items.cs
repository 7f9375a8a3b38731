using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ships and towers of the game.
/// </summary>
public class Items : MonoBehaviour {

	public List<ShipInfo> ShipList;
	public List<TowerInfo> TowerList;

	public Items () {
		ShipList = new List<ShipInfo>();
		TowerList = new List<TowerInfo>();
	}
}
/// <summary>
/// Index is the number slots and fleets use for this ship (0 means no ship); ShipType is its
/// position in the ShipsSprites lists. Quantity counts the ships placed in the fleet set-up,
/// UnlockList[level - 1] caps it per level.
/// </summary>
[System.Serializable]
public class ShipInfo {
	public enum Class{
		Heavy,
		Medium,
		Fast,
		Range
	}
	public int Index;
	public int ShipType;
	public ShipInfo.Class classState;
	public string Name;
	public Texture2D Icon;
	public Texture2D IconBlack;
	public int Health;
	public int Damage;
	public int Defence;
	public int Move;
	public int Range;
	public int AttackHeavy;
	public int AttackMedium;
	public int AttackFast;
	public int AttackRange;
	public int BonusWaves;
	public int BonusWhirle;
	public int Quantity;
	public List<UnlockInfo> UnlockList;

	public ShipInfo () {
		UnlockList = new List<UnlockInfo>();
	}
}
[System.Serializable]
public class UnlockInfo {
	public int MaxQuantity;
}
[System.Serializable]
public class TowerInfo {
	public string Name;
	public Texture2D Icon;
	public int Damage;
	public int Health;
	public int Range;
}
