/*
 * Keeps the player's slot setup, best score per level, settings flags and lifetime counters, and
 * reports progress to the GameCenter component on the same object. Level rules come from the
 * LevelStatsInfo entry whose Index equals GameMaster.PlayLevel. StartUp prepares slots and
 * inventory before a level, and Attempts sets levelAttemp once every allowed slot holds a ship.
 * Score and SkipScore write the best score per level to PlayerPrefs and rebuild the total. The
 * Archief methods raise counters, store them under SaveName-prefixed keys and send achievement
 * progress at fixed milestones.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerMaster : MonoBehaviour {

	/// <summary>
	/// StartUp opens the first MaxPlayerShips slots; Attempts treats an open slot with ShipType
	/// above 0 as filled.
	/// </summary>
	public List<SlotsInfo> SlotsList = new List<SlotsInfo>();
	/// <summary>
	/// Indexed by PlayLevel - 1, so level 1 uses entry 0; the list needs at least as many entries
	/// as the highest level played.
	/// </summary>
	public List<ScoresInfo> ScoresList = new List<ScoresInfo>();
	/// <summary>
	/// Sum of every ScoresList score, rebuilt by UpdateTotalScore.
	/// </summary>
	public int TotalScorePoints;

	public bool SoundEffect;
	public bool Music;
	public bool Aliasing;
	public bool Everyplay;
	public bool FaceCam;

	/// <summary>
	/// Score writes curLevelPoints; curKilled adds 20 points per kill and curDoneDamage is added
	/// one to one.
	/// </summary>
	public int curLevelPoints;
	public int curKilled;
	public int curDoneDamage;

	public int ProcentLeft = 100;
	public int levelAttempts;
	/// <summary>
	/// Only Attempts sets this, and only to true; SkipScore resets levelAttempts to 0.
	/// </summary>
	public bool levelAttemp;

	/// <summary>
	/// Each counter is stored under SaveName plus its name, except NoShipLosses, which uses
	/// "NoShipLosse".
	/// </summary>
	public int ShotsFired;
	public int ShipDestroyed;
	public int TowerDestroyed;
	public int NoShipLosses;
	public int CloseCall;

	/// <summary>
	/// Prefix of every PlayerPrefs key here, so different SaveName values keep separate stats.
	/// </summary>
	public string SaveName;



	/// <summary>
	/// Clears slots and ship quantities for the level in GameMaster.PlayLevel.
	/// </summary>
	public void StartUp(){
		GameMaster game = GetComponent<GameMaster>();
		LevelStatsInfo stat = GetComponent<LevelStatsInfo>();
		Items shipInv = GetComponent<Items>();

		List<LevelInfo> StatsList = stat.LevelList.FindAll( delegate(LevelInfo ab) {return ab.Index == game.PlayLevel;} );

		// With no matching level entry the slots are left as they were, but quantities are still
		// cleared below.
		if(StatsList.Count>0){
			// Example: MaxPlayerShips 3 with 5 slots opens slots 0 to 2 and closes 3 and 4; all
			// slots lose their ShipType.
			for(int t = 0;t < SlotsList.Count;t++){
				SlotsList[t].Open = false;
				SlotsList[t].ShipType = 0;

				if(t < StatsList[0].MaxPlayerShips){
					SlotsList[t].Open = true;
				}
			}
		}

		for(int i = 0; i < shipInv.ShipList.Count; i++){
			shipInv.ShipList[i].Quantity = 0;
		}
	}


	public void Attempts(){

		GameMaster game = GetComponent<GameMaster>();
		LevelStatsInfo stat = GetComponent<LevelStatsInfo>();

		List<LevelInfo> StatsList = stat.LevelList.FindAll( delegate(LevelInfo ab) {return ab.Index == game.PlayLevel;} );
		List<SlotsInfo> SlotInfo = SlotsList.FindAll( delegate(SlotsInfo ab) {return ab.Open && ab.ShipType > 0;} );

		// Needs a level entry for PlayLevel. Example: Level 4, PlayLevel 5, MaxPlayerShips 3 and
		// three filled slots set the flag; replaying an earlier level never does.
		if(StatsList[0].MaxPlayerShips == SlotInfo.Count && (StatsList[0].Index == game.Level+1)){
			Debug.Log(StatsList[0].MaxPlayerShips + " / "+ SlotInfo.Count);
			levelAttemp = true;
		}
	}
	
	/// <summary>
	/// Score = health of surviving ships + 5 per team health percent + 100 per surviving ship +
	/// wave bonus + 20 per kill + damage done. Example: 2 ships with 150 health in all, 80 percent,
	/// 3 kills, 400 damage gives 150 + 400 + 200 + 0 + 60 + 400 = 1210.
	/// </summary>
	public void Score(){

		GameMaster game = GetComponent<GameMaster>();
		Teams teams = GetComponent<Teams>();
		LevelStatsInfo stat = GetComponent<LevelStatsInfo>();
		Interface canvas = GetComponent<Interface>();
		GameLevel level = GetComponent<GameLevel>();

		// Only the first entry matching PlayLevel is used; one must exist.
		List<LevelInfo> StatsList = stat.LevelList.FindAll( delegate(LevelInfo ab) {return ab.Index == GetComponent<GameMaster>().PlayLevel;} );

		int PointHealth = 0;
		int PointWaves = 0;
		int PointShipsLeft = teams.TeamA.Count * 100;
		int PointHealthProcent = canvas.ProcentA * 5; 

		int PointShipsKilled = curKilled * 20;

		for(int i = 0; i < teams.TeamA.Count; i++){
			PointHealth += teams.TeamA[i].GetComponent<Boat>().curHealth;
		}

		// Example: nextWave 3 and the player not dead gives 3 * 500 + 500 = 2000 wave points.
		if(StatsList[0].MultipleWaves){
			PointWaves = level.nextWave * 500;

			if(!game.isDead){
				PointWaves += 500;
			}
		}

		curLevelPoints = PointHealth + PointHealthProcent + PointShipsLeft + PointWaves + PointShipsKilled + curDoneDamage;
		int t = GetComponent<GameMaster>().PlayLevel -1;

		// Saved only when strictly higher than the stored best; a tie or lower run leaves
		// PlayerPrefs and the total untouched. Example: SaveName "A" on level 3 writes key
		// "ALevel3".
		if(ScoresList[t].Score < curLevelPoints){
			ScoresList[t].Score = curLevelPoints;
			string pt = SaveName+"Level"+GetComponent<GameMaster>().PlayLevel;
			PlayerPrefs.SetInt(pt,curLevelPoints);
			UpdateTotalScore();
		}

		// The interface shows this run's points even when they are not a new best.
		canvas.Score = curLevelPoints;
	}

	/// <summary>
	/// Adds up all stored level scores and sends the sum to GameCenter.NewHighScore on every call.
	/// </summary>
	void UpdateTotalScore(){
		TotalScorePoints = 0;
		for(int i = 0; i < ScoresList.Count; i++){
			TotalScorePoints += ScoresList[i].Score;
		}
		GetComponent<GameCenter>().NewHighScore(TotalScorePoints);
	}

	/// <summary>
	/// Gives a skipped level a minimum score of 10 without lowering a higher one, unlocks it as
	/// reached if beyond game.Level, then resets attempts, rebuilds the total and runs the finish
	/// achievements.
	/// </summary>
	public void SkipScore(){
		GameMaster game = GetComponent<GameMaster>();

		int t = game.PlayLevel -1;
		if(ScoresList[t].Score < 10){
			ScoresList[t].Score = 10;
			if(game.PlayLevel > game.Level){
				// Key SaveName + "Level" with no number holds the highest level reached, separate
				// from the per-level score keys.
				PlayerPrefs.SetInt(SaveName+"Level",game.PlayLevel);
				game.Level = game.PlayLevel;
			}
			string pt = SaveName+"Level"+game.PlayLevel;
			PlayerPrefs.SetInt(pt,10);
		}

		levelAttempts = 0;
		UpdateTotalScore();
		ArchiefGameFinished();
	}

	/// <summary>
	/// Run at the end of a level; needs a level entry for PlayLevel.
	/// </summary>
	public void ArchiefGameFinished(){

		GameMaster game = GetComponent<GameMaster>();
		Teams teams = GetComponent<Teams>();
		LevelStatsInfo stat = GetComponent<LevelStatsInfo>();
		Interface canvas = GetComponent<Interface>();

		List<LevelInfo> StatsList = stat.LevelList.FindAll( delegate(LevelInfo ab) {return ab.Index == GetComponent<GameMaster>().PlayLevel;} );

		// No ship was lost when team A still holds as many ships as the level allows.
		if(StatsList[0].MaxPlayerShips == teams.TeamA.Count){
			NoShipLosses+=1;

			string pt = SaveName+"NoShipLosse";
			PlayerPrefs.SetInt(pt,NoShipLosses);

			// Progress is the count over the tier target in percent: 8 finishes is 8 of 20, so 40.
			// Counts between milestones, such as 6 or 7, send nothing.
			if(NoShipLosses == 1){
				GetComponent<GameCenter>().AchievementNOLOSSE5(20f);
			}else if(NoShipLosses == 2){
				GetComponent<GameCenter>().AchievementNOLOSSE5(40f);
			}else if(NoShipLosses == 3){
				GetComponent<GameCenter>().AchievementNOLOSSE5(60f);
			}else if(NoShipLosses == 4){
				GetComponent<GameCenter>().AchievementNOLOSSE5(80f);
				GetComponent<GameCenter>().AchievementNOLOSSE20(20f);
			}else if(NoShipLosses == 5){
				GetComponent<GameCenter>().AchievementNOLOSSE5(100f);
			}else if(NoShipLosses == 8){
				GetComponent<GameCenter>().AchievementNOLOSSE20(40f);
			}else if(NoShipLosses == 12){
				GetComponent<GameCenter>().AchievementNOLOSSE20(60f);
			}else if(NoShipLosses == 16){
				GetComponent<GameCenter>().AchievementNOLOSSE20(80f);
			}else if(NoShipLosses == 20){
				GetComponent<GameCenter>().AchievementNOLOSSE20(100f);
				GetComponent<GameCenter>().AchievementNOLOSSE100(20f);
			}else if(NoShipLosses == 40){
				GetComponent<GameCenter>().AchievementNOLOSSE100(40f);
			}else if(NoShipLosses == 60){
				GetComponent<GameCenter>().AchievementNOLOSSE100(60f);
			}else if(NoShipLosses == 80){
				GetComponent<GameCenter>().AchievementNOLOSSE100(80f);
			}else if(NoShipLosses == 100){
				GetComponent<GameCenter>().AchievementNOLOSSE100(100f);
			}
		}

		// A close call is a finish with the team health at or below 10 percent.
		if(canvas.ProcentA <= 10){
			// Stored right away so the count survives a restart.
			CloseCall+=1;

			string pt = SaveName+"CloseCall";
			PlayerPrefs.SetInt(pt,CloseCall);

			if(CloseCall == 1){
				GetComponent<GameCenter>().AchievementCLOSE1(100f);
			}else if(CloseCall == 2){
				GetComponent<GameCenter>().AchievementCLOSE10(20f);
			}else if(CloseCall == 4){
				GetComponent<GameCenter>().AchievementCLOSE10(40f);
			}else if(CloseCall == 6){
				GetComponent<GameCenter>().AchievementCLOSE10(60f);
			}else if(CloseCall == 8){
				GetComponent<GameCenter>().AchievementCLOSE10(80f);
			}else if(CloseCall == 10){
				GetComponent<GameCenter>().AchievementCLOSE10(100f);
				GetComponent<GameCenter>().AchievementCLOSE50(20f);
			}else if(CloseCall == 20){
				GetComponent<GameCenter>().AchievementCLOSE50(40f);
			}else if(CloseCall == 30){
				GetComponent<GameCenter>().AchievementCLOSE50(60f);
			}else if(CloseCall == 40){
				GetComponent<GameCenter>().AchievementCLOSE50(80f);
			}else if(CloseCall == 50){
				GetComponent<GameCenter>().AchievementCLOSE50(100f);
			}
		}

		// Keyed on game.Level, the highest level reached, so the matching achievement is sent
		// again on every finish while Level stays at 1, 10, 20 or 30.
		if(game.Level == 1){
			GetComponent<GameCenter>().AchievementFRISTBATTLE(100f);
		}else if(game.Level == 10){
			GetComponent<GameCenter>().AchievementREACHLEVEL10(100f);
		}else if(game.Level == 20){
			GetComponent<GameCenter>().AchievementREACHLEVEL20(100f);
		}else if(game.Level == 30){
			GetComponent<GameCenter>().AchievementREACHLEVEL30(100f);
		}
	}


	/// <summary>
	/// Called once per shot. Example: shot 4000 is 80 percent of 5000 and 20 percent of 20000, so
	/// both tiers get an update.
	/// </summary>
	public void ArchiefShotFired(){
		ShotsFired+=1;
		string pt = SaveName+"ShotsFired";
		PlayerPrefs.SetInt(pt,ShotsFired);
		
		if(ShotsFired == 20){
			GetComponent<GameCenter>().AchievementSHOTFIRED100(20f);
		}else if(ShotsFired == 40){
			GetComponent<GameCenter>().AchievementSHOTFIRED100(40f);
		}else if(ShotsFired == 60){
			GetComponent<GameCenter>().AchievementSHOTFIRED100(60f);
		}else if(ShotsFired == 80){
			GetComponent<GameCenter>().AchievementSHOTFIRED100(80f);
		}else if(ShotsFired == 100){
			GetComponent<GameCenter>().AchievementSHOTFIRED100(100f);
		}else if(ShotsFired == 200){
			GetComponent<GameCenter>().AchievementSHOTFIRED1000(20f);
		}else if(ShotsFired == 400){
			GetComponent<GameCenter>().AchievementSHOTFIRED1000(40f);
		}else if(ShotsFired == 600){
			GetComponent<GameCenter>().AchievementSHOTFIRED1000(60f);
		}else if(ShotsFired == 800){
			GetComponent<GameCenter>().AchievementSHOTFIRED1000(80f);
		}else if(ShotsFired == 1000){
			GetComponent<GameCenter>().AchievementSHOTFIRED1000(100f);
			GetComponent<GameCenter>().AchievementSHOTFIRED5000(20f);
		}else if(ShotsFired == 2000){
			GetComponent<GameCenter>().AchievementSHOTFIRED5000(40f);
		}else if(ShotsFired == 3000){
			GetComponent<GameCenter>().AchievementSHOTFIRED5000(60f);
		}else if(ShotsFired == 4000){
			GetComponent<GameCenter>().AchievementSHOTFIRED5000(80f);
			GetComponent<GameCenter>().AchievementSHOTFIRED20000(20f);
		}else if(ShotsFired == 5000){
			GetComponent<GameCenter>().AchievementSHOTFIRED5000(100f);
		}else if(ShotsFired == 8000){
			GetComponent<GameCenter>().AchievementSHOTFIRED20000(40f);
		}else if(ShotsFired == 12000){
			GetComponent<GameCenter>().AchievementSHOTFIRED20000(60f);
		}else if(ShotsFired == 16000){
			GetComponent<GameCenter>().AchievementSHOTFIRED20000(80f);
		}else if(ShotsFired == 20000){
			GetComponent<GameCenter>().AchievementSHOTFIRED20000(100f);
		}
	}

	/// <summary>
	/// Example: the 400th ship gives 400 of 1000, so 40 percent toward the 1000 tier.
	/// </summary>
	public void ArchiefShipsDestroyed(){
		ShipDestroyed+=1;
		string pt = SaveName+"ShipDestroyed";
		PlayerPrefs.SetInt(pt,ShipDestroyed);
		
		if(ShipDestroyed == 2){
			GetComponent<GameCenter>().AchievementSHIPS10(20f);
		}else if(ShipDestroyed == 4){
			GetComponent<GameCenter>().AchievementSHIPS10(40f);
		}else if(ShipDestroyed == 6){
			GetComponent<GameCenter>().AchievementSHIPS10(60f);
		}else if(ShipDestroyed == 8){
			GetComponent<GameCenter>().AchievementSHIPS10(80f);
		}else if(ShipDestroyed == 10){
			GetComponent<GameCenter>().AchievementSHIPS10(100f);
		}else if(ShipDestroyed == 20){
			GetComponent<GameCenter>().AchievementSHIPS100(20f);
		}else if(ShipDestroyed == 40){
			GetComponent<GameCenter>().AchievementSHIPS100(40f);
		}else if(ShipDestroyed == 60){
			GetComponent<GameCenter>().AchievementSHIPS100(60f);
		}else if(ShipDestroyed == 80){
			GetComponent<GameCenter>().AchievementSHIPS100(80f);
		}else if(ShipDestroyed == 100){
			GetComponent<GameCenter>().AchievementSHIPS100(100f);
		}else if(ShipDestroyed == 200){
			GetComponent<GameCenter>().AchievementSHIPS1000(20f);
		}else if(ShipDestroyed == 400){
			GetComponent<GameCenter>().AchievementSHIPS1000(40f);
		}else if(ShipDestroyed == 600){
			GetComponent<GameCenter>().AchievementSHIPS1000(60f);
		}else if(ShipDestroyed == 800){
			GetComponent<GameCenter>().AchievementSHIPS1000(80f);
		}else if(ShipDestroyed == 1000){
			GetComponent<GameCenter>().AchievementSHIPS1000(100f);
		}else if(ShipDestroyed == 2000){
			GetComponent<GameCenter>().AchievementSHIPS10000(20f);
		}else if(ShipDestroyed == 4000){
			GetComponent<GameCenter>().AchievementSHIPS10000(40f);
		}else if(ShipDestroyed == 6000){
			GetComponent<GameCenter>().AchievementSHIPS10000(60f);
		}else if(ShipDestroyed == 8000){
			GetComponent<GameCenter>().AchievementSHIPS10000(80f);
		}else if(ShipDestroyed == 10000){
			GetComponent<GameCenter>().AchievementSHIPS10000(100f);
		}
	}

	/// <summary>
	/// Example: the 20th tower is 40 percent of 50 and 20 percent of 100, so two updates are sent.
	/// </summary>
	public void ArchiefTowerDestroyed(){
		TowerDestroyed+=1;
		string pt = SaveName+"TowerDestroyed";
		PlayerPrefs.SetInt(pt,TowerDestroyed);

		if(TowerDestroyed == 1){
			GetComponent<GameCenter>().AchievementTOWERS1(100f);
		}else if(TowerDestroyed == 10){
			GetComponent<GameCenter>().AchievementTOWERS50(20f);
		}else if(TowerDestroyed == 20){
			GetComponent<GameCenter>().AchievementTOWERS50(40f);
			GetComponent<GameCenter>().AchievementTOWERS100(20f);
		}else if(TowerDestroyed == 30){
			GetComponent<GameCenter>().AchievementTOWERS50(60f);
		}else if(TowerDestroyed == 40){
			GetComponent<GameCenter>().AchievementTOWERS50(80f);
			GetComponent<GameCenter>().AchievementTOWERS100(40f);
		}else if(TowerDestroyed == 50){
			GetComponent<GameCenter>().AchievementTOWERS50(100f);
		}else if(TowerDestroyed == 60){
			GetComponent<GameCenter>().AchievementTOWERS100(60f);
		}else if(TowerDestroyed == 80){
			GetComponent<GameCenter>().AchievementTOWERS100(80f);
		}else if(TowerDestroyed == 100){
			GetComponent<GameCenter>().AchievementTOWERS100(100f);
		}else if(TowerDestroyed == 200){
			GetComponent<GameCenter>().AchievementTOWERS1000(20f);
		}else if(TowerDestroyed == 400){
			GetComponent<GameCenter>().AchievementTOWERS1000(40f);
		}else if(TowerDestroyed == 600){
			GetComponent<GameCenter>().AchievementTOWERS1000(60f);
		}else if(TowerDestroyed == 800){
			GetComponent<GameCenter>().AchievementTOWERS1000(80f);
		}else if(TowerDestroyed == 1000){
			GetComponent<GameCenter>().AchievementTOWERS1000(100f);
		}
	}
}
/// <summary>
/// ShipType 0 marks an empty slot; StartUp sets it and Attempts counts only values above 0.
/// </summary>
[System.Serializable]
public class SlotsInfo{
	public int ShipType;
	public bool Open;
}
/// <summary>
/// Best score for one level, the value Score compares against.
/// </summary>
[System.Serializable]
public class ScoresInfo{
	public int Score;
}
