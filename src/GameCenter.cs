/*
 * Connects the game to Google Play Games through Unity's Social API. Start activates the Play
 * Games platform and authenticates. A successful login sets the logged-in flag and checks
 * achievements against player counters from PlayerMaster and the level from GameMaster. For each
 * category the highest tier already reported is stored in PlayerPrefs per save name, so each tier
 * is reported once. The leaderboard and achievement screens open only while logged in; otherwise
 * those calls retry authentication, and the user must ask again. High scores go to one
 * leaderboard. Each Achievement method reports progress for one fixed ID and ignores the result.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GameCenter : MonoBehaviour {
	/// <summary>
	/// Filled by LoadScore with one text line per score.
	/// </summary>
	string myScores;
	/// <summary>
	/// Set by a successful authentication and never reset.
	/// </summary>
	bool Loggedin = false; 

	/// <summary>
	/// Passed unchanged as IDs to Social.ReportScore and Social.ReportProgress.
	/// </summary>
	private const string ID_Leaderboard_Main = "LEADERBOARD_ID_MAIN";
	private const string ACH_Get_One_Battle_WonID = "ACHIEVEMENT_ID_FIRST_BATTLE";
	private const string ACH_Reach_Level_10ID = "ACHIEVEMENT_ID_REACH_LEVEL_10";
	private const string ACH_Reach_Level_20ID = "ACHIEVEMENT_ID_REACH_LEVEL_20";
	private const string ACH_Reach_Level_30ID = "ACHIEVEMENT_ID_REACH_LEVEL_30";
	private const string ACH_Shot_Fired_100ID = "ACHIEVEMENT_ID_SHOT_FIRED_100";
	private const string ACH_Shot_Fired_1000ID = "ACHIEVEMENT_ID_SHOT_FIRED_1000";
	private const string ACH_Shot_Fired_5000ID = "ACHIEVEMENT_ID_SHOT_FIRED_5000";
	private const string ACH_Shot_Fired_20000ID = "ACHIEVEMENT_ID_SHOT_FIRED_20000";
	private const string ACH_Destroy_Ships_I_ID = "ACHIEVEMENT_ID_DESTROY_SHIPS_I";
	private const string ACH_Destroy_Ships_II_ID = "ACHIEVEMENT_ID_DESTROY_SHIPS_II";
	private const string ACH_Destroy_Ships_III_ID = "ACHIEVEMENT_ID_DESTROY_SHIPS_III";
	private const string ACH_Destroy_Ships_IV_ID = "ACHIEVEMENT_ID_DESTROY_SHIPS_IV";
	private const string ACH_Destroy_Towers_I_ID = "ACHIEVEMENT_ID_DESTROY_TOWERS_I";
	private const string ACH_Destroy_Towers_II_ID = "ACHIEVEMENT_ID_DESTROY_TOWERS_II";
	private const string ACH_Destroy_Towers_III_ID = "ACHIEVEMENT_ID_DESTROY_TOWERS_III";
	private const string ACH_Destroy_Towers_IV_ID = "ACHIEVEMENT_ID_DESTROY_TOWERS_IV";
	private const string ACH_Close_Call_I_ID = "ACHIEVEMENT_ID_CLOSE_CALL_I";
	private const string ACH_Close_Call_II_ID = "ACHIEVEMENT_ID_CLOSE_CALL_II";
	private const string ACH_Close_Call_III_ID = "ACHIEVEMENT_ID_CLOSE_CALL_III";
	private const string ACH_No_Losses_I_ID = "ACHIEVEMENT_ID_NO_LOSSES_I";
	private const string ACH_No_Losses_II_ID = "ACHIEVEMENT_ID_NO_LOSSES_II";
	private const string ACH_No_Losses_III_ID = "ACHIEVEMENT_ID_NO_LOSSES_III";

	// Use this for initialization
	void Start () {
		// Activate makes Play Games the active Social platform, so it must run before
		// Authenticate.
		GooglePlayGames.PlayGamesPlatform.Activate();
		// authenticate the local user
		Social.localUser.Authenticate(ProcessAuthentication);
	}
	
	/// <summary>
	/// Used as the callback by Start and by both screen openers. Achievements are checked before
	/// Loggedin is set, and a failed login changes nothing.
	/// </summary>
	private void ProcessAuthentication(bool success) {
		if (success) {
			CheckAllArchievements();
			Loggedin = true;
		}
	}
	
	/// <summary>
	/// Logs how many achievements arrived, then reports full progress for ID "1" and logs whether
	/// that worked.
	/// </summary>
	private void ProcessLoadedAchievements (IAchievement[] achievements) {
		if (achievements.Length == 0)
			Debug.Log("Error: no achievements found");
		else
			Debug.Log("Got " + achievements.Length + " achievements");


		Social.ReportProgress("1", 100.0f, (bool result) =>
		                      {
			if (result)
			{
				Debug.Log("Successfully reported achievement progress");
			}
			
			else
				Debug.Log("Failed to report achievement");
		});

	}



	/// <summary>
	/// The report is asynchronous; the result is only logged.
	/// </summary>
	void ReportScore (long score, string leaderboardID) {
		Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
		Social.ReportScore(score, leaderboardID, success => {

			 Debug.Log(success ? "Reported score successfully" : "Failed to report score");
					});
	}
	
	
	/// <summary>
	/// Loads scores for leaderboard "2" and builds one tab-indented line per entry with user ID,
	/// formatted value and date.
	/// </summary>
	void LoadScore () {
		Social.LoadScores("2", scores => {
			if (scores.Length > 0) {
				Debug.Log("Got " + scores.Length + " scores");
				myScores = "Leaderboard:\n";
				foreach (IScore score in scores) {
					myScores += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
				}
				Debug.Log(myScores);
			}
			else {
				Debug.Log("No scores loaded");
			}
		});
	}



	/// <summary>
	/// Each category keeps a PlayerPrefs key, the save name plus a suffix, holding the highest tier
	/// reported, or 0 if unset. Each check needs the stored tier to be below its step and the
	/// counter to reach its threshold. Checks run in rising order, so one call can move up several
	/// tiers. Example: ShotsFired is 1500 and ArchShot is 0. Tier 1 (100) and tier 2 (1000) are
	/// reported and 2 is stored; tier 3 needs 5000. A later call at 1500 reports nothing. The tier
	/// is saved right after the report call, without waiting for its result.
	/// </summary>
	private void CheckAllArchievements(){
		PlayerMaster pm = GetComponent<PlayerMaster> ();
		GameMaster gm = GetComponent<GameMaster> ();

		// Level tiers: 1, 10, 20 and 30.
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchLevel") < 1 && gm.Level >= 1){
			AchievementFRISTBATTLE(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchLevel",1);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchLevel") < 2 && gm.Level >= 10){
			AchievementREACHLEVEL10(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchLevel",2);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchLevel") < 3 && gm.Level >= 20){
			AchievementREACHLEVEL20(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchLevel",3);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchLevel") < 4 && gm.Level >= 30){
			AchievementREACHLEVEL30(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchLevel",4);
		}

		// No-loss tiers: 5, 20 and 100.
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchLoss") < 1 && pm.NoShipLosses >= 5){
			AchievementNOLOSSE5(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchLoss",1);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchLoss") < 2 && pm.NoShipLosses >= 20){
			AchievementNOLOSSE20(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchLoss",2);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchLoss") < 3 && pm.NoShipLosses >= 100){
			AchievementNOLOSSE100(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchLoss",3);
		}

		// Close-call tiers: 1, 10 and 50.
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchClose") < 1 && pm.CloseCall >= 1){
			AchievementCLOSE1(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchClose",1);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchClose") < 2 && pm.CloseCall >= 10){
			AchievementCLOSE10(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchClose",2);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchClose") < 3 && pm.CloseCall >= 50){
			AchievementCLOSE50(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchClose",3);
		}

		// Shots-fired tiers: 100, 1000, 5000 and 20000.
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchShot") < 1 && pm.ShotsFired >= 100){
			AchievementSHOTFIRED100(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchShot",1);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchShot") < 2 && pm.ShotsFired >= 1000){
			AchievementSHOTFIRED1000(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchShot",2);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchShot") < 3 && pm.ShotsFired >= 5000){
			AchievementSHOTFIRED5000(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchShot",3);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchShot") < 4 && pm.ShotsFired >= 20000){
			AchievementSHOTFIRED20000(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchShot",4);
		}
		// Ships-destroyed tiers: 10, 100, 1000 and 10000.
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchShip") < 1 && pm.ShipDestroyed >= 10){
			AchievementSHIPS10(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchShip",1);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchShip") < 2 && pm.ShipDestroyed >= 100){
			AchievementSHIPS100(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchShip",2);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchShip") < 3 && pm.ShipDestroyed >= 1000){
			AchievementSHIPS1000(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchShip",3);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchShip") < 4 && pm.ShipDestroyed >= 10000){
			AchievementSHIPS10000(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchShip",4);
		}

		// Towers-destroyed tiers: 1, 50, 100 and 1000.
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchTower") < 1 && pm.TowerDestroyed >= 1){
			AchievementTOWERS1(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchTower",1);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchTower") < 2 && pm.TowerDestroyed >= 50){
			AchievementTOWERS50(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchTower",2);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchTower") < 3 && pm.TowerDestroyed >= 100){
			AchievementTOWERS100(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchTower",3);
		}
		if( PlayerPrefs.GetInt(pm.SaveName+"ArchTower") < 4 && pm.TowerDestroyed >= 1000){
			AchievementTOWERS1000(100);
			PlayerPrefs.SetInt(pm.SaveName+"ArchTower",4);
		}
	}



/// <summary>
/// While logged out, a tap only starts authentication; the board opens on a later tap after
/// success.
/// </summary>
public void OpenScoreBoard()
	{
		if (Loggedin) 
		{
			Social.ShowLeaderboardUI();
		}else{
			Social.localUser.Authenticate(ProcessAuthentication);
		}
	}

	public void OpenAchievement()
	{
		if (Loggedin) 
		{
			Social.ShowAchievementsUI();
		}else{
			Social.localUser.Authenticate(ProcessAuthentication);
		}

	}



	/// <summary>
	/// The score is sent unchanged; nothing here compares it with a previous best.
	/// </summary>
	public void NewHighScore(long score)
	{
		ReportScore(score, ID_Leaderboard_Main);
	}

	/// <summary>
	/// f is percent progress, and CheckAllArchievements always passes 100. Each Achievement method
	/// has an empty callback, so a failed report is dropped silently.
	/// </summary>
	public void AchievementFRISTBATTLE(float f)
	{
		Social.ReportProgress(ACH_Get_One_Battle_WonID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementREACHLEVEL10(float f)
	{
		Social.ReportProgress(ACH_Reach_Level_10ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementREACHLEVEL20(float f)
	{
		Social.ReportProgress(ACH_Reach_Level_20ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementREACHLEVEL30(float f)
	{
		Social.ReportProgress(ACH_Reach_Level_30ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementSHOTFIRED100(float f)
	{
		Social.ReportProgress(ACH_Shot_Fired_100ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementSHOTFIRED1000(float f)
	{
		Social.ReportProgress(ACH_Shot_Fired_1000ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementSHOTFIRED5000(float f)
	{
		Social.ReportProgress(ACH_Shot_Fired_5000ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementSHOTFIRED20000(float f)
	{
		Social.ReportProgress(ACH_Shot_Fired_20000ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementSHIPS10(float f)
	{
		Social.ReportProgress(ACH_Destroy_Ships_I_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementSHIPS100(float f)
	{
		Social.ReportProgress(ACH_Destroy_Ships_II_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementSHIPS1000(float f)
	{
		Social.ReportProgress(ACH_Destroy_Ships_III_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementSHIPS10000(float f)
	{
		Social.ReportProgress(ACH_Destroy_Ships_IV_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementTOWERS1(float f)
	{
		Social.ReportProgress(ACH_Destroy_Towers_I_ID, f, (bool result) =>
		                      {
		});
		
	}
	public void AchievementTOWERS50(float f)
	{
		Social.ReportProgress(ACH_Destroy_Towers_II_ID, f, (bool result) =>
		                      {
		});
		
	}
	public void AchievementTOWERS100(float f)
	{
		Social.ReportProgress(ACH_Destroy_Towers_III_ID, f, (bool result) =>
		                      {
		});
		
	}
	public void AchievementTOWERS1000(float f)
	{
		Social.ReportProgress(ACH_Destroy_Towers_IV_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementCLOSE1(float f)
	{
		Social.ReportProgress(ACH_Close_Call_I_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementCLOSE10(float f)
	{
		Social.ReportProgress(ACH_Close_Call_II_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementCLOSE50(float f)
	{
		Social.ReportProgress(ACH_Close_Call_III_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementNOLOSSE5(float f)
	{
		Social.ReportProgress(ACH_No_Losses_I_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementNOLOSSE20(float f)
	{
		Social.ReportProgress(ACH_No_Losses_II_ID, f, (bool result) =>
		                      {
		});
		
	}

	public void AchievementNOLOSSE100(float f)
	{
		Social.ReportProgress(ACH_No_Losses_III_ID, f, (bool result) =>
		                      {
		});
		
	}

}
