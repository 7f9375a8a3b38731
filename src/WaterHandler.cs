using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the sea of the level: WaterList holds one sprite per water kind, indexed by
/// LevelInfo.Water.
/// </summary>
public class WaterHandler : MonoBehaviour {

	public List<Sprite> WaterList = new List<Sprite>();

	public void ChangeWater(int water){
		GetComponent<SpriteRenderer>().sprite = WaterList[water];
	}
}
