/*
 * Runs the scripted tutorials. LookforTutorial picks a stage from the current PlayLevel and the
 * number of tutorials finished, locks touch control, and flags Lobby, Interface and the camera.
 * Update waits out StarterTimer before switching the tutorial on, then blinks a target cell during
 * the move steps. TutCompleted ends a stage, releases control and saves the new count in
 * PlayerPrefs; CancelTut releases the same state without counting or saving. Stages start at
 * TutAction values of 1, 10, 20, 50, 60 and 100.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public bool TutorialOffForTest = false;

	/// <summary>
	/// Number of tutorials finished; each level's stage runs only while this count is below that
	/// level's threshold.
	/// </summary>
	public int TutCompleet = 0;
	public int TutAction = 0;	
	public bool dontShowText = false;
	public bool UseControl = false;
	public bool HasMoved = false;

	public bool TutorialOn = false;
	bool TutMove = false;
	int TutGrid = 0;
	float TutTimer = 0;

	bool OnSprite = false;
	public bool PlayerCanMove = false;

	public float StarterTimer = 0;
	public float NextHandleTimer = 0;

	/// <summary>
	/// Levels 1, 2, 3, 5, 6 and 10 map in order to thresholds 1 to 6, so level 5 shows its tutorial
	/// while TutCompleet is 3 or less. Any other combination changes nothing, except that a count
	/// of exactly 6 disables this component.
	/// </summary>
	public void LookforTutorial()
	{
		var gamemaster = GetComponent<GameMaster>();

		if (TutorialOffForTest)
		{
			return;
		}

		if(gamemaster.PlayLevel == 1 && TutCompleet < 1)
		{
			TutorialOn = false;
			UseControl = false;
			GetComponent<Lobby>().Tutorial = true;
			GetComponent<Lobby>().Tut_H = 30;
			// Start is called again so Lobby rebuilds with Tutorial on and Tut_H at 30.
			GetComponent<Lobby>().Start();
			GetComponent<Interface>().TutorialOn = true;
			dontShowText = true;
			// Update switches TutorialOn on once this half-second runs out.
			StarterTimer = 0.5f;
			GetComponent<TouchControl>().canControl = false;
			TutAction = 1;
			PlayerCanMove = false;
			NextHandleTimer = 0.3f;
			GetComponent<Lobby>().TouchTimer = 1.4f;
		}
		else if(gamemaster.PlayLevel == 2 && TutCompleet < 2)
		{
			TutorialOn = false;
			UseControl = false;
			GetComponent<Interface>().TutorialOn = true;
			dontShowText = true;
			StarterTimer = 0.5f;
			GetComponent<TouchControl>().canControl = false;
			GetComponent<GameMaster>().Camera.GetComponent<CameraControl>().TutOn = true;
			TutAction = 10;
			NextHandleTimer = 0.3f;
			GetComponent<Interface>().TouchTimer = 1.4f;
			PlayerCanMove = false;
		}
		else if(gamemaster.PlayLevel == 3 && TutCompleet < 3)
		{
			TutorialOn = false;
			UseControl = false;
			GetComponent<Lobby>().Tutorial = true;
			GetComponent<Lobby>().Tut_H = 30;
			GetComponent<Lobby>().Start();
			GetComponent<Interface>().TutorialOn = true;
			dontShowText = true;
			StarterTimer = 0.5f;
			GetComponent<TouchControl>().canControl = false;
			GetComponent<GameMaster>().Camera.GetComponent<CameraControl>().TutOn = true;
			TutAction = 20;
			PlayerCanMove = false;
			NextHandleTimer = 0.3f;
		}
		else if(gamemaster.PlayLevel == 5 && TutCompleet < 4)
		{
			TutorialOn = false;
			UseControl = false;
			GetComponent<Interface>().TutorialOn = true;
			dontShowText = true;
			StarterTimer = 0.5f;
			GetComponent<TouchControl>().canControl = false;
			GetComponent<GameMaster>().Camera.GetComponent<CameraControl>().TutOn = true;
			TutAction = 50;
			NextHandleTimer = 0.3f;
			GetComponent<Interface>().TouchTimer = 1.4f;
			PlayerCanMove = false;
		}
		else if(gamemaster.PlayLevel == 6 && TutCompleet < 5)
		{
			TutorialOn = false;
			UseControl = false;
			GetComponent<Interface>().TutorialOn = true;
			dontShowText = true;
			StarterTimer = 0.5f;
			GetComponent<TouchControl>().canControl = false;
			GetComponent<GameMaster>().Camera.GetComponent<CameraControl>().TutOn = true;
			TutAction = 60;
			NextHandleTimer = 0.3f;
			GetComponent<Interface>().TouchTimer = 1.4f;
			PlayerCanMove = false;
		}
		else if(gamemaster.PlayLevel == 10 && TutCompleet < 6)
		{
			TutorialOn = false;
			UseControl = false;
			GetComponent<Interface>().TutorialOn = true;
			dontShowText = true;
			StarterTimer = 0.5f;
			GetComponent<TouchControl>().canControl = false;
			GetComponent<GameMaster>().Camera.GetComponent<CameraControl>().TutOn = true;
			TutAction = 100;
			NextHandleTimer = 0.3f;
			GetComponent<Interface>().TouchTimer = 1.4f;
			PlayerCanMove = false;
		}
		else if (TutCompleet == 6)
		{
			enabled = false;
		}
	}

	void Update()
	{
		if(!TutorialOn)
		{
			// The switch happens only when the timer goes below zero, so a timer left at exactly 0
			// keeps the tutorial off.
			if(StarterTimer > 0)
			{
				StarterTimer -= Time.deltaTime;
			}
			
			if(StarterTimer < 0)
			{
				StarterTimer = 0;
				TutorialOn = true;
				UseControl = true;
			}
			return;
		}		

		if(NextHandleTimer > 0)
		{
			NextHandleTimer -= Time.deltaTime;
		}

		if(NextHandleTimer < 0)
		{
			NextHandleTimer = 0;
		}


		GameMaster gamemaster = GetComponent<GameMaster>();

		// Blinking runs only while the level is playing and TeamA's first boat is the active one.
		if(gamemaster.levelState == GameMaster.LevelState.LevelPlaying && GetComponent<Teams>().ActiveBoat != null && GetComponent<Teams>().ActiveBoat.gameObject == GetComponent<Teams>().TeamA[0].gameObject)
		{
			if(TutMove && TutTimer > 0)
			{
				TutTimer -= Time.deltaTime;
			}
			
			// Every 0.3 s the target cell toggles between Hover and Green, or Red when showRange
			// is set. Action 4 blinks cell 54; actions 5 and 6 blink cell 65 and wait while the
			// boat moves, and 6 also waits for PlayerCanMove. Any other action stops here.
			if(TutMove && TutTimer < 0)
			{
				TutTimer = 0.3f;
				GridItem Grid = gamemaster.Creator.GetComponent<CreateMap>().GridList[54].GetComponent<GridItem>();

				if(TutAction == 4)
				{
					Grid = gamemaster.Creator.GetComponent<CreateMap>().GridList[54].GetComponent<GridItem>();
				}
				else if(TutAction == 5)
				{
					Grid = gamemaster.Creator.GetComponent<CreateMap>().GridList[65].GetComponent<GridItem>();
					if(GetComponent<Teams>().TeamA[0].GetComponent<Boat>().Move) return;
				}
				else if(TutAction == 6)
				{
					Grid = gamemaster.Creator.GetComponent<CreateMap>().GridList[65].GetComponent<GridItem>();
					if(GetComponent<Teams>().TeamA[0].GetComponent<Boat>().Move || !GetComponent<Tutorial>().PlayerCanMove) return;
				}
				else return;

				if(!OnSprite) {Grid.GetComponent<SpriteRenderer>().sprite = Grid.Green;} 
				else if(OnSprite) {Grid.GetComponent<SpriteRenderer>().sprite = Grid.Hover;}

				if(Grid.showRange & !OnSprite)
				{
					Grid.GetComponent<SpriteRenderer>().sprite = Grid.Red;
				}
				if(OnSprite) {OnSprite = false;}
				else {OnSprite = true;}
			}
		}
	}

	/// <summary>
	/// Starts the blink cycle; the first toggle comes 0.2 s later.
	/// </summary>
	public void SetGrid55()
	{
		TutMove = true;
		TutTimer = 0.2f;

	}

	/// <summary>
	/// Counts the stage as done and saves the count under the player's SaveName, so later
	/// LookforTutorial checks skip it.
	/// </summary>
	public void TutCompleted()
	{
		TutCompleet = TutCompleet + 1;

		UseControl = false;
		GetComponent<Lobby>().Tutorial = false;
		GetComponent<Lobby>().Tut_H = 0;
		GetComponent<Lobby>().Start();
		GetComponent<Interface>().TutorialOn = false;
		dontShowText = false;
		TutorialOn = false;
		PlayerCanMove = false;
		GetComponent<TouchControl>().canControl = true;
		GetComponent<GameMaster>().Camera.GetComponent<CameraControl>().TutOn = false;
		PlayerPrefs.SetInt(GetComponent<PlayerMaster>().SaveName + "TutCompleet", TutCompleet);
	}

	/// <summary>
	/// Same teardown as TutCompleted but without incrementing or saving, so the stage is offered
	/// again on the next check.
	/// </summary>
	public void CancelTut()
	{
		UseControl = false;
		GetComponent<Lobby>().Tutorial = false;
		GetComponent<Lobby>().Tut_H = 0;
		GetComponent<Lobby>().Start();
		GetComponent<Interface>().TutorialOn = false;
		dontShowText = false;
		TutorialOn = false;
		PlayerCanMove = false;
		GetComponent<TouchControl>().canControl = true;
		GetComponent<GameMaster>().Camera.GetComponent<CameraControl>().TutOn = false;
	}
}
