/*
 * On scene start, loads the Loadgame scene when no object tagged GameMaster exists; otherwise sets
 * up the lobby or a level.
 */
using UnityEngine;

public class SceneInfo : MonoBehaviour {

	GameObject GameMaster;

	public bool isLobby;

	void Awake () {
		GameMaster = GameObject.FindGameObjectWithTag("GameMaster");

		if(GameMaster == null){
			Application.LoadLevel("Loadgame");
		}else if(isLobby){
			GameMaster.GetComponent<GameMaster>().IsLobby();
		}else{
			GameMaster.GetComponent<GameMaster>().SetupLevel();
		}
	}
}
