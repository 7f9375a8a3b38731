/*
 * Runs the turn order of a battle between two sides, where each side has ships and towers. StartUp
 * copies every unit into AllList and the units that act this round into ActiveList, then calls
 * Next. Next takes the head of ActiveList as ActiveBoat and refills ActiveList from AllList once
 * the last unit is taken. Every frame, Update drops destroyed entries from all six lists, ends the
 * level when one side is empty, and calls Next when TimerAttack runs out. Reset clears everything,
 * and PrepareForNextWave keeps only the TeamA ships between waves.
 */
using UnityEngine;
using System.Collections.Generic;

public class Teams : MonoBehaviour {
	
	public List<GameObject> TeamA;
	public List<GameObject> TeamB;
	public List<GameObject> TowerTeamA;
	public List<GameObject> TowerTeamB;
	
	/// <summary>
	/// AllList holds every unit in turn order. ActiveList holds the units still to act in the
	/// current round, and Next consumes it from the front.
	/// </summary>
	public List<GameObject> AllList;
	public List<GameObject> ActiveList;
	
	public bool TurnTeam;
	
	public Transform ActiveBoat;
	public int next;
	public int towernext;
	public bool towerturn;
	
	/// <summary>
	/// Countdown in seconds to the next turn. Zero means idle, and Next runs only when a positive
	/// value drops below zero.
	/// </summary>
	public float TimerAttack;
	
	/// <summary>
	/// Preview of the two units that act after ActiveBoat, filled at the end of Next.
	/// </summary>
	public Transform NextShip1;
	public Transform NextShip2;
	
	public bool LevelStart = false;
	public bool LevelStop = false;
	
	/// <summary>
	/// Both start true only on single-wave levels that hold back ships at the start. While
	/// FirstTurnMove is true, an enemy turn does not move the camera to the middle. The first
	/// player turn clears both flags.
	/// </summary>
	private bool FirstTurnMove;
	private bool WaitForCamMove;

	/// <summary>
	/// Summed health of each side's ships and towers, turned into interface percentages by
	/// MaxHealthStats and UpdateHealthStats.
	/// </summary>
	public int CurHealthA;
	public int MaxHealthA;
	
	public int CurHealthB;
	public int MaxHealthB;

	/// <summary>
	/// Destroys every unit in all six lists and returns the turn state to its pre-level values. The
	/// lists overlap, so the same object can be passed to Destroy more than once.
	/// </summary>
	public void Reset(){
		for(int r = 0; r < TeamA.Count; r++){
			if(TeamA[r] != null){
				Destroy(TeamA[r]);
			}	
		}
		for(int r = 0; r < TeamB.Count; r++){
			if(TeamB[r] != null){
				Destroy(TeamB[r]);
			}	
		}
		for(int r = 0; r < TowerTeamA.Count; r++){
			if(TowerTeamA[r] != null){
				Destroy(TowerTeamA[r]);
			}	
		}
		for(int r = 0; r < TowerTeamB.Count; r++){
			if(TowerTeamB[r] != null){
				Destroy(TowerTeamB[r]);
			}	
		}
		for(int r = 0; r < AllList.Count; r++){
			if(AllList[r] != null){
				Destroy(AllList[r]);
			}	
		}
		for(int r = 0; r < ActiveList.Count; r++){
			if(ActiveList[r] != null){
				Destroy(ActiveList[r]);
			}	
		}
		ActiveBoat = null;
		NextShip1 = null;
		NextShip2 = null;
		LevelStart = false;
		LevelStop = false;

		TurnTeam = false;

		FirstTurnMove = false;
		WaitForCamMove = false;
		
		TeamA.Clear();
		TeamB.Clear();
		TowerTeamA.Clear();
		TowerTeamB.Clear();
		AllList.Clear();
		ActiveList.Clear();
		
		TimerAttack = 0;
		next = 0;
	}
	/// <summary>
	/// Destroys the enemy ships and both sides' towers but keeps TeamA's ships. Each kept ship gets
	/// full health and a new start number.
	/// </summary>
	public void PrepareForNextWave(){
		//Remove enemies
		for(int r = 0; r < TeamB.Count; r++){
			if(TeamB[r] != null){
				Destroy(TeamB[r]);
			}	
		}
		
		for(int r = 0; r < TowerTeamA.Count; r++){
			if(TowerTeamA[r] != null){
				Destroy(TowerTeamA[r]);
			}	
		}
		
		for(int r = 0; r < TowerTeamB.Count; r++){
			if(TowerTeamB[r] != null){
				Destroy(TowerTeamB[r]);
			}	
		}
		
		TeamB.Clear();
		TowerTeamA.Clear();
		TowerTeamB.Clear();
		AllList.Clear();
		ActiveList.Clear();
		
		//Reset Playerships
		int extraNumber = 0;
		for(int i = 0; i < TeamA.Count; i++){
			if(TeamA[i] != null){
				TeamA[i].GetComponent<Boat>().curHealth = TeamA[i].GetComponent<Boat>().maxHealth;
				// The base start number falls as the team grows: 1–2 ships start at 5, 3–4 at 4,
				// 5–6 at 3, and 7–8 at 2. With three ships, for example, they get 4, 5 and 6. A
				// team of more than 8 keeps its old numbers.
				if(TeamA.Count == 2 || TeamA.Count == 1){
					TeamA[i].GetComponent<Boat>().StartNumber = 5 + extraNumber;
				}else if(TeamA.Count == 4 || TeamA.Count == 3){
					TeamA[i].GetComponent<Boat>().StartNumber = 4 + extraNumber;
				}else if(TeamA.Count == 6 || TeamA.Count == 5){
					TeamA[i].GetComponent<Boat>().StartNumber = 3 + extraNumber;
				}else if(TeamA.Count == 8 || TeamA.Count == 7){
					TeamA[i].GetComponent<Boat>().StartNumber = 2 + extraNumber;
				}
				// The offset only grows for non-null ships, but PrepareNextWave gets the raw list
				// index i.
				extraNumber++;
				TeamA[i].GetComponent<Boat>().PrepareNextWave(i);
			}	
		}
		ActiveBoat = null;
		NextShip1 = null;
		NextShip2 = null;
		LevelStart = false;
		LevelStop = false;

		TurnTeam = false;

		FirstTurnMove = false;
		WaitForCamMove = false;
		TeamB.Clear();
		TimerAttack = 0;
		next = 0;
	}
	
	void Update () {
		
		// Nothing runs before StartUp sets LevelStart, or after a win or loss sets LevelStop.
		if(LevelStop || !LevelStart){
			return;
		}
		
		// Destroyed objects compare equal to null in Unity. The i-- after RemoveAt makes sure the
		// element that slides into slot i is checked too.
		for(int i = 0; i < TeamA.Count; i++){
			if(TeamA[i] == null){
				TeamA.RemoveAt(i);
				i--;
			}	
		}
		for(int i = 0; i < TeamB.Count; i++){
			if(TeamB[i] == null){
				TeamB.RemoveAt(i);
				i--;
			}	
		}
		for(int i = 0; i < TowerTeamA.Count; i++){
			if(TowerTeamA[i] == null){
				TowerTeamA.RemoveAt(i);
				i--;
			}	
		}
		for(int i = 0; i < TowerTeamB.Count; i++){
			if(TowerTeamB[i] == null){
				TowerTeamB.RemoveAt(i);
				i--;
			}	
		}
		
		for(int i = 0; i < AllList.Count; i++){
			if(AllList[i] == null){
				AllList.RemoveAt(i);
				i--;
			}	
		}
		for(int i = 0; i < ActiveList.Count; i++){
			if(ActiveList[i] == null){
				ActiveList.RemoveAt(i);
				i--;
			}	
		}
		
		// A loss: the player has no ships left. The timer code below still runs this frame, and
		// later frames return at the guard.
		if(TeamA.Count == 0){	
			//Loose
			LevelStop = true;	//StopGame	

			GameMaster gm = GetComponent<GameMaster>();
			LevelStatsInfo lsi = GetComponent<LevelStatsInfo>();	
			// Only the first LevelInfo whose Index matches the level being played is used.
			List<LevelInfo> levelInfo = lsi.LevelList.FindAll( delegate(LevelInfo ab) {
				return ab.Index == (gm.PlayLevel);
			});
			if(!levelInfo[0].MultipleWaves){
				GetComponent<GameMaster>().Finished(0);
			}else if(levelInfo[0].MultipleWaves){
				// On a multi-wave level, losing after passing the minimum wave gives result 2
				// instead of 0.
				if(levelInfo[0].MultipleWaveMinimaal < GetComponent<Interface>().CurWave){
					GetComponent<GameMaster>().Finished(2);
				}else{
					GetComponent<GameMaster>().Finished(0);
				}
			}
			
		}else if(TeamB.Count == 0 && TowerTeamB.Count == 0){ 
			//Win
			LevelStop = true;	//StopGame
			GameMaster gm = GetComponent<GameMaster>();
			LevelStatsInfo lsi = GetComponent<LevelStatsInfo>();	
			List<LevelInfo> levelInfo = lsi.LevelList.FindAll( delegate(LevelInfo ab) {
				return ab.Index == (gm.PlayLevel);
			});
			// A win needs both the enemy ships and the enemy towers gone. A single-wave level
			// finishes with 1, and a multi-wave level moves to the next wave.
			if(!levelInfo[0].MultipleWaves){
				GetComponent<GameMaster>().Finished(1);
			}else if(levelInfo[0].MultipleWaves){
				// The win check repeats every frame until LevelStop is read, so NextWave is not
				// started twice once the state is already NextWave.
				if(GetComponent<GameMaster>().levelState != GameMaster.LevelState.NextWave){
					GetComponent<GameMaster>().NextWave();
				}
			}
		}
			
		// Example: with TimerAttack at 0.05 and a deltaTime of 0.1, the value becomes −0.05. It is
		// then clamped to 0 and the next unit takes its turn.
		if(TimerAttack > 0){
			TimerAttack -= Time.deltaTime;
		}
		
		if(TimerAttack < 0){
			TimerAttack = 0;
			
			Next();
		}
		
	}
	public void StartUp(int level){
		LevelStart = true;
		
			GameMaster gm = GetComponent<GameMaster>();
			LevelStatsInfo lsi = GetComponent<LevelStatsInfo>();	
			List<LevelInfo> levelInfo = lsi.LevelList.FindAll( delegate(LevelInfo ab) {
				return ab.Index == (gm.PlayLevel);
			});
		
		bool enemiesmore = false;
		int enemyminimal = 0;
		// Only on single-wave levels with StartEnemy above 0: AI entries with ShipType above 0 are
		// counted and compared with StartEnemy.
		if(!levelInfo[0].MultipleWaves){
			if(levelInfo[0].StartEnemy > 0){
				List<AIInfo> AiInfo = levelInfo[0].AIList.FindAll( delegate(AIInfo ab) {
					return ab.ShipType > 0;
			});
			
			
			
			Debug.Log("" + levelInfo[0].StartEnemy + " / "+ AiInfo.Count.ToString());
			
			if(AiInfo.Count == levelInfo[0].StartEnemy){
				enemiesmore = true;
				FirstTurnMove = true;
				WaitForCamMove = true;
			}else if(AiInfo.Count > levelInfo[0].StartEnemy){
				enemiesmore = true;
				enemyminimal = AiInfo.Count - levelInfo[0].StartEnemy;
				FirstTurnMove = true;
				WaitForCamMove = true;
			}
		}
		}
		
		
		// Sets the order of play: player ships, enemy ships, player towers, then enemy towers.
		// Towers are always in the first round.
		for(int i = 0; i < TeamA.Count; i++){
			if(!enemiesmore){
				ActiveList.Add(TeamA[i].gameObject);
			}
			AllList.Add(TeamA[i].gameObject);
		}
		for(int i = 0; i < TeamB.Count; i++){
			if(enemyminimal == 0){
				ActiveList.Add(TeamB[i].gameObject);
			}else enemyminimal--;
			AllList.Add(TeamB[i].gameObject);
		}
		for(int i = 0; i < TowerTeamA.Count; i++){
			ActiveList.Add(TowerTeamA[i].gameObject);
			AllList.Add(TowerTeamA[i].gameObject);
		}
		for(int i = 0; i < TowerTeamB.Count; i++){
			ActiveList.Add(TowerTeamB[i].gameObject);
			AllList.Add(TowerTeamB[i].gameObject);
		}
		// Next runs before the health totals are set, so the first unit is chosen from the
		// ActiveList built above.
		Next();
		MaxHealthStats();
	}
	
	public void Next(){
		// Hides the marker above the ship whose turn just ended. Towers have no Boat, so they are
		// skipped.
		if(ActiveBoat != null && (ActiveBoat.tag == "TeamA" || ActiveBoat.tag == "TeamB")){
			ActiveBoat.GetComponent<Boat>().ActivePointer.SetActive(false);
		}
		
		if(ActiveList.Count > 0){
			Debug.Log("Helloooo");
			// Taking the last unit ends the round, and ActiveList is refilled with every unit from
			// AllList. The unit just chosen is therefore also queued again for the next round.
			if(ActiveList.Count == 1){
				ActiveBoat = ActiveList[0].transform;
				ActiveList.Clear();
				for(int i = 0; i < AllList.Count; i++){
					ActiveList.Add(AllList[i].gameObject);
				}
			}else{
				ActiveBoat = ActiveList[0].transform;
				ActiveList.RemoveAt(0);
			}
			
			// Clears the previous unit's attack-range highlights before the new unit starts.
			PadAttackRange pad = GetComponent<GameMaster>().Creator.GetComponent<PadAttackRange>();
			for(int i = 0; i < pad.ListAttack.Count; i++){
				for(int j = 0; j < pad.ListAttack[i].Distance.Count; j++){
					pad.ListAttack[i].Distance[j].GetComponent<GridItem>().AttackOff();
				}
				pad.ListAttack[i].Distance.Clear();
			}
			
			// A player ship is reset, handed to the Pad, and marked with its pointer.
			if(ActiveBoat.tag == "TeamA"){
				ActiveBoat.GetComponent<Boat>().Reset();
				GetComponent<GameMaster>().Creator.GetComponent<Pad>().Boat = ActiveBoat;
				ActiveBoat.GetComponent<Boat>().ActivePointer.SetActive(true);
				
				
				if(WaitForCamMove){
					FirstTurnMove = false;
					WaitForCamMove = false;
				}
			}else if(ActiveBoat.tag == "TeamB"){
				ActiveBoat.GetComponent<Boat>().Reset();
				GetComponent<GameMaster>().Creator.GetComponent<Pad>().Boat = ActiveBoat;
				ActiveBoat.GetComponent<Boat>().SortTarget = true;
				// The camera moves to the middle on an enemy turn only when FirstTurnMove is
				// false, and the flag is then set again.
				if(!FirstTurnMove){
					GetComponent<Interface>().CamMoveMiddle();
					FirstTurnMove = true;
				}
			}else if(ActiveBoat.tag == "TowerA" || ActiveBoat.tag == "TowerB"){
				StartCoroutine(ActiveBoat.GetComponent<Tower>().TowerStartAttack());
			}
			if(ActiveBoat.tag == "TeamA" || ActiveBoat.tag == "TeamB"){
				GetComponent<GameMaster>().Creator.GetComponent<PadAttackRange>().AutoMove = false;
				GetComponent<GameMaster>().Creator.GetComponent<Pad>().NextShip();
			}
			// When only one unit is left, the second preview wraps to AllList[0], the first unit
			// of the next round.
			if(ActiveList.Count >= 2){
				NextShip1 = ActiveList[0].transform;
				NextShip2 = ActiveList[1].transform;
			}else if(ActiveList.Count == 1){
				NextShip1 = ActiveList[0].transform;
				NextShip2 = AllList[0].transform;
			}
		}
	}
	
	void WhoTurn(){
	}
	
	void OrderShip(bool team){
	}
	/// <summary>
	/// Replaces each enemy ship's target list with all current player ships.
	/// </summary>
	public void AddTargetsToB(){
		for(int i = 0; i < TeamB.Count; i++){
			TeamB[i].GetComponent<Boat>().targetList.Clear();
			for(int j = 0; j < TeamA.Count; j++){
				TeamB[i].GetComponent<Boat>().targetList.Add(TeamA[j]);
			}
		}
	}
	
	/// <summary>
	/// Sums max health per side and sets current health to that total, so both percentages start at
	/// 100.
	/// </summary>
	public void MaxHealthStats(){
		MaxHealthA = 0;MaxHealthB = 0;
		for(int i = 0; i < TeamA.Count; i++){
			if(TeamA[i] != null){
				MaxHealthA += TeamA[i].GetComponent<Boat>().maxHealth;
			}	
		}
		for(int i = 0; i < TowerTeamA.Count; i++){
			if(TowerTeamA[i] != null){
				MaxHealthA += TowerTeamA[i].GetComponent<Tower>().maxHealth;
			}	
		}
		for(int i = 0; i < TeamB.Count; i++){
			if(TeamB[i] != null){
				MaxHealthB += TeamB[i].GetComponent<Boat>().maxHealth;
			}	
		}
		for(int i = 0; i < TowerTeamB.Count; i++){
			if(TowerTeamB[i] != null){
				MaxHealthB += TowerTeamB[i].GetComponent<Tower>().maxHealth;
			}	
		}
		
		CurHealthA = MaxHealthA;CurHealthB = MaxHealthB;
		// The division is on integers, so the result is truncated before rounding. For example, 50
		// of 60 gives 5000/60 = 83.
		GetComponent<Interface>().ProcentA = Mathf.RoundToInt((CurHealthA * 100)/ MaxHealthA);
		GetComponent<Interface>().ProcentB = Mathf.RoundToInt((CurHealthB * 100)/ MaxHealthB);
	}
	
	/// <summary>
	/// Sums the current health of the surviving units. Entries destroyed since the last Update
	/// cleanup are skipped.
	/// </summary>
	public void UpdateHealthStats(){
		CurHealthA = 0;CurHealthB = 0;
		for(int i = 0; i < TeamA.Count; i++){
			if(TeamA[i] != null){
				CurHealthA += TeamA[i].GetComponent<Boat>().curHealth;
			}	
		}
		for(int i = 0; i < TowerTeamA.Count; i++){
			if(TowerTeamA[i] != null){
				CurHealthA += TowerTeamA[i].GetComponent<Tower>().curHealth;
			}	
		}
		for(int i = 0; i < TeamB.Count; i++){
			if(TeamB[i] != null){
				CurHealthB += TeamB[i].GetComponent<Boat>().curHealth;
			}	
		}
		for(int i = 0; i < TowerTeamB.Count; i++){
			if(TowerTeamB[i] != null){
				CurHealthB += TowerTeamB[i].GetComponent<Tower>().curHealth;
			}	
		}
		GetComponent<Interface>().ProcentA = Mathf.RoundToInt((CurHealthA * 100)/ MaxHealthA);
		GetComponent<Interface>().ProcentB = Mathf.RoundToInt((CurHealthB * 100)/ MaxHealthB);
	}
	
	
	
	public void TowersTurn(){
	}
}
