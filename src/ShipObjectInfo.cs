/*
 * Holds the title and stat display objects of one ship entry.
 */
using UnityEngine;

public class ShipObjectInfo : MonoBehaviour {

	public GameObject Title;
	public GameObject Health;
	public GameObject Damage;
	public GameObject Defense;
	public GameObject Range; 

}
