/*
 * Keeps one persistent controller object that runs the level flow through levelState and swaps the
 * sibling Lobby, Interface and TouchControl components between lobby and play. SetupPlayLevel or
 * ReplayLevel sets StartLevel and fills the enemy fleet, and the StartTheLevel coroutine sets
 * CheckAds and prepares water, ads, rain and sound. Once levelState is StartLoad, Update builds
 * the level through SetupLevel. Finished records the outcome and starts two chained timers that
 * end in Finshed and a recording action. For multi-wave levels, NextWave prepares the next wave,
 * and play resumes only after both StartNextWaveBoat and StartNextWaveCam have been called, in
 * either order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameMaster : MonoBehaviour
{

    //State
	public enum LevelState
	{
		/// <summary>
		/// In this class levelState is set to Lobby, StartLevel, CheckAds, Loading, LevelPlaying,
		/// NextWave, GameDone and Finshed, and StartLoad is read in Update; LoadGame, Settings,
		/// scoreboard and Pauze are not assigned here.
		/// </summary>
		LoadGame,
        Lobby,
        Settings,
        scoreboard,
        StartLevel,
        CheckAds,
        StartLoad,
        Loading,
		LevelPlaying,
        NextWave,
        Pauze,
        GameDone,
        Finshed
	}

    //GameObjects
    public GameObject SceneInfo;
    public GameObject Creator;
    public GameObject Camera;
    public GameObject Plugins;
    public GameObject SoundWave;
    public GameObject Water;

    //Bool
    public bool Loggedin = false;
    /// <summary>
    /// True while the lobby components are enabled; SetupLevel sets it back to false.
    /// </summary>
    public bool isLobby;
    public bool isDead;
    public bool isPassed;
    public bool isSkip;

    //int
    public int Level;
    /// <summary>
    /// The level being set up or played, matched against LevelInfo.Index in every level lookup.
    /// </summary>
    public int PlayLevel;

    //Enum
    public LevelState levelState;

    //Float
    public float FinishedTime;
    /// <summary>
    /// Seconds left before the recording is played or stopped; set to 1 when FinishedTime runs out.
    /// </summary>
    public float StopRecordTime;

    //Attack & Defence
    public float Attack;
    public float Defense;

    //Multi Wave
    private bool BoatReady;
    private bool CamReady;

    //Dev
    public bool dev;
    public bool demo;
    public int demolevelmax;

    /// <summary>
    /// Outcome code last passed to Finished (0, 1 or 2).
    /// </summary>
    public int DeadNumber;

    void Awake()
    {
        // The object survives scene loads, so level progress and state stay in place between
        // scenes.
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (FinishedTime > 0)
        {
            // The count can go below zero. For example, 0.01 left with a 0.016 frame gives -0.006,
            // which the next check catches in the same frame.
            FinishedTime -= Time.deltaTime;
        }

        // Only a negative value triggers this, and it is clamped to 0 at once, so each Finished
        // call leads to a single switch to Finshed.
        if (FinishedTime < 0)
        {
            FinishedTime = 0;
            StopRecordTime = 1;
            levelState = LevelState.Finshed;
        }

        if (StopRecordTime > 0)
        {
            StopRecordTime -= Time.deltaTime;
        }

        if (StopRecordTime < 0)
        {
            // After the one-second record timer, a pending playback request is cleared and played;
            // otherwise the recording is stopped.
            StopRecordTime = 0;

            //Play Record
            if (GetComponent<EveryplayHandler>().hasPlayRecord)
            {
                GetComponent<EveryplayHandler>().hasPlayRecord = false;
                GetComponent<EveryplayHandler>().PlayLastRecording();
            }

            //Stop Record
            else
            {
                GetComponent<EveryplayHandler>().StopRecording();
            }
        }

        if (levelState == LevelState.StartLoad)
        {
            // The state is moved off StartLoad before SetupLevel runs, so the level is built only
            // once. SetupLevel then moves it on to LevelPlaying.
            levelState = LevelState.Loading;
            SetupLevel();
        }
    }

    /// <summary>
    /// Switches to lobby components without changing levelState.
    /// </summary>
    public void SetupLobby()
    {
        isLobby = true;
        ((Lobby)GetComponent(typeof(Lobby))).enabled = true;
        ((Interface)GetComponent(typeof(Interface))).enabled = false;
        ((TouchControl)GetComponent(typeof(TouchControl))).enabled = false;
    }

    /// <summary>
    /// Like SetupLobby but also sets the Lobby state. While TutCompleet is 0, it goes straight to
    /// the setup of level 1.
    /// </summary>
    public void IsLobby()
    {
        levelState = LevelState.Lobby;
        isLobby = true;
        ((Lobby)GetComponent(typeof(Lobby))).enabled = true;
        ((Interface)GetComponent(typeof(Interface))).enabled = false;
        ((TouchControl)GetComponent(typeof(TouchControl))).enabled = false;

        //Is Tutorial
        if (GetComponent<Tutorial>().TutCompleet == 0)
        {
            PlayLevel = 1;
            SetupPlayLevel();
        }
    }

    /// <summary>
    /// Swaps to in-game components, builds the map, starts GameLevel with a 0.8 second interface
    /// start timer, sets LevelPlaying and then sets up the bonuses.
    /// </summary>
    public void SetupLevel()
    {
        //Setup LobbyMenu
        isLobby = false;
        ((Lobby)GetComponent(typeof(Lobby))).enabled = false;
        ((Interface)GetComponent(typeof(Interface))).enabled = true;
        ((TouchControl)GetComponent(typeof(TouchControl))).enabled = true;

        Creator.GetComponent<CreateMap>().SetupMap();

        GetComponent<GameLevel>().Play = true;
        GetComponent<GameLevel>().Startup = true;
        GetComponent<Interface>().StartTimer = 0.8f;
        levelState = GameMaster.LevelState.LevelPlaying;

        GetComponent<LevelStatsInfo>().SetupBoneses();
    }

    /// <summary>
    /// Shows the pre-level lobby, starts PlayerMaster and loads the enemy fleet of wave 0. The
    /// tutorial lookup runs only for levels 1 to 10.
    /// </summary>
    public void SetupPlayLevel()
    {
        //Setup LobbyMenu
        ((Lobby)GetComponent(typeof(Lobby))).enabled = true;
        ((Interface)GetComponent(typeof(Interface))).enabled = false;
        ((TouchControl)GetComponent(typeof(TouchControl))).enabled = false;
        GetComponent<Lobby>().ShipInfo = false;

        GetComponent<PlayerMaster>().StartUp();

        //EnemyTeam
        levelState = LevelState.StartLevel;
        SetupEnemyFleet(0);

        //If Tutorial
        if (PlayLevel < 11)
        {
            GetComponent<Tutorial>().LookforTutorial();
        }
    }

    /// <summary>
    /// Same as SetupPlayLevel without PlayerMaster.StartUp, and the tutorial lookup runs only below
    /// level 5.
    /// </summary>
    public void ReplayLevel()
    {
        //Setup LobbyMenu
        ((Lobby)GetComponent(typeof(Lobby))).enabled = true;
        ((Interface)GetComponent(typeof(Interface))).enabled = false;
        ((TouchControl)GetComponent(typeof(TouchControl))).enabled = false;
        GetComponent<Lobby>().ShipInfo = false;

        //EnemyTeam
        levelState = LevelState.StartLevel;
        SetupEnemyFleet(0);

        //If Tutorial
        if (PlayLevel < 5)
        {
            GetComponent<Tutorial>().LookforTutorial();
        }
    }

    /// <summary>
    /// Rebuilds EnemyFleetList for PlayLevel from either WaveList[curwave] or the level's AIList,
    /// sorts it by ship type and pads it to eight entries.
    /// </summary>
    public void SetupEnemyFleet(int curwave)
    {
		LevelStatsInfo script = GetComponent<LevelStatsInfo>();
        //Get LevelInfo

		List<LevelInfo> curLevel = script.LevelList.FindAll(delegate(LevelInfo ab) {
			return ab.Index == PlayLevel;
				});
		
		script.EnemyFleetList.Clear();
		
		int curNumber = 0;
		
        // Check MultipleWaves

        if (curLevel[0].MultipleWaves == true)
		{
			// Entries with ShipType 0 or less are skipped. curNumber counts the added ships and is
			// the index of the entry just added.
			for (int i = 0; i < curLevel[0].WaveList[curwave].AIList.Count; i++)
			{
				if (curLevel[0].WaveList[curwave].AIList[i].ShipType > 0)
				{
					script.EnemyFleetList.Add(new EnemyFleetInfo());
					script.EnemyFleetList[curNumber].ShipType = curLevel[0].WaveList[curwave].AIList[i].ShipType;
					curNumber = curNumber + 1;
				}
			}
            GetComponent<Lobby>().multiwave = true;
            // Lobby receives a one-based wave number (wave 0 becomes 1) and the total wave count.
            GetComponent<Lobby>().curwave = curwave + 1;
            GetComponent<Lobby>().maxwave = curLevel[0].WaveList.Count;
		}

		else
		{
			for (int i = 0; i < curLevel[0].AIList.Count; i++)
			{
				if (curLevel[0].AIList[i].ShipType > 0)
				{
					script.EnemyFleetList.Add(new EnemyFleetInfo());
					script.EnemyFleetList[curNumber].ShipType = curLevel[0].AIList[i].ShipType;
					curNumber = curNumber + 1;
				}
			}
            GetComponent<Lobby>().multiwave = false;
        }

        //Sort by ShipType
        script.EnemyFleetList = script.EnemyFleetList.OrderBy(w => w.ShipType).ToList();

		// Pads to eight slots. For example, 3 ships give 5 empty entries. With more than 8 ships
		// the count is negative and nothing is added.
		curNumber = 8-curNumber;

		for (int i = 0; i < curNumber; i++)
        {
            // Empty Slots
			script.EnemyFleetList.Add(new EnemyFleetInfo());
		}
	}

    /// <summary>
    /// Coroutine that sets CheckAds, applies the level's water and waits 0.3 s. It then checks for
    /// ads if any slot is usable, records an attempt, turns on rain if needed, waits 0.02 s and
    /// enables the sound wave. Unlike SetupEnemyFleet, it tolerates a missing level.
    /// </summary>
    public IEnumerator StartTheLevel()
    {
        //Loading Level
        levelState = LevelState.CheckAds;
        PlayerMaster pm = GetComponent<PlayerMaster>();
        LevelStatsInfo ls = GetComponent<LevelStatsInfo>();

        List<LevelInfo> curLevel = ls.LevelList.FindAll(delegate (LevelInfo ab) {
            return ab.Index == PlayLevel;
        });

        // Usable slots are open ones that hold a ship (ShipType not 0); with none, the ad check is
        // skipped.
        List<SlotsInfo> slots = pm.SlotsList.FindAll(delegate (SlotsInfo ab) {
            return ab.Open == true && ab.ShipType != 0;
        });

        if(curLevel.Count > 0)
        {
            Water.GetComponent<WaterHandler>().ChangeWater(curLevel[0].Water);
        }
        
        yield return new WaitForSeconds(0.3f);

        if (slots.Count > 0)
        {
            levelState = LevelState.CheckAds;
            Plugins.GetComponent<UnityAdsCall>().CheckForAds();
        }
        
        pm.Attempts();

        if (curLevel.Count > 0 && curLevel[0].Rain == true)
        {
            Camera.GetComponent<CameraControl>().Rain.SetActive(true);
        }
        
        yield return new WaitForSeconds(0.02f);
           
        // The sound wave source is enabled only when SoundEffect is false; Reset disables it
        // again.
        if (pm.SoundEffect == false)
        {
            SoundWave.GetComponent<AudioSource>().enabled = true;
        }
        
        yield return null;
    }

    /// <summary>
    /// Code 0 sets isDead and may count a failed attempt. Code 1 saves progress and scores without
    /// setting isDead. Code 2 does both, plus isPassed. Any code then starts the 1.5 s finish
    /// timer. NextWave passes 1 when no waves remain.
    /// </summary>
    public void Finished(int dead)
	{
		// Cleared first, so only code 2 leaves isPassed true.
		isPassed = false;
		
		if (dead == 0)
		{
            // Attempts are counted only while levelAttemp is set, and isSkip is raised when the
            // count reaches exactly 3; it is not cleared here.
            if (GetComponent<PlayerMaster>().levelAttemp == true)
            {
                GetComponent<PlayerMaster>().levelAttempts = GetComponent<PlayerMaster>().levelAttempts + 1;

                if(GetComponent<PlayerMaster>().levelAttempts == 3)
                {
                    //Skip the level
                    isSkip = true;
                }
            }
			isDead = true;
			DeadNumber = 0;
		}

		else if (dead == 1)
		{
			//Save High LVL
			//If passed next level
			if (PlayLevel > Level)
			{
				PlayerPrefs.SetInt(GetComponent<PlayerMaster>().SaveName + "Level", PlayLevel);
				Level = PlayLevel;
                GetComponent<PlayerMaster>().levelAttempts = 0;
            }
			
			DeadNumber = 1;
			
			GetComponent<PlayerMaster>().Score();
			GetComponent<PlayerMaster>().ArchiefGameFinished();
		}
		
		else if (dead == 2)
		{
            isDead = true;
            isPassed = true;

			//Save High LVL
			//If passed next level
			if (PlayLevel > Level)
			{
				PlayerPrefs.SetInt(GetComponent<PlayerMaster>().SaveName + "Level", PlayLevel);
				Level = PlayLevel;
                GetComponent<PlayerMaster>().levelAttempts = 0;
            }
			
			DeadNumber = 2;
			
			GetComponent<PlayerMaster>().Score();
			GetComponent<PlayerMaster>().ArchiefGameFinished();
		}
		
		//For slidein Finshed
		GetComponent<Interface>().FactorSlidein = 0;
		
		// Update counts this down and then switches to Finshed.
		FinishedTime = 1.5f;
		
		levelState = LevelState.GameDone;
	}

    /// <summary>
    /// Saves progress like a pass but always resets the attempt count, even when no new level was
    /// reached.
    /// </summary>
    public void SkipLevel()
	{
        if (PlayLevel > Level)
        {
            PlayerPrefs.SetInt(GetComponent<PlayerMaster>().SaveName + "Level", PlayLevel);
            Level = PlayLevel;
        }
        GetComponent<PlayerMaster>().levelAttempts = 0;
    }

	/// <summary>
	/// Clears per-level state in teams, map, GameLevel, the Creator components and the camera,
	/// which goes back to StartZoom at a fixed position. It also turns off rain, the wave, tutorial
	/// and interface flags, and the sound wave.
	/// </summary>
	public void Reset()
	{
		//Reset all
		GetComponent<Teams>().Reset();
		
		CreateMap script = Creator.GetComponent<CreateMap>();
		
		isDead = false;
		GetComponent<Lobby>().ShipInfo = false;
		
		script.Reset();
		
		GetComponent<GameLevel>().Reset();
		
		Creator.GetComponent<AutoMove>().Reset();
		Creator.GetComponent<PadAttackRange>().Reset();
		Creator.GetComponent<Pad>().Reset();
		
		
		Camera.GetComponent<Camera>().orthographicSize = Camera.GetComponent<CameraControl>().StartZoom;
		Camera.transform.position = new Vector3(18,9,-7.3f);
		
		Camera.GetComponent<CameraControl>().Rain.SetActive(false);

		//Multiwave
		GetComponent<Interface>().MultipleWaves = false;

        
		// Per-level player counters are zeroed for the next run.
		GetComponent<PlayerMaster>().curDoneDamage = 0;
		GetComponent<PlayerMaster>().curKilled = 0;
		GetComponent<PlayerMaster>().curLevelPoints = 0;
		
		GetComponent<PlayerMaster>().levelAttemp = false;
        GetComponent<Interface>().StartMoveDone = false;
        GetComponent<Interface>().TutorialOn = false;

		GetComponent<Lobby>().Tutorial = false;
		GetComponent<Lobby>().Tut_H = 0;
		
		Camera.GetComponent<CameraControl>().Reset();


        SoundWave.GetComponent<AudioSource>().enabled = false;
    }

    /// <summary>
    /// Moves to the NextWave state. If GameLevel.nextWave is a valid wave index, it resets pads,
    /// map, teams and camera for that wave; otherwise the level ends through Finished(1).
    /// </summary>
    public void NextWave()
    {
        levelState = GameMaster.LevelState.NextWave;

        LevelStatsInfo script = GetComponent<LevelStatsInfo>();

        //Get LevelInfo
        List<LevelInfo> curLevel = script.LevelList.FindAll(delegate (LevelInfo ab) {
            return ab.Index == PlayLevel;
        });
        
        //Is next wave available?
        if (curLevel[0].WaveList.Count > GetComponent<GameLevel>().nextWave)
        {
            levelState = LevelState.NextWave;

            Debug.Log("NextWave is NR: " + GetComponent<GameLevel>().nextWave);

            Creator.GetComponent<AutoMove>().Reset();
            Creator.GetComponent<PadAttackRange>().Reset();
            Creator.GetComponent<Pad>().Reset();
            Creator.GetComponent<CreateMap>().SetupForNextWave();
            GetComponent<Teams>().PrepareForNextWave();
            GetComponent<GameLevel>().MultipleWave(GetComponent<GameLevel>().nextWave);

            Camera.GetComponent<CameraControl>().PrepareNextWave();

            // The flags are cleared after the prepare calls, so a start call made inside those
            // calls would lose its flag.
            BoatReady = false;
            CamReady = false;

        }

        else
        {
            Debug.Log("Say victory last wave done NR: " + GetComponent<GameLevel>().nextWave);
            Finished(1);
        }
    }

    /// <summary>
    /// Boat side of the handshake: if the camera is already ready, play resumes and the teams start
    /// for PlayLevel. The flags are reset only by NextWave.
    /// </summary>
    public void StartNextWaveBoat()
    {
        if(CamReady == true)
        {
            levelState = LevelState.LevelPlaying;
            GetComponent<Teams>().StartUp(PlayLevel);
        }

        BoatReady = true;
    }

    /// <summary>
    /// Camera side of the same handshake; the second of the two calls resumes play.
    /// </summary>
    public void StartNextWaveCam()
    {
        if(BoatReady == true)
        {
            levelState = LevelState.LevelPlaying;
            GetComponent<Teams>().StartUp(PlayLevel);
        }

        CamReady = true;
    }
}
