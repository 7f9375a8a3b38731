/*
 * Holds ship sprite lists for teams A and B, each a base list plus right, top and bottom lists,
 * and keeps this object alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShipsSprites : MonoBehaviour {

	public List<Sprite> ShipSpriteListA = new List<Sprite>();
	public List<Sprite> ShipSpriteListARight = new List<Sprite>();
	public List<Sprite> ShipSpriteListATop = new List<Sprite>();
	public List<Sprite> ShipSpriteListABottom = new List<Sprite>();

	public List<Sprite> ShipSpriteListB = new List<Sprite>();
	public List<Sprite> ShipSpriteListBRight = new List<Sprite>();
	public List<Sprite> ShipSpriteListBTop = new List<Sprite>();
	public List<Sprite> ShipSpriteListBBottom = new List<Sprite>();

	void Awake(){
		DontDestroyOnLoad(gameObject);
	}
}
