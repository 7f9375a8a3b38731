/*
 * Component that only holds an assignable GameMaster object reference.
 */
using UnityEngine;

public class GooglePlayServices : MonoBehaviour {

	public GameObject GameMaster;
}
