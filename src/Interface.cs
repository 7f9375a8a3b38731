/*
 * Runs the in-battle touch HUD of one scene object, reading and writing state on sibling
 * components (GameMaster, Teams, Tutorial, LevelStatsInfo, PlayerMaster, FBHandler,
 * EveryplayHandler) that it looks up with GetComponent on each call. Update turns single-finger
 * gestures into taps, long presses and drags, which open or close two world-space info panels or a
 * bonus tooltip. OnGUI then draws from the flags Update leaves behind: showBonusInfo,
 * ShowActiveBonus with ShowNumber, the touch-circle flags, FactorSlidein and quitopen. Bonus slots
 * are laid out from the right edge in the same order in TouchActiveBonus and OnGUI, so a hit test
 * matches the button drawn there. Start has to run before the first OnGUI, or every size is still
 * zero.
 */
using UnityEngine;

/// <summary>
/// Drives the battle HUD with IMGUI: all sizes scale from Screen.width in Start, Update
/// handles touch, timers, camera moves and Escape, and OnGUI draws whatever matches
/// GameMaster.levelState. Start caches sizes once, so a later resolution change is not picked up.
/// </summary>
public class Interface : MonoBehaviour {

	/// <summary>
	/// World-space panel that Show places beside a long-pressed non-sea cell and fills with the
	/// cell state and the active boat's matching bonus. EnableShow, DisableShow, ShowShip and
	/// ShowTower switch it, and it is never left on together with ShipInfoWindow.
	/// </summary>
	public Transform BonusInfoWindow;
	/// <summary>
	/// World-space stats panel for a ship or tower. ShowShip and ShowTower put it 4 units along z
	/// from the cell, against 2 for BonusInfoWindow, and hide the bonus panel whenever they show
	/// this one.
	/// </summary>
	public Transform ShipInfoWindow;

	public Texture2D Window1;
	
	public GUIStyle Black80;
	public GUIStyle Black40;
	
	/// <summary>
	/// Banners for the GameDone state, scaled by FactorSlidein. Defeat and Victorie further down
	/// are the full result backdrops of the Finshed state.
	/// </summary>
	public Texture2D TextDefeat;
	public Texture2D TextVictorie;
	public Texture2D TextPassed;
	public Texture2D Defeat;
	public Texture2D Victorie;
	
	/// <summary>
	/// Backdrop of the pause menu, Option_W wide. OptionWindow2 is the wider backdrop of the
	/// options page (Option_W2), and both share Option_H.
	/// </summary>
	public Texture2D OptionWindow;
	public Texture2D OptionWindow2;
	public GUIStyle Checkbox;
	public GUIStyle CheckboxCheck;
	public GUIStyle OptionText;
	
	public GUIStyle TeamA;
	public GUIStyle TeamB;
	public GUIStyle Next;
	public GUIStyle NextLocked;
	public GUIStyle Lobby;
	
	public GUIStyle FBhome;
	public GUIStyle FBreplay;
	public GUIStyle FBnext;
	public GUIStyle FinshedText;
	public GUIStyle FinshedScoreText;
	
	public GUIStyle HealthStats;
	public GUIStyle HealthTeamBar;
	public GUIStyle WaveBox;
	public GUIStyle WaveBoxGroen;
	
	public GUIStyle FBshare;
	public GUIStyle EveryReplay;
	
	public GUIStyle Ttweet;
	public GUIStyle Tposttweet;
	public GUIStyle Tcanceltweet;
	public GUIStyle Ttext;
	
	public Texture2D TwitterWindow;
	
	/// <summary>
	/// HealthTeamBlack is drawn at full life-bar width and HealthTeamLife on top of it, cut to
	/// ProcentA or ProcentB percent of that width.
	/// </summary>
	public Texture2D HealthTeamLife;
	public Texture2D HealthTeamBlack;
	public Texture2D BattleLogo;
	public Texture2D Ribbon;
	public GUIStyle TextLevel;
	public GUIStyle TextLevelshadow;
	public GUIStyle Options;
	
	/// <summary>
	/// Set when a long press opens a world panel. A later clean tap, one that neither moved nor
	/// became a long press, clears it and hides both panels through DisableShow.
	/// </summary>
	public bool showBonusInfo = false;
	/// <summary>
	/// Set when a long press opens a panel or the bonus tooltip, so releasing that same finger does
	/// not close it again at once. It also blocks the drag check for the rest of the touch, and
	/// every TouchPhase.Began resets it.
	/// </summary>
	bool stationaryed = false;
	/// <summary>
	/// Set once the finger has moved more than 15 px from startPosition. From then on that touch
	/// can no longer become a long press or a closing tap.
	/// </summary>
	bool moved = false;	
	/// <summary>
	/// Time.time at TouchPhase.Began. The Stationary branch measures the 0.25 s long-press
	/// threshold from it.
	/// </summary>
	private float startTime;
	
	//Sizes
	private float Box1_W;
	private float Box1_H;
	private float Button_W;
	private float Button_H;
	private float Button_T;
	private float Button_L;
	/// <summary>
	/// Base unit of the HUD. At 1024 px wide Button_B is 20, so every Button_B*4 square is 80 px:
	/// the lobby and record buttons, the current-ship frame and each bonus slot.
	/// </summary>
	private float Button_B;
	private float Option_W;
	private float Option_W2;
	private float Option_H;
	private float Ribbon_W;
	private float Ribbon_H;
	private float OB_W;
	private float OB_H;
	/// <summary>
	/// OB_B is the margin unit, 10 px at 1024 wide. OB_H (60 px there) is both the height of a menu
	/// button and the side of a checkbox or next-ship icon.
	/// </summary>
	private float OB_B;
	
	/// <summary>
	/// Switches the pause overlay between the main menu and the options page. Only the options
	/// Close button clears it, and that button also sets LevelPlaying, so the next pause opens on
	/// the main menu again.
	/// </summary>
	private bool showOptions = false;
	private bool enableSoundEffect;		
	private bool enableMusic;
	private bool enableAntialiasing;
	private bool enableTextures;
	private bool enableAnimation;
	
	//Sizes
	private float TVic_W;
	private float TVic_H;
	private float TDef_W;
	/// <summary>
	/// Scale of the GameDone banner. While it is below 1 and FinishedTime is at most 1, Update sets
	/// it to (1-FinishedTime)*3: FinishedTime 0.9 gives 0.3, 0.7 gives 0.9, and 0.6 gives 1.2.
	/// Updates then stop, so the final scale can pass 1. Nothing in this class lowers it again.
	/// </summary>
	public float FactorSlidein;
	
	//Tutorial
	public bool TutorialOn;
	//Style
	public GUIStyle TutorialText;
	public GUIStyle TutorialTextWith;
	public GUIStyle TutWindow;
	/// <summary>
	/// Base unit of the tutorial strip and of the quit and skip dialogs. It uses the same factor as
	/// Button_W, so it is 100 px at 1024 wide.
	/// </summary>
	private float Tut_W100;
	
	/// <summary>
	/// Bottom strip of the screen, Tut_W100 tall. It is reassigned from the return value of
	/// GUI.Window, so the rect IMGUI keeps for window 2 carries over to the next call.
	/// </summary>
	private Rect windowRectTut;
	public Texture2D Hand;
	public Texture2D Circle1;
	public Texture2D Circle2;
	public GUIStyle Circle;
	public GUIStyle CircleBig;
	
	//Camera Move
	public bool StartMoveDone;
	/// <summary>
	/// Offsets of the tutorial hand animations. They grow by MovePlus on each OnGUI call and drop
	/// to 0 past MoveMax. OnGUI runs once per IMGUI event, not once per frame, so the speed depends
	/// on how many events arrive.
	/// </summary>
	private float Movex;
	private float Movey;
	private float Movex2;
	/// <summary>
	/// At 1024 px wide MovePlus is 0.8 px and MoveMax 150 px, so Movex wraps after 188 OnGUI calls.
	/// Movex2 runs to MoveMax*1.2, which is 180 px.
	/// </summary>
	private float MovePlus;
	private float MoveMax;
	
	//Circle Show
	bool TouchCircle;
	bool TouchCircleOn;
	/// <summary>
	/// Countdown behind the circle pulse. Starting from 1.4, the small circle shows below 1.1
	/// (after 0.3 s) and the big one below 0.8 (after 0.6 s). Below 0 it returns to 1.4 and both
	/// hide, so the pulse repeats about every 1.4 s. Its first value comes from outside this class.
	/// </summary>
	public float TouchTimer;
	
	private float InfoTimer;
	
	private Vector2 startPosition;
	
	/// <summary>
	/// Delay before the opening camera glide. Update starts the glide only when subtracting
	/// deltaTime takes the timer below zero, then clamps it to 0. A timer already sitting at
	/// exactly 0 starts nothing.
	/// </summary>
	public float StartTimer;
	/// <summary>
	/// Also cleared in Update when a touch drags past 15 px, so a player drag cancels the opening
	/// glide where it is.
	/// </summary>
	public bool StartCamMove;
	/// <summary>
	/// Set by CamMoveMiddle. Update handles it in an else-if, so it only advances while
	/// StartCamMove is false.
	/// </summary>
	public bool MiddleCamMove;
	
	//Healtbar size
	private float HS_W;
	private float HS_H;
	/// <summary>
	/// Layout of the top bar: the logo, HS_W wide, sits at the horizontal centre, with one HSBar_W
	/// team bar on each side. HSBorder insets the black and life textures inside each bar.
	/// </summary>
	private float HSBar_W;
	private float HSBar_H;
	private float HSLife_W;
	private float HSLife_H;
	private float HSBorder;
	
	/// <summary>
	/// Team health in percent, written by other code. OnGUI divides it by 100f, so 37 gives a 0.37
	/// fill and not an integer 0.
	/// </summary>
	public int ProcentA;
	public int ProcentB;

	//Style Active Bonus
	public GUIStyle BunusNormal;
	public GUIStyle BonusLocked;
	public GUIStyle BonusQualtity;
	
	/// <summary>
	/// Active styles of the five bonus slots. The matching Locked styles are drawn when the count
	/// is 0, and a click on a locked one does nothing.
	/// </summary>
	public GUIStyle BonusCannonx1;
	public GUIStyle BonusCannonx1Round;
	public GUIStyle BonusCannonx2;
	public GUIStyle BonusHealthx1;
	public GUIStyle BonusDefensex1;
	public GUIStyle BonusDefensex1Round;
	
	public GUIStyle BonusCannonx1Locked;
	public GUIStyle BonusCannonx1RoundLocked;
	public GUIStyle BonusCannonx2Locked;
	public GUIStyle BonusHealthx1Locked;
	public GUIStyle BonusDefensex1Locked;
	public GUIStyle BonusDefensex1RoundLocked;
	
	/// <summary>
	/// True while the tooltip of a bonus slot is open. Every bonus button ignores clicks while it
	/// is set, and the next clean tap clears it.
	/// </summary>
	public bool ShowActiveBonus;
	/// <summary>
	/// 1-based slot index counted from the right edge, the same numbering as numberBonus in
	/// TouchActiveBonus and OnGUI.
	/// </summary>
	public int ShowNumber;
	private string ActiveBonusInfo;
	public Texture2D ActiveBonusWijzer;
	public GUIStyle ActiveBonusWindow;
	
	//Healthbar
	public bool MultipleWaves;
	public int MaxWave;
	public int MinWave;
	public int CurWave;
	/// <summary>
	/// Shown on the Passed and Victory screens and in the tweet text. The plain Defeat screen
	/// prints "0" whatever this holds.
	/// </summary>
	public int Score;
	
	/// <summary>
	/// Set by a second Escape while paused, and a third Escape quits. While it is true, OnGUI draws
	/// the modal quit dialog over everything except the tutorial layers drawn after it.
	/// </summary>
	public bool quitopen;
	public GUIStyle QuitWindow;
	public GUIStyle QuitButton;
	public GUIStyle QuitText;
	
	public GUIStyle TextInfoTitleMiddle;
	
	/// <summary>
	/// Used only as sample pictures on tutorial step 10. They are drawn as buttons, but their
	/// clicks are ignored.
	/// </summary>
	public GUIStyle GreenGrid;
	public GUIStyle OrangeGrid;
	public GUIStyle RedGrid;
	public GUIStyle Tower;
	
	public GUIStyle RecStart;
	public GUIStyle RecRecord;
	public GUIStyle RecPauze;
	public GUIStyle RecStop;
	public GUIStyle RecContinue;
	
	/// <summary>
	/// Every size here is a fraction of Screen.width, heights included, so the layout keeps its
	/// proportions on any width. At 1024x768, Box1 is 560x348 and Button_T is 384+80 = 464.
	/// </summary>
	void Start()
	{
		Box1_W = 0.546875f * Screen.width;
		Box1_H = 0.33984375f * Screen.width;
		Button_W = 0.09765625f * Screen.width;
		// Screen.height is an int, so /2 is integer division: a height of 767 gives 383 before the
		// width-based offset is added.
		Button_T = Screen.height/2 + 0.078125f * Screen.width;
		Button_B = 0.01953125f * Screen.width;
		TVic_W = 0.36132812f * Screen.width;
		TVic_H = 0.14453125f * Screen.width;
		TDef_W = 0.30664062f * Screen.width;
		Ribbon_W = 0.33007812f * Screen.width;
		Ribbon_H = 0.08886719f * Screen.width;
		
		Option_W = 0.33203125f * Screen.width;
		Option_W2 = 0.5097656f * Screen.width;
		Option_H = 0.37109375f * Screen.width;
		OB_W = 0.21484375f * Screen.width;
		OB_H = 0.05859375f * Screen.width;
		OB_B = 0.009765625f * Screen.width;
		
		HS_W = 0.103515625f * Screen.width;
		HS_H = 0.078125f * Screen.width;
		HSBar_W = 0.15722656f * Screen.width;
		HSBar_H = 0.0390625f * Screen.width;
		HSLife_W = 0.14941406f * Screen.width;
		HSLife_H = 0.03125f * Screen.width;
		HSBorder = 0.00390625f * Screen.width;
		
		// The cast truncates: 0.0234375 times 1024 is exactly 24, while at 800 px wide 18.75
		// becomes a font size of 18.
		Options.fontSize = (int)(0.0234375f * Screen.width);
		Options.padding.bottom = (int)(0.0078125f * Screen.width);
		
		OptionText.fontSize = (int)(0.0234375f * Screen.width);
		Lobby.fontSize = (int)(0.0234375f * Screen.width);
		HealthStats.fontSize = (int)(0.01953125f * Screen.width);
		HealthTeamBar.fontSize = (int)(0.01953125f * Screen.width);
		WaveBox.fontSize = (int)(0.01953125f * Screen.width);
		WaveBoxGroen.fontSize = (int)(0.01953125f * Screen.width);
		
		//Tutorial
		Tut_W100 = 0.09765625f * Screen.width;
		TutorialText.fontSize = (int)(0.0234375f * Screen.width);
		TutorialTextWith.fontSize = (int)(0.0234375f * Screen.width);
		// Full-width strip on the bottom edge, used as the first rect of the tutorial window.
		windowRectTut = new Rect(0f, Screen.height-Tut_W100, Screen.width,Tut_W100);
		
		//Bonus items
		BonusQualtity.fontSize = (int)(0.015625f * Screen.width);
		BonusQualtity.padding.right = (int)(0.009765625f * Screen.width);
		BonusQualtity.padding.bottom = (int)(0.005859375f * Screen.width);
		
		ActiveBonusWindow.fontSize = (int)(0.0234375f * Screen.width);
		
		FinshedText.fontSize = (int)(0.0390625f * Screen.width);
		FinshedScoreText.fontSize = (int)(0.03125f * Screen.width);
		
		TextLevel.fontSize = (int)(0.0390625f * Screen.width);
		TextLevelshadow.fontSize = (int)(0.0390625f * Screen.width);
		
		Tposttweet.fontSize = (int)(0.03125f * Screen.width);
		Tcanceltweet.fontSize = (int)(0.03125f * Screen.width);
		Ttext.fontSize = (int)(0.03125f * Screen.width);
		
		TextInfoTitleMiddle.fontSize = (int)(0.03125f * Screen.width);
		//Camera Move
		MovePlus = 0.00078125f* Screen.width;
		MoveMax = 0.14648438f* Screen.width;
		//Quit
		QuitButton.fontSize = (int)(0.0234375f * Screen.width);
		QuitText.fontSize = (int)(0.0234375f * Screen.width);
	}
	
	/// <summary>
	/// Only requests the glide. Update moves the camera toward x = 13.8 plus
	/// CameraControl.MoveWaveX and reads that offset again every frame, so the target follows
	/// changes to it.
	/// </summary>
	public void CamMoveMiddle()
	{
		MiddleCamMove = true;
	}
	
	void Update()
	{
		GameMaster g = GetComponent<GameMaster>();
		
		//score slide animation
		if(g.levelState == GameMaster.LevelState.GameDone)
		{
			// The banner grows only during the first second of GameDone, while FinishedTime is at
			// most 1. The guard inside stops it once it reaches 1.
			if(g.FinishedTime <= 1)
			{
				
				if(FactorSlidein<1)
				FactorSlidein = (1-g.FinishedTime) *3;
			}
		}
		
		// Same as touchCount == 1. Frames with two or more fingers skip the whole gesture block,
		// so phases that happen during multi-touch are never seen here.
		if (Input.touchCount > 0 && Input.touchCount ==1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				startPosition = Input.GetTouch(0).position;
				startTime = Time.time;
				stationaryed = false;
				moved = false;
			}
			
			// A release closes at most one thing per tap, the world panel first, otherwise the
			// bonus tooltip. A tap that dragged, or that had already opened something by long
			// press, closes nothing.
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if (!moved && showBonusInfo && !stationaryed)
				{
					showBonusInfo = false;
					DisableShow();
				}
				else if (!moved && ShowActiveBonus && !stationaryed)
				{
					ShowActiveBonus=false;
				}
			}
			
			else if (Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				float touchDuration = Time.time - startTime;
				bool done = false;
								
				// A hold counts as a long press only after 0.25 s without crossing the 15 px move
				// threshold. done is reset on every call, so while the finger stays still the
				// raycast and TouchActiveBonus run again each Update past 0.25 s.
				if(!moved && !done && touchDuration >0.25f)
				{
					// The ray is aimed with Input.mousePosition, not the touch position read
					// above. The hit collider must carry a GridItem.
					RaycastHit hit;
					
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					
					if (Physics.Raycast(ray, out hit))
					{
						// On an occupied cell the occupant's tag chooses the ship or the tower
						// panel, and other tags open nothing. An empty cell opens the bonus panel
						// unless its state is Sea; ShowShip and ShowTower switch the panels
						// themselves, while Show needs EnableShow.
						if(hit.collider.GetComponent<GridItem>().BoatOnGrid!=null)
						{
							if(hit.collider.GetComponent<GridItem>().BoatOnGrid.tag == ("TeamA") || hit.collider.GetComponent<GridItem>().BoatOnGrid.tag == ("TeamB"))
							{
								ShowShip(hit.collider.GetComponent<GridItem>().transform);
								showBonusInfo= true;
								stationaryed = true;
								moved = false;
							}
							if(hit.collider.GetComponent<GridItem>().BoatOnGrid.tag == ("TowerA") || hit.collider.GetComponent<GridItem>().BoatOnGrid.tag == ("TowerB"))
							{
								ShowTower(hit.collider.GetComponent<GridItem>().transform);
								showBonusInfo= true;
								stationaryed = true;
								moved = false;
							}
							
						}
						else if(hit.collider.GetComponent<GridItem>().gridState!=	GridItem.GridState.Sea)
						{
							Show(hit.collider.GetComponent<GridItem>().transform);
							showBonusInfo= true;
							stationaryed = true;
							moved = false;
							EnableShow();
						}
					}
					
					// Runs after the raycast whether or not it hit, so a long press is also tested
					// against the bonus slot rects. If a tooltip opens, TouchActiveBonus hides
					// whatever world panel the raycast just showed.
					TouchActiveBonus();
					
					done = true;
				}
			}
			
			else if (Input.GetTouch(0).phase == TouchPhase.Moved && !moved && !stationaryed)
			{
				
				Vector2 touchPosition = Input.GetTouch(0).position;
				Vector2 difference = touchPosition - startPosition;
				// Euclidean length of the drag. A drag of (9,12) gives exactly 15, which is not
				// over the threshold, so it still counts as a tap.
				float distance = Mathf.Sqrt(Mathf.Pow( difference.x, 2f) + Mathf.Pow( difference.y, 2f));
				if (distance > 15f)
				{ 
					moved = true;
					StartCamMove = false;
				}
			}
		}
		
		//StartTimer
		if(StartTimer > 0)
		{
			// StartTimer and the camera glides use deltaTime, so they follow Time.timeScale.
			StartTimer -= Time.deltaTime; 
		}
		
		if(StartTimer < 0)
		{
			StartTimer=0;
			StartCamMove = true;
		}
		
		if(StartCamMove)
		{
			// Glides at 7 world units per second. MoveTowards returns the target exactly once it
			// is within one step, so the equality test does end the glide. Arrival sets
			// StartMoveDone, which the tutorial overlays wait for, and gives the tutorial a 2 s
			// NextHandleTimer.
			g.Camera.transform.position = Vector3.MoveTowards(g.Camera.transform.position, new Vector3(9.5f,9f,-7.3f), Time.deltaTime*7);
			if(g.Camera.transform.position == new Vector3(9.5f,9f,-7.3f))
			{
				StartCamMove =false;
				StartMoveDone = true;
				if(TutorialOn)
				{
					Tutorial t = GetComponent<Tutorial>();
					t.NextHandleTimer = 2f;
				}
			}
		}
		else if(MiddleCamMove)
		{
			g.Camera.transform.position = Vector3.MoveTowards(g.Camera.transform.position, new Vector3(13.8f + g.Camera.GetComponent<CameraControl>().MoveWaveX,9f,-7.3f), Time.deltaTime*7);
			if(g.Camera.transform.position == new Vector3(13.8f + g.Camera.GetComponent<CameraControl>().MoveWaveX,9f,-7.3f))
			{
				MiddleCamMove =false;
			}
		}
		
		//Tutorial TuchTimer
		if(TutorialOn)
		{
			Tutorial t = GetComponent<Tutorial>();
			
			// Runs the circle pulse only on tutorial steps 10, 50, 60 and 100, and only after
			// Tutorial.NextHandleTimer has reached 0.
			if((t.NextHandleTimer == 0 && t.TutAction == 50) || (t.NextHandleTimer == 0 && t.TutAction == 60) || (t.NextHandleTimer == 0 && t.TutAction == 100) || (t.NextHandleTimer == 0 && t.TutAction == 10))
			{
				if(TouchTimer >0)
				{
					TouchTimer -= Time.deltaTime; 
				}
				
				if(TouchTimer < 1.1f)
				{
					TouchCircle = true;
				}
				
				if(TouchTimer < 0.8f)
				{
					TouchCircleOn = true;
				}
				
				if(TouchTimer <0)
				{
					TouchTimer= 1.4f;
					TouchCircle = false;
					TouchCircleOn = false;
				}
			}
		}
		
		//Quit
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape moves from any other state to Pauze. In Pauze it opens the quit dialog, and
			// with the dialog open it quits.
			if(g.levelState != GameMaster.LevelState.Pauze)
			{
				g.levelState = GameMaster.LevelState.Pauze;
				Time.timeScale = 1;
			}
			else if(!quitopen)
			{
				quitopen = true;
			}
			else{
			Application.Quit();}
		}
	}
	
	/// <summary>
	/// Hit test for the bonus slots, called from the long-press branch of Update, so GetTouch(0)
	/// exists. Slots count only when their PlayLevel unlock is met: at PlayLevel 12, Health is slot
	/// 1 and Cannon slot 2.
	/// </summary>
	void TouchActiveBonus()
	{
		GameMaster g = GetComponent<GameMaster>();
		
		int numberBonus=1;
		// The slots follow the buttons as OnGUI draws them from the right: Health, Defense,
		// Defense round, Cannon, Cannon round.
		if(g.PlayLevel > 10)
		{
			// Touch positions start at the bottom-left, so a rect at y = OB_B covers the bottom
			// row that OnGUI draws at Screen.height-(Button_B*4+OB_B). At 1024 px wide, slot 1
			// spans x 934 to 1014 and slot 2 starts at x 844.
			Rect Active = new Rect(
				Screen.width - (Button_B*4+OB_B)*numberBonus,
				OB_B, 
				Button_B*4,
				Button_B*4);
			if(Active.Contains(Input.GetTouch(0).position)) 
			{
				ShowActiveBonus=true;
				ShowNumber = numberBonus;

				this.ActiveBonusInfo = "Heal your ship \n health 100%";
			}
			numberBonus++;
		}
		
		if(g.PlayLevel > 15)
		{
			Rect Active = new Rect(
				Screen.width - (Button_B*4+OB_B)*numberBonus,
				OB_B, 
				Button_B*4,
				Button_B*4);
			if(Active.Contains(Input.GetTouch(0).position)) 
			{
				ShowActiveBonus=true;
				ShowNumber = numberBonus;

				this.ActiveBonusInfo = "Defense 1 turn \n multiplier x1";
			}
			numberBonus++;
		}
		
		if(g.PlayLevel > 25)
		{
			Rect Active = new Rect(
				Screen.width - (Button_B*4+OB_B)*numberBonus,
				OB_B, 
				Button_B*4,
				Button_B*4);
			if(Active.Contains(Input.GetTouch(0).position)) 
			{
				ShowActiveBonus=true;
				ShowNumber = numberBonus;

				this.ActiveBonusInfo = "Defense hole round \n multiplier x1";
			}
			numberBonus++;
		}
		
		if(g.PlayLevel > 5)
		{
			Rect Active = new Rect(
				Screen.width - (Button_B*4+OB_B)*numberBonus,
				OB_B, 
				Button_B*4,
				Button_B*4);
			if(Active.Contains(Input.GetTouch(0).position)) 
			{
				ShowActiveBonus=true;
				ShowNumber = numberBonus;

				this.ActiveBonusInfo = "Attack 1 turn \n multiplier x1";
			}
			numberBonus++;
		}
		
		if(g.PlayLevel > 20)
		{
			Rect Active = new Rect(
				Screen.width - (Button_B*4+OB_B)*numberBonus,
				OB_B, 
				Button_B*4,
				Button_B*4);
			if(Active.Contains(Input.GetTouch(0).position)) 
			{
				ShowActiveBonus=true;
				ShowNumber = numberBonus;

				this.ActiveBonusInfo = "Attack hole round \n multiplier x1";
			}
			numberBonus++;
		}
		
		// Opening a tooltip marks the touch as used, so its release keeps the tooltip open, and it
		// clears any world panel.
		if(ShowActiveBonus)
		{
			stationaryed = true;
			showBonusInfo = false;
			DisableShow();
		}
	}
		
	/// <summary>
	/// Puts the panel 3 units along x and 2 along z from the cell and titles it with the GridItem
	/// state name. The bonus line is taken from Teams.ActiveBoat, not from the cell, and only for
	/// Wave or Wirl cells; other states keep the text from before.
	/// </summary>
	public void Show(Transform grid)
	{
		BonusInfoWindow.position = new Vector3(grid.position.x +3,grid.position.y,grid.position.z+2);
		BonusInfoWindow.GetComponent<BonusInfo>().Title.GetComponent<TextMesh>().text = grid.GetComponent<GridItem>().gridState.ToString();
		
		if(grid.GetComponent<GridItem>().gridState == GridItem.GridState.Wave)
		{
			BonusInfoWindow.GetComponent<BonusInfo>().Bonus.GetComponent<TextMesh>().text = GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().WaveBonus.ToString();
		}
		else if(grid.GetComponent<GridItem>().gridState == GridItem.GridState.Wirl)
		{
			BonusInfoWindow.GetComponent<BonusInfo>().Bonus.GetComponent<TextMesh>().text = GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().WhirleBonus.ToString();
		}
	}
	
	/// <summary>
	/// Damage and defense are shown as base value plus the boat's current bonus, so an active bonus
	/// shows up in the panel.
	/// </summary>
	public void ShowShip(Transform grid)
	{
		ShipInfoWindow.position = new Vector3(grid.position.x +3,grid.position.y,grid.position.z+4);
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Title.GetComponent<TextMesh>().text = grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Boat>().Name.ToString();
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Health.GetComponent<TextMesh>().text = grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Boat>().curHealth.ToString();
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Damage.GetComponent<TextMesh>().text = (grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Boat>().Damage +grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Boat>().Attackbonus).ToString();
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Defense.GetComponent<TextMesh>().text = (grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Boat>().Defence +grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Boat>().Defensebonus).ToString();
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Range.GetComponent<TextMesh>().text = grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Boat>().RangeAttack.ToString();
		
		ShipInfoWindow.gameObject.SetActive(true);
		BonusInfoWindow.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Same layout as ShowShip but read from the Tower component, with no bonus added and Range in
	/// place of RangeAttack.
	/// </summary>
	public void ShowTower(Transform grid)
	{
		ShipInfoWindow.position = new Vector3(grid.position.x +3,grid.position.y,grid.position.z+4);
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Title.GetComponent<TextMesh>().text = grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Tower>().Name.ToString();
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Health.GetComponent<TextMesh>().text = grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Tower>().curHealth.ToString();
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Damage.GetComponent<TextMesh>().text = grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Tower>().Damage.ToString();
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Defense.GetComponent<TextMesh>().text = grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Tower>().Defence.ToString();
		ShipInfoWindow.GetComponent<ShipObjectInfo>().Range.GetComponent<TextMesh>().text = grid.GetComponent<GridItem>().BoatOnGrid.GetComponent<Tower>().Range.ToString();
		
		ShipInfoWindow.gameObject.SetActive(true);
		BonusInfoWindow.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The two panels are kept exclusive: showing the bonus panel hides the ship panel.
	/// </summary>
	public void EnableShow()
	{
		BonusInfoWindow.gameObject.SetActive(true);
		ShipInfoWindow.gameObject.SetActive(false);
	}
	
	public void DisableShow()
	{
		BonusInfoWindow.gameObject.SetActive(false);
		ShipInfoWindow.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Runs once per IMGUI event. Each GUI.Button both draws and reports a click, so a button's
	/// action runs only in the event that completes that click.
	/// </summary>
	void OnGUI() 
	{
		GameMaster g = GetComponent<GameMaster>();
		
		//Demo
		if(g.demo)
		{
			// Uses 70% of the tutorial strip height, so it lies on the same bottom edge as the
			// tutorial window.
			GUI.Label(new Rect(0, Screen.height-Tut_W100*0.7f,Screen.width,Tut_W100*0.7f),"Demo version",TextInfoTitleMiddle);
		}
		
		
		if(g.levelState == GameMaster.LevelState.LevelPlaying)
		{
			GUI.DrawTexture(new Rect(Screen.width/2-HS_W/2, 0, HS_W,HS_H),BattleLogo);
			// The level number is drawn twice in one rect, shadow style first, so the TextLevel
			// pass lands on top.
			GUI.Label(new Rect(Screen.width/2-HS_W/2,0,HS_W,HS_H),g.PlayLevel + "",TextLevelshadow);
			GUI.Label(new Rect(Screen.width/2-HS_W/2,0,HS_W,HS_H),g.PlayLevel + "",TextLevel);
			
			// At 1024 px wide, HS_W is 106 and HSBar_W is 161, so the left bar starts at x =
			// 512-161-53 = 298 and the right one at 565. With a 153 px life width, ProcentA 50
			// fills 76.5 px.
			GUI.DrawTexture(new Rect(Screen.width/2-HSBar_W-HS_W/2 +HSBorder, OB_B+ HSBorder, HSLife_W,HSLife_H),HealthTeamBlack);
			GUI.DrawTexture(new Rect(Screen.width/2+HS_W/2 +HSBorder, OB_B+ HSBorder, HSLife_W,HSLife_H),HealthTeamBlack);
			
			GUI.DrawTexture(new Rect(Screen.width/2-HSBar_W-HS_W/2 +HSBorder, OB_B+ HSBorder, HSLife_W*(ProcentA/100f),HSLife_H),HealthTeamLife);
			GUI.DrawTexture(new Rect(Screen.width/2+HS_W/2 +HSBorder, OB_B+ HSBorder, HSLife_W*(ProcentB/100f),HSLife_H),HealthTeamLife);
			
			GUI.Label(new Rect(Screen.width/2-HSBar_W-HS_W/2,OB_B,HSBar_W,HSBar_H),ProcentA + "%",HealthTeamBar);
			GUI.Label(new Rect(Screen.width/2+HS_W/2,OB_B,HSBar_W,HSBar_H),ProcentB + "%",HealthTeamBar);
			
			if(MultipleWaves)
			{
				if(MinWave < CurWave)
				{
					// Green once CurWave is above MinWave: with MinWave 3, wave 4 is green and
					// wave 3 is not.
					GUI.Label(new Rect(OB_B , OB_B, OB_B*13,HSBar_H), ("Wave: " + CurWave + "/" + MaxWave),WaveBoxGroen);
				}
				else
				{
					GUI.Label(new Rect(OB_B , OB_B, OB_B*13,HSBar_H), ("Wave: " + CurWave + "/" + MaxWave),WaveBox);
				}
			}
			
			//Lobby Button
			if(GUI.Button(new Rect(Screen.width-OB_B-Button_B*4, OB_B,Button_B*4,Button_B*4),"", Lobby)){
			g.levelState = GameMaster.LevelState.Pauze;}
			
			// The record control cycles through RecStart, RecRecord (which pauses) and RecContinue
			// in one rect left of the lobby button. RecStop is added further left only while a
			// recording is paused.
			if(GetComponent<FBHandler>().Everyplay)
			{
				if(!GetComponent<EveryplayHandler>().isRecording)
				{
					if(GUI.Button(new Rect(Screen.width-OB_B-Button_B*8, OB_B,Button_B*4,Button_B*4),"", RecStart))
					{	
					GetComponent<EveryplayHandler>().StartRecording();
					}
				}
				
				if(GetComponent<EveryplayHandler>().isRecording)
				{
					if(!GetComponent<EveryplayHandler>().isPaused)
					{
						if(GUI.Button(new Rect(Screen.width-OB_B-Button_B*8, OB_B,Button_B*4,Button_B*4),"", RecRecord))
						{	
							GetComponent<EveryplayHandler>().PauzeRecording();
						}
					}
				}
				
				if(GetComponent<EveryplayHandler>().isRecording && GetComponent<EveryplayHandler>().isPaused)
				{
					if(GUI.Button(new Rect(Screen.width-OB_B-Button_B*8, OB_B,Button_B*4,Button_B*4),"", RecContinue))
					{	
					GetComponent<EveryplayHandler>().ResumeRecording();
					}
				}
				
				if(GetComponent<EveryplayHandler>().isRecording && GetComponent<EveryplayHandler>().isPaused)
				{
					if(GUI.Button(new Rect(Screen.width-OB_B*3-Button_B*12, OB_B,Button_B*4,Button_B*4),"", RecStop))
					{	
					GetComponent<EveryplayHandler>().PlayLastRecording();
					}
				}
			}
			
			//Skip level
			if(g.dev)
			{
				// Extra button under the lobby button that calls NextWave, drawn only while
				// GameMaster.dev is set.
				if(GUI.Button(new Rect(Screen.width-OB_B-Button_B*4, OB_B+OB_B+Button_B*4,Button_B*4,Button_B*4),"", OptionText))
				{g.NextWave();}
			}
			
			//Current Ship
			if(GetComponent<Teams>().ActiveBoat !=null)
			{
				// The frame colour follows the side: TeamA and TowerA get the TeamA style, every
				// other tag TeamB. The icon comes from Boat for ships and from Tower otherwise,
				// inset by OB_B for towers.
				if(GetComponent<Teams>().ActiveBoat.tag == ("TeamA") || GetComponent<Teams>().ActiveBoat.tag == ("TowerA"))
				{
					GUI.Box(new Rect(OB_B, Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4), "",TeamA);
				}else{
					GUI.Box(new Rect(OB_B, Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4), "",TeamB);
				}
				if(GetComponent<Teams>().ActiveBoat.tag == ("TeamA") || GetComponent<Teams>().ActiveBoat.tag == ("TeamB"))
				{
					GUI.DrawTexture(new Rect(OB_B, Screen.height - (Button_B*4+OB_B), Button_B*4,Button_B*4),GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().Icon);
				}else{
					GUI.DrawTexture(new Rect(OB_B+OB_B/2, Screen.height - (Button_B*4+OB_B), Button_B*4-OB_B,Button_B*4),GetComponent<Teams>().ActiveBoat.GetComponent<Tower>().Icon);
				}
			}
			//Next ship 1
			if(GetComponent<Teams>().NextShip1 !=null)
			{
				if(GetComponent<Teams>().NextShip1.tag == ("TeamA") || GetComponent<Teams>().NextShip1.tag == ("TowerA"))
				{
					// Next-ship icons are OB_H squares to the right of the current-ship frame: at
					// 1024 px wide, NextShip1 at x = 100 and NextShip2 at x = 165.
					GUI.Box(new Rect(Button_B*4+OB_B*2, Screen.height - OB_H-OB_B*2,OB_H,OB_H),"", TeamA);
				}else{
					GUI.Box(new Rect(Button_B*4+OB_B*2, Screen.height - OB_H-OB_B*2,OB_H,OB_H),"", TeamB);
				}
				if(GetComponent<Teams>().NextShip1.tag == ("TeamA") || GetComponent<Teams>().NextShip1.tag == ("TeamB"))
				{
					GUI.DrawTexture(new Rect(Button_B*4+OB_B*2, Screen.height - OB_H-OB_B*2,OB_H,OB_H),GetComponent<Teams>().NextShip1.GetComponent<Boat>().Icon);
				}else{
					GUI.DrawTexture(new Rect(Button_B*4+OB_B*2+OB_B/2, Screen.height - OB_H-OB_B*2,OB_H-OB_B,OB_H),GetComponent<Teams>().NextShip1.GetComponent<Tower>().Icon);
				}
			}
			//Next ship 2
			if(GetComponent<Teams>().NextShip2 !=null) 
			{
				if(GetComponent<Teams>().NextShip2.tag == ("TeamA") || GetComponent<Teams>().NextShip2.tag == ("TowerA"))
				{
					GUI.Box(new Rect(Button_B*4+OB_B*2.5f+OB_H, Screen.height - OB_H-OB_B*2,OB_H,OB_H),"",TeamA);
				}else{
					GUI.Box(new Rect(Button_B*4+OB_B*2.5f+OB_H, Screen.height - OB_H-OB_B*2,OB_H,OB_H),"",TeamB);
				}
				
				if(GetComponent<Teams>().NextShip2.tag == ("TeamA") || GetComponent<Teams>().NextShip2.tag == ("TeamB"))
				{
					GUI.DrawTexture(new Rect(Button_B*4+OB_B*2.5f+OB_H, Screen.height - OB_H-OB_B*2,OB_H,OB_H),GetComponent<Teams>().NextShip2.GetComponent<Boat>().Icon);
				}else{
					GUI.DrawTexture(new Rect(Button_B*4+OB_B*2.5f+OB_H+OB_B/2, Screen.height - OB_H-OB_B*2,OB_H-OB_B,OB_H),GetComponent<Teams>().NextShip2.GetComponent<Tower>().Icon);
				}
			}
			
			// Bonus counts come from BonusesList[0]. Slot order and unlock levels match
			// TouchActiveBonus exactly, so tooltips line up with the buttons.
			LevelStatsInfo Lm =  GetComponent<LevelStatsInfo>();
			
			//Buttons bonuses
			int numberBonus=1;
			if(g.PlayLevel > 10)
			{
				if(Lm.BonusesList[0].HealthX1Turn > 0)
				{
					// GUI.Button is called first, so the button is always drawn. The tests after
					// && only gate the action: no tutorial or tooltip open, a TeamA ship active,
					// no bonus already active, Round not set and, for health, missing health. The
					// count falls by one and AddBonus gets 2.
					if(GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusHealthx1) 
						&& !TutorialOn
						&& !ShowActiveBonus
						&& GetComponent<Teams>().ActiveBoat.tag == ("TeamA")
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().BonusActive
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().Round
						&& GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().curHealth < GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().maxHealth)
					{
						Lm.BonusesList[0].HealthX1Turn--;
						GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().AddBonus(2);
					}
				}
				else{GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusHealthx1Locked);}
				
				// The remaining count is drawn over the button in the same rect. BonusQualtity's
				// padding pushes it toward the lower-right corner.
				GUI.Label(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),Lm.BonusesList[0].HealthX1Turn + "",BonusQualtity);
				numberBonus++;
			}
			
			if(g.PlayLevel > 15)
			{
				if(Lm.BonusesList[0].DefenseX1Turn > 0)
				{
					if(GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusDefensex1)
						&& !TutorialOn
						&& !ShowActiveBonus
						&& GetComponent<Teams>().ActiveBoat.tag == ("TeamA")
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().BonusActive
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().Round)
					{
						Lm.BonusesList[0].DefenseX1Turn--;
						// Passes 3 to AddBonus. The round, cannon and cannon-round slots below
						// pass 5, 1 and 4.
						GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().AddBonus(3);}
				}
				else{GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusDefensex1Locked);}
				
				GUI.Label(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),Lm.BonusesList[0].DefenseX1Turn + "",BonusQualtity);
				numberBonus++;
			}
			
			if(g.PlayLevel > 25)
			{
				if(Lm.BonusesList[0].DefenseX1Round > 0)
				{
					if(GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusDefensex1Round)
						&& !TutorialOn
						&& !ShowActiveBonus
						&& GetComponent<Teams>().ActiveBoat.tag == ("TeamA")
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().BonusActive
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().Round)
					{
						Lm.BonusesList[0].DefenseX1Round--;
						GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().AddBonus(5);
						}
				}
				else{GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusDefensex1RoundLocked);}
				
				GUI.Label(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),Lm.BonusesList[0].DefenseX1Round + "",BonusQualtity);
				numberBonus++;
			}
			
			if(g.PlayLevel > 5) 
			{
				if(Lm.BonusesList[0].CannonX1Turn > 0)
				{
					if(GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusCannonx1)
						&& !TutorialOn
						&& !ShowActiveBonus
						&& GetComponent<Teams>().ActiveBoat.tag == ("TeamA")
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().BonusActive
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().Round)
					{
						Lm.BonusesList[0].CannonX1Turn--;
						GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().AddBonus(1);}
				}
				else{GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusCannonx1Locked);}
				
				GUI.Label(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),Lm.BonusesList[0].CannonX1Turn + "",BonusQualtity);
				numberBonus++;
			}
			
			if(g.PlayLevel > 20) 
			{
				if(Lm.BonusesList[0].CannonX1Round > 0)
				{
					if(GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusCannonx1Round)
						&& !TutorialOn
						&& !ShowActiveBonus
						&& GetComponent<Teams>().ActiveBoat.tag == ("TeamA")
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().BonusActive
						&& !GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().Round)
					{
						Lm.BonusesList[0].CannonX1Round--;
						GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().AddBonus(4);}
				}
				else{GUI.Button(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),"",BonusCannonx1RoundLocked);}
				
				GUI.Label(new Rect(Screen.width - (Button_B*4+OB_B)*numberBonus,Screen.height - (Button_B*4+OB_B),Button_B*4,Button_B*4),Lm.BonusesList[0].CannonX1Round + "",BonusQualtity);
				numberBonus++;
			}
			
			if(ShowActiveBonus)
			{
				// The tooltip box is three slots wide, so for slots 1 and 2 it is pinned to end
				// OB_B from the right edge (x 774 at 1024 wide). From slot 3 it starts at the slot
				// itself (x 754 for slot 3), and the pointer always sits above the chosen slot.
				if(ShowNumber < 3)
				{
				GUI.Box(new Rect(Screen.width - (Button_B*12+OB_B), Screen.height - (Button_B*10+OB_B+OB_B*1.5f),Button_B*4*3, Button_B*6), this.ActiveBonusInfo, ActiveBonusWindow);
				}
				else
				{
				GUI.Box(new Rect(Screen.width - (Button_B*4+OB_B)*ShowNumber, Screen.height - (Button_B*10+OB_B+OB_B*1.5f),Button_B*4*3, Button_B*6), this.ActiveBonusInfo, ActiveBonusWindow);
				}
				GUI.DrawTexture(new Rect(Screen.width - (Button_B*4+OB_B)*ShowNumber, Screen.height - (Button_B*8+OB_B),Button_B*4,Button_B*4),ActiveBonusWijzer);
		}
	}
	
		else if(g.levelState == GameMaster.LevelState.Pauze)
		{
			// Pause overlay. The four main-menu buttons are stacked OB_H+OB_B/2 apart: at 1024x768
			// they sit at y 294, 359, 424 and 489.
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),"",Black40);
			
			if(!showOptions)
			{
				//Window
				GUI.DrawTexture(new Rect(Screen.width/2-Option_W/2,Screen.height/2-Option_H/2,Option_W,Option_H),OptionWindow);
				//Continue
				if(GUI.Button(new Rect(Screen.width/2-OB_W/2,Screen.height/2-OB_H*2-OB_B*0.75f+OB_H/1.6f ,OB_W,OB_H),"Continue",Options))
				{
				g.levelState = GameMaster.LevelState.LevelPlaying;
				Time.timeScale = 1;}
				//Replay
				if(GUI.Button(new Rect(Screen.width/2-OB_W/2,Screen.height/2-OB_H*1-OB_B*0.25f+OB_H/1.6f ,OB_W,OB_H),"Replay",Options)){
				// Reset runs before ReplayLevel, and any recording is stopped. The Home button
				// below follows the same order with IsLobby.
				GetComponent<GameMaster>().Reset();
				GetComponent<GameMaster>().ReplayLevel();Time.timeScale = 1;
				GetComponent<EveryplayHandler>().StopRecording();}
				//Options
				if(GUI.Button(new Rect(Screen.width/2-OB_W/2,Screen.height/2-OB_H*0f+OB_B*0.25f+OB_H/1.6f ,OB_W,OB_H),"Options",Options)){
				showOptions = true;}
				//Lobby
				if(GUI.Button(new Rect(Screen.width/2-OB_W/2,Screen.height/2+OB_H*1+OB_B*0.75f+OB_H/1.6f ,OB_W,OB_H),"Home",Options)) {
				GetComponent<GameMaster>().Reset();
				GetComponent<GameMaster>().IsLobby();Time.timeScale = 1;
				GetComponent<EveryplayHandler>().StopRecording();}
				
			}else if(showOptions)
			{
				PlayerMaster p = GetComponent<PlayerMaster>();
				//Options message
				GUI.DrawTexture(new Rect(Screen.width/2-Option_W2/2,Screen.height/2-Option_H/2,Option_W2,Option_H),OptionWindow2);
				//Sound
				GUI.Label(new Rect(Screen.width/2-OB_W+OB_B*4,Screen.height/2-OB_H*2-OB_B*0.75f+OB_H/1.6f ,OB_W,OB_H),"Sound effects",OptionText);
				//Music
				GUI.Label(new Rect(Screen.width/2-OB_W+OB_B*4,Screen.height/2-OB_H*1-OB_B*0.25f+OB_H/1.6f ,OB_W,OB_H),"Music",OptionText);
				//AA
				GUI.Label(new Rect(Screen.width/2-OB_W+OB_B*4,Screen.height/2-OB_H*0f+OB_B*0.25f+OB_H/1.6f ,OB_W,OB_H),"Anti aliasing",OptionText);
				
				//Everyplay
				GUI.Label(new Rect(Screen.width/2+OB_B+OB_H,Screen.height/2-OB_H*2-OB_B*0.75f+OB_H/1.6f ,OB_W,OB_H),"Everyplay",OptionText);
				//Face cam
				GUI.Label(new Rect(Screen.width/2+OB_B+OB_H,Screen.height/2-OB_H*1-OB_B*0.25f+OB_H/1.6f ,OB_W,OB_H),"Face cam on",OptionText);
				
				//Checkbox
				if(!p.SoundEffect)
				{
					// The checkbox style drawn depends on the current flag. A click flips the
					// PlayerMaster flag and writes the new value to PlayerPrefs at once.
					if(GUI.Button(new Rect(Screen.width/2-OB_W-OB_B*2.5f, Screen.height/2-OB_H*2-OB_B*0.75f+OB_H/1.6f, OB_H, OB_H ),"", CheckboxCheck)) {
					p.SoundEffect = true;
					PlayerPrefs.SetInt("SoundEffect",1);}
				}else if(GUI.Button(new Rect(Screen.width/2-OB_W-OB_B*2.5f, Screen.height/2-OB_H*2-OB_B*0.75f+OB_H/1.6f, OB_H, OB_H ),"", Checkbox)) {
					p.SoundEffect = false;
					PlayerPrefs.SetInt("SoundEffect",0);}
				
				if(!p.Music)
				{
					if(GUI.Button(new Rect(Screen.width/2-OB_W-OB_B*2.5f, Screen.height/2-OB_H*1-OB_B*0.25f+OB_H/1.6f, OB_H, OB_H ),"", CheckboxCheck)){
					p.Music = true;
					PlayerPrefs.SetInt("Music",1);
					// Music is mirrored onto CameraControl.MusicOnOff with the opposite value:
					// Music on sets MusicOnOff false.
					GetComponent<GameMaster>().Camera.GetComponent<CameraControl>().MusicOnOff = false;}
				}else if(GUI.Button(new Rect(Screen.width/2-OB_W-OB_B*2.5f, Screen.height/2-OB_H*1-OB_B*0.25f+OB_H/1.6f, OB_H, OB_H ),"", Checkbox)){
					p.Music=false;
					PlayerPrefs.SetInt("Music",0);
					g.Camera.GetComponent<CameraControl>().MusicOnOff = true;}
				
				if(!p.Aliasing)
				{
					if(GUI.Button(new Rect(Screen.width/2-OB_W-OB_B*2.5f, Screen.height/2-OB_H*0f+OB_B*0.25f+OB_H/1.6f, OB_H, OB_H ),"", CheckboxCheck)){
					// Aliasing true goes with a stored 0 and antiAliasing 0, and false with a
					// stored 1 and antiAliasing 2.
					p.Aliasing = true;
					PlayerPrefs.SetInt("Aliasing",0);
					QualitySettings.antiAliasing = 0;}
				}else if(GUI.Button(new Rect(Screen.width/2-OB_W-OB_B*2.5f, Screen.height/2-OB_H*0f+OB_B*0.25f+OB_H/1.6f, OB_H, OB_H ),"", Checkbox)){
				p.Aliasing =false;
				PlayerPrefs.SetInt("Aliasing",1);
				QualitySettings.antiAliasing = 2;
				}
				
				if(p.Everyplay)
				{
					if(GUI.Button(new Rect(Screen.width/2, Screen.height/2-OB_H*2-OB_B*0.75f+OB_H/1.6f, OB_H, OB_H ),"", CheckboxCheck))
					{
					p.Everyplay=false;
					GetComponent<FBHandler>().Everyplay = false;
					PlayerPrefs.SetInt("Everyplay",1);
					}
				}else if(GUI.Button(new Rect(Screen.width/2, Screen.height/2-OB_H*2-OB_B*0.75f+OB_H/1.6f, OB_H, OB_H ),"", Checkbox))
				{
					// Turning recording on needs EveryplayHandler.canRecord, otherwise the click
					// does nothing. The stored value is 0 for on and 1 for off, and
					// FBHandler.Everyplay is kept equal to the PlayerMaster flag.
					if(GetComponent<EveryplayHandler>().canRecord)
					{
					p.Everyplay=true;
					GetComponent<FBHandler>().Everyplay = true;
					PlayerPrefs.SetInt("Everyplay",0);
					}
				}
				
				if(p.FaceCam)
				{
					if(GUI.Button(new Rect(Screen.width/2, Screen.height/2-OB_H*1-OB_B*0.25f+OB_H/1.6f, OB_H, OB_H ),"", CheckboxCheck)){
					p.FaceCam=false;
					GetComponent<EveryplayHandler>().recordingPermissionGranted = false;
					PlayerPrefs.SetInt("FaceCam",0);
					}
				}else if(GUI.Button(new Rect(Screen.width/2, Screen.height/2-OB_H*1-OB_B*0.25f+OB_H/1.6f, OB_H, OB_H ),"", Checkbox)){
				// Turning face cam on only calls FacecamRequest; p.FaceCam and the stored value
				// are not set here. Turning it off clears them and the recording permission
				// directly.
				GetComponent<EveryplayHandler>().FacecamRequest();
				}
				//Close
				if(GUI.Button(new Rect(Screen.width/2-OB_W/2,Screen.height/2+OB_H*1+OB_B*0.75f+OB_H/1.6f ,OB_W,OB_H),"Close",Options)){
				g.levelState = GameMaster.LevelState.LevelPlaying;
				showOptions = false;}
			}
			
			
			
			//Menu
			GUI.Label(new Rect(Screen.width/2-Ribbon_W/2, Screen.height/2-Button_B*9, Ribbon_W,Box1_H),"Menu",TextInfoTitleMiddle);
		}
		
		
		//Result box's
		
		else if(g.levelState == GameMaster.LevelState.GameDone)
		{
			// DeadNumber picks the banner: 0 defeat, 1 victory, 2 passed. It grows with
			// FactorSlidein, which Update sets from FinishedTime.
			if(g.DeadNumber ==  0)
			{
				// The defeat banner uses the narrower TDef_W but the same height as the other
				// banners. All of them stay centred while they grow.
				GUI.DrawTexture(new Rect(Screen.width/2-TDef_W*FactorSlidein/2,Screen.height/2-TVic_H*FactorSlidein/2,TDef_W*FactorSlidein,TVic_H*FactorSlidein),TextDefeat);
			}
			else if(g.DeadNumber == 1)
			{
				GUI.DrawTexture(new Rect(Screen.width/2-TVic_W*FactorSlidein/2,Screen.height/2-TVic_H*FactorSlidein/2,TVic_W*FactorSlidein,TVic_H*FactorSlidein),TextVictorie);
			}
			else if(g.DeadNumber == 2)
			{
				GUI.DrawTexture(new Rect(Screen.width/2-TVic_W*FactorSlidein/2,Screen.height/2-TVic_H*FactorSlidein/2,TVic_W*FactorSlidein,TVic_H*FactorSlidein),TextPassed);
			}
		}
		
		
		else if(g.levelState == GameMaster.LevelState.Finshed)
		{
			// isSkip takes precedence over any result. Then isPassed together with isDead shows
			// the defeat backdrop titled "Passed" with the real score, isDead alone shows "Defeat"
			// with 0, and any other case is a victory with a third, Continue button.
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),"",Black80);

			if(g.isSkip)
			{
				GUI.BringWindowToFront(1);
				GUI.BringWindowToFront(2);
				
				GUI.Window (2, new Rect (Screen.width/2-Tut_W100*1.5f,Screen.height/2-Tut_W100*0.6f,Tut_W100*2.7f,Tut_W100*1.3f), SkipWin, "",QuitWindow);
			}
			else if(g.isPassed && g.isDead)
			{
				//Window defeat
				GUI.DrawTexture(new Rect(Screen.width/2-Box1_W/2,Screen.height/2-Box1_H/2,Box1_W,Box1_H),Defeat);
				
				//menu
				if(GUI.Button(new Rect(Screen.width/2-Button_W*1.0f, Button_T + Button_B*1.5f ,Button_W,Button_W),"",FBhome)){
				GetComponent<GameMaster>().Reset();
				GetComponent<GameMaster>().IsLobby();}
				//retry
				if(GUI.Button(new Rect(Screen.width/2, Button_T + Button_B*1.5f ,Button_W,Button_W),"",FBreplay)){
				GetComponent<GameMaster>().Reset();
				GetComponent<GameMaster>().ReplayLevel();}
				
				//headbar
				GUI.DrawTexture(new Rect(Screen.width/2-Ribbon_W/2, Screen.height/2-Box1_H/2-Ribbon_H/2 ,Ribbon_W,Ribbon_H),Ribbon);
				
				GUI.Label(new Rect(Screen.width/2-Ribbon_W/2, Screen.height/2-Box1_H/2-OB_B*19, Ribbon_W,Box1_H),"Passed",FinshedText);
				GUI.Label(new Rect(Screen.width/2-Button_W/2, Screen.height/2-Button_W/2+OB_B*6, Button_W,Button_W),Score +"",FinshedScoreText);
				
				//let everyone know
				if(!GetComponent<FBHandler>().SocialOff)
				{
					if(GetComponent<FBHandler>().Facebook)
					{
						// The share row appears only when social features are on and Facebook is
						// enabled. With a recording available, share and replay sit side by side;
						// otherwise the share button alone is centred (x = centre-0.875*Button_W,
						// 1.75*Button_W wide).
						if(GetComponent<FBHandler>().Everyplay && GetComponent<EveryplayHandler>().hasRecord)
						{
							if(GUI.Button(new Rect(Screen.width/2 - Button_W*1.8f, Button_T + Button_W*1.5f, Button_W*1.75f,Button_W/2 ),"",FBshare)){
							GetComponent<FBHandler>().FBLogin(0);
							}
							
							if(GUI.Button(new Rect(Screen.width/2 + Button_W*0.1f, Button_T + Button_W*1.5f, Button_W*1.75f,Button_W/2 ),"",EveryReplay)){
							GetComponent<EveryplayHandler>().PlayLastRecording();
							}
						}
						else
						{
							//Facebook
							if(GUI.Button(new Rect(Screen.width/2 - Button_W*0.875f, Button_T + Button_W*1.5f, Button_W*1.75f,Button_W/2 ),"",FBshare)){
								GetComponent<FBHandler>().FBLogin(0);
								}
						}
						
					}
				}
				
			}
			else if(g.isDead)
			{
				//Window defeat
				GUI.DrawTexture(new Rect(Screen.width/2-Box1_W/2,Screen.height/2-Box1_H/2,Box1_W,Box1_H),Defeat);
				
				//menu
				if(GUI.Button(new Rect(Screen.width/2-Button_W*1.0f, Button_T + Button_B*1.5f ,Button_W,Button_W),"",FBhome)){
				GetComponent<GameMaster>().Reset();
				GetComponent<GameMaster>().IsLobby();}
				//retry
				if(GUI.Button(new Rect(Screen.width/2, Button_T + Button_B*1.5f ,Button_W,Button_W),"",FBreplay)){
				GetComponent<GameMaster>().Reset();
				GetComponent<GameMaster>().ReplayLevel();}
				
				//headbar
				GUI.DrawTexture(new Rect(Screen.width/2-Ribbon_W/2, Screen.height/2-Box1_H/2-Ribbon_H/2 ,Ribbon_W,Ribbon_H),Ribbon);
				
				GUI.Label(new Rect(Screen.width/2-Ribbon_W/2, Screen.height/2-Box1_H/2-OB_B*19, Ribbon_W,Box1_H),"Defeat",FinshedText);
				GUI.Label(new Rect(Screen.width/2-Button_W/2, Screen.height/2-Button_W/2+OB_B*6, Button_W,Button_W),"0",FinshedScoreText);
				
				//let everyone know
				if(!GetComponent<FBHandler>().SocialOff)
				{
					if(GetComponent<FBHandler>().Facebook)
					{
						if(GetComponent<FBHandler>().Everyplay && GetComponent<EveryplayHandler>().hasRecord)
						{
							// A plain defeat offers only the replay of the recording, never a
							// share button.
							if(GUI.Button(new Rect(Screen.width/2 - Button_W*0.875f, Button_T + Button_W*1.5f, Button_W*1.75f,Button_W/2 ),"",EveryReplay)){
							GetComponent<EveryplayHandler>().PlayLastRecording();
							}
						}
					}
				}
				
			}
			else 
			{
				//window victory
				GUI.DrawTexture(new Rect(Screen.width/2-Box1_W/2,Screen.height/2-Box1_H/2,Box1_W,Box1_H),Victorie);
				
				//menu
				if(GUI.Button(new Rect(Screen.width/2-Button_W*1.5f, Button_T + Button_B*1.5f ,Button_W,Button_W),"",FBhome)) {
				GetComponent<GameMaster>().Reset();
				GetComponent<GameMaster>().IsLobby();}
				//retry
				if(GUI.Button(new Rect(Screen.width/2-Button_W*0.5f, Button_T + Button_B*1.5f ,Button_W,Button_W),"",FBreplay)){
				GetComponent<GameMaster>().Reset();
				GetComponent<GameMaster>().ReplayLevel();}
				//Continue
				if(GUI.Button(new Rect(Screen.width/2+Button_W*0.5f, Button_T + Button_B*1.5f ,Button_W,Button_W),"",FBnext)){
				// Reset runs before PlayLevel++, so SetupPlayLevel builds the next level on a
				// cleared state. After the last level it leads to the lobby, as Home does.
				GetComponent<GameMaster>().Reset();
				if(GetComponent<GameMaster>().PlayLevel < 30){
				GetComponent<GameMaster>().PlayLevel++;
				GetComponent<GameMaster>().SetupPlayLevel();
				}else{GetComponent<GameMaster>().IsLobby();}
				}
				
				//ribbon
				GUI.DrawTexture(new Rect(Screen.width/2-Ribbon_W/2, Screen.height/2-Box1_H/2-Ribbon_H/2 ,Ribbon_W,Ribbon_H),Ribbon);
				
				GUI.Label(new Rect(Screen.width/2-Ribbon_W/2, Screen.height/2-Box1_H/2-OB_B*19, Ribbon_W,Box1_H),"Victory",FinshedText);
				GUI.Label(new Rect(Screen.width/2-Button_W/2, Screen.height/2-Button_W/2+OB_B*6, Button_W,Button_W),Score +"",FinshedScoreText);
				
				//let everyone know
				if(!GetComponent<FBHandler>().SocialOff)
				{
					if(GetComponent<FBHandler>().Facebook)
					{
						if(GetComponent<FBHandler>().Everyplay && GetComponent<EveryplayHandler>().hasRecord)
						{
							if(GUI.Button(new Rect(Screen.width/2 - Button_W*1.8f, Button_T + Button_W*1.5f, Button_W*1.75f,Button_W/2 ),"",FBshare)){
							GetComponent<FBHandler>().FBLogin(0);
							}
							
							if(GUI.Button(new Rect(Screen.width/2 + Button_W*0.1f, Button_T + Button_W*1.5f, Button_W*1.75f,Button_W/2 ),"",EveryReplay)){
							GetComponent<EveryplayHandler>().PlayLastRecording();
							}
						}
						else
						{
							//Facebook
							if(GUI.Button(new Rect(Screen.width/2 - Button_W*0.875f, Button_T + Button_W*1.5f, Button_W*1.75f,Button_W/2 ),"",FBshare)){
								GetComponent<FBHandler>().FBLogin(0);
								}
						}
						
					}
				}
			}
			
			//Twitter
			if(GetComponent<FBHandler>().showTwitterWindow)
			{
				// Drawn last in the Finshed branch, over the result screen. Cancel clears
				// FBHandler.showTwitterWindow to close it.
				GUI.DrawTexture(new Rect(Screen.width/2-Button_W*2.1f, Screen.height/2-Button_W*1.3f, Button_W*4.2f,Button_W*2.6f ),TwitterWindow);
				
				GUI.Label(new Rect(Screen.width/2-Button_W*1.9f, Screen.height/2-Button_W*0.65f, Button_W*3.8f,Button_W*2 ),"Scored " + Score+ " points at level " + GetComponent<GameMaster>().PlayLevel + " #NavalBattle",Ttext);
				
				if(GUI.Button(new Rect(Screen.width/2-Button_W*0.7f, Screen.height/2 + Button_W*0.65f, Button_W*1.2f,Button_W*0.4f ),"Tweet",Tposttweet)){
				}
				if(GUI.Button(new Rect(Screen.width/2 + Button_W*0.6f, Screen.height/2 + Button_W*0.65f, Button_W*1.2f,Button_W*0.4f ),"Cancel",Tcanceltweet)){
				GetComponent<FBHandler>().showTwitterWindow = false;
				}
			}
			
		}
		
		if(quitopen)
		{
			// After these two calls window 2 is in front. Window 1 is a full-screen Black40 window
			// that dims the HUD behind the dialog.
			GUI.BringWindowToFront(1);
			GUI.BringWindowToFront(2);
			
			GUI.Window (2, new Rect (Screen.width/2-Tut_W100*1.5f,Screen.height/2-Tut_W100*0.6f,Tut_W100*2.7f,Tut_W100*1.3f), QuitWin, "",QuitWindow);
			GUI.Window (1, new Rect(0, 0, Screen.width, Screen.height), EmptyWindow, "",Black40);
		}
		
		//Tutorial
		if(TutorialOn)
		{
			Tutorial t = GetComponent<Tutorial>();
			
			if(GetComponent<Teams>().ActiveBoat !=null)
			{
				// Tutorial overlays are drawn only while the first TeamA ship is the active boat.
				if(GetComponent<Teams>().ActiveBoat.gameObject == GetComponent<Teams>().TeamA[0].gameObject)
				{
					if(t.TutAction == 4 )
					{
						windowRectTut = GUI.Window (2, windowRectTut, TutorialWindow, "",TutWindow);
					}
					else if(t.TutAction == 5 )
					{
						// A return here leaves OnGUI. The tutorial block is drawn last, so only
						// the rest of the tutorial drawing is skipped.
						if(GetComponent<Teams>().TeamA[0].GetComponent<Boat>().Move){return;}
						windowRectTut = GUI.Window (2, windowRectTut, TutorialWindow, "",TutWindow);
					}
					else if(t.TutAction == 6 )
					{
						// Step 6 also waits for Tutorial.PlayerCanMove before showing its
						// instruction.
						if(GetComponent<Teams>().TeamA[0].GetComponent<Boat>().Move || !GetComponent<Tutorial>().PlayerCanMove){return;}
						windowRectTut = GUI.Window (2, windowRectTut, TutorialWindow, "",TutWindow);
					}
					
					
					else if(t.TutAction == 22 )
					{
						if(!StartMoveDone) return;
						
						GUI.Box(new Rect(0,0,Screen.width,Screen.height),"",Black40);
						//hand 1
						GUI.DrawTexture(new Rect(Screen.width/2+Tut_W100*0.95f,Screen.height/2 - Tut_W100 *0.7f,Tut_W100*0.5f,Tut_W100*0.5f),Circle1);
						GUI.DrawTexture(new Rect(Screen.width/2-Tut_W100*1.05f,Screen.height/2 + Tut_W100*0.3f,Tut_W100*0.5f,Tut_W100*0.5f),Circle1);
						// Two hands start near the two circles and move apart along opposite
						// diagonals. Movey grows at a third of Movex's rate.
						GUI.DrawTexture(new Rect(Screen.width/2+Tut_W100+Movex,Screen.height/2 - Tut_W100 /2-Movey,Tut_W100*0.65f, Tut_W100),Hand);
						GUI.DrawTexture(new Rect(Screen.width/2-Tut_W100-Movex,Screen.height/2 + Tut_W100 /2+Movey,Tut_W100*0.65f, Tut_W100),Hand);
						Movex +=MovePlus;
						Movey +=MovePlus/3;
						
						if(Movex >MoveMax)
						{
							Movex = 0;
							Movey = 0;
						}
					}
					
					else if(t.TutAction == 23 )
					{
						if(!StartMoveDone) return;
						
						GUI.Box(new Rect(0,0,Screen.width,Screen.height),"",Black40);
						//hand 2
						GUI.DrawTexture(new Rect(Screen.width/2-Tut_W100*0.95f,Screen.height/2 - Tut_W100 *0.7f,Tut_W100*0.5f,Tut_W100*0.5f),Circle1);
						// One hand sweeps right from the circle on the left, and Movex2 wraps at
						// 1.2 times MoveMax.
						GUI.DrawTexture(new Rect(Screen.width/2-Tut_W100+Movex2,Screen.height/2 - Tut_W100 /2,Tut_W100*0.65f, Tut_W100),Hand);
						Movex2 +=MovePlus;
						
						if(Movex2 >MoveMax*1.2f)
						{
							Movex2 = 0;
						}
					}
					else if(t.TutAction == 10 )
					{
						if(!StartMoveDone) return;
						GUI.Box(new Rect(0,0,Screen.width,Screen.height),"",Black80);
						// These sample buttons are drawn only for their look; their return values
						// are ignored.
						GUI.Button(new Rect(Screen.width/2 - OB_B*30,Screen.height/2 - HSBar_H*3,Button_B*4,Button_B*3.5f),"",GreenGrid);
						GUI.Button(new Rect(Screen.width/2 - OB_B*30,Screen.height/2 - HSBar_H*3+(Button_B*4+OB_B+OB_B),Button_B*4,Button_B*3.5f),"",OrangeGrid);
						GUI.Button(new Rect(Screen.width/2 - OB_B*30,Screen.height/2 - HSBar_H*3+(Button_B*4+OB_B+OB_B)*2,Button_B*4,Button_B*3.5f),"",RedGrid);
						GUI.Label(new Rect(Screen.width/2 - OB_B*15, Screen.height/2 - HSBar_H*3, Tut_W100*4.5f,Tut_W100),"Green Grid: Able to move your ship to this grid! \n \nOrange Grid: Range of your ship, and able to move. \n \nRed Grid: Range of your ship, and able to shoot if a enemy target is present!",TutorialTextWith);
					}
					else if(t.TutAction == 50 )
					{
						if(!StartMoveDone) return;
						GUI.Box(new Rect(0,0,Screen.width,Screen.height),"",Black80);
						
						GUI.Label(new Rect(Screen.width/2 - OB_B*30 , Screen.height/2 - HSBar_H*3, OB_B*13,HSBar_H), "Wave: 2/5",WaveBox);
						GUI.Label(new Rect(Screen.width/2 - OB_B*10 , Screen.height/2 - HSBar_H*3, Tut_W100*4,Tut_W100),"In this window you can see how many waves this level contains.",TutorialTextWith);
						
						GUI.Label(new Rect(Screen.width/2 - OB_B*30 , Screen.height/2 + HSBar_H*1, OB_B*13,HSBar_H), "Wave: 10/10",WaveBoxGroen);	
						GUI.Label(new Rect(Screen.width/2 - OB_B*10 , Screen.height/2 + HSBar_H*1, Tut_W100*4,Tut_W100),"When the text is turned to green you have done enough waves to continue.",TutorialTextWith);
					}
					else if(t.TutAction == 60 )
					{
						if(!StartMoveDone) return;
						
						GUI.Box(new Rect(0,0,Screen.width,Screen.height),"",Black80);
						
						GUI.Button(new Rect(Screen.width/2 - OB_B*30,Screen.height/2 - HSBar_H*3,Button_B*4,Button_B*4),"",BonusCannonx1);
						GUI.Button(new Rect(Screen.width/2 - OB_B*30,Screen.height/2 - HSBar_H*3+(Button_B*4+OB_B+OB_B),Button_B*4,Button_B*4),"",BonusHealthx1);
						GUI.Button(new Rect(Screen.width/2 - OB_B*30,Screen.height/2 - HSBar_H*3+(Button_B*4+OB_B+OB_B)*2,Button_B*4,Button_B*4),"",BonusDefensex1Round);
						
						GUI.Label(new Rect(Screen.width/2 - OB_B*15, Screen.height/2 - HSBar_H*3, Tut_W100*4.5f,Tut_W100),"Special Abilities: makes your ship stronger for 1 turn! \n \nSome abilities will stay active for the hole battle! \n \nGet information about the bonus, when holding your touch on the bonus.",TutorialTextWith);
					}
					else if(t.TutAction == 100 )
					{
						if(!StartMoveDone) return;
						
						GUI.Box(new Rect(0,0,Screen.width,Screen.height),"",Black80);
						
						GUI.Button(new Rect(Screen.width/2 - OB_B*30,Screen.height/2 - HSBar_H*3,Button_B*4,Button_B*4.5f),"",Tower);
						
						GUI.Label(new Rect(Screen.width/2 - OB_B*15, Screen.height/2 - HSBar_H*3, Tut_W100*4.5f,Tut_W100),"Watch out for the towers! when the health bar is red, they belong to the enemy. But if it’s green then they belong to your fleet! and can be used in your advantage! \n \nWhen holding your touch on a tower you’ll get the details of that tower!",TutorialTextWith);
					}
					
					//Tutorial show the touch location
					if(t.NextHandleTimer == 0 && t.TutAction == 50 || (t.NextHandleTimer == 0 && t.TutAction == 60) || (t.NextHandleTimer == 0 && t.TutAction == 10) || (t.NextHandleTimer == 0 && t.TutAction == 100))
					{
						if(TouchCircle)
						{
							GUI.BringWindowToFront(10);
							
							// The circles are concentric: at Tut_W100 = 100, the small one spans x
							// centre+150 to +200 and the big one centre+125 to +225. Both have
							// their middle at 200 px above the screen centre.
							GUI.Window (10, new Rect(Screen.width/2 + Tut_W100*1.5f,Screen.height/2 + Tut_W100*0.25f-Tut_W100*2.5f ,Tut_W100*0.5f,Tut_W100*0.5f), CircleWindow, "",Circle);
							if(TouchCircleOn)
							{
								GUI.BringWindowToFront(11);
								
								GUI.Window (11, new Rect(Screen.width/2 + Tut_W100*0.75f+Tut_W100/2,Screen.height/2 -Tut_W100*2.5f ,Tut_W100,Tut_W100), CircleWindow, "",CircleBig);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Empty on purpose: the circle windows exist only to show their style.
	/// </summary>
	void CircleWindow(int id)
	{
	}
	
	/// <summary>
	/// Content of the full-screen dimming window behind the quit dialog; the window only shows its
	/// Black40 style.
	/// </summary>
	void EmptyWindow(int id)
	{
	}
	
	/// <summary>
	/// Coordinates here are local to the 2.7 by 1.3 Tut_W100 window. At 1024 wide, Cancel spans x
	/// 20 to 130 and Quit 140 to 250 inside its 270 px width.
	/// </summary>
	void QuitWin(int id) {
		//message
		GUI.Label(new Rect(OB_B ,OB_B, Tut_W100*2.7f - OB_B*2,Tut_W100*1.3f),"Are you sure?",QuitText);
		
		if(GUI.Button(new Rect(OB_B*2 ,Tut_W100*0.50f , Tut_W100*1.1f,Tut_W100*0.63f),"Cancel",QuitButton))
		{
			quitopen= false;
		}
		
		if(GUI.Button(new Rect(OB_B*3 + Tut_W100*1.1f ,Tut_W100*0.50f ,Tut_W100*1.1f,Tut_W100*0.63f),"Quit",QuitButton))
		{
			Application.Quit();
		}
	}
	
	void SkipWin(int id) {
		//message
		GUI.Label(new Rect(OB_B ,OB_B, Tut_W100*2.7f - OB_B*2,Tut_W100*1.3f),"Skip level?",QuitText);
		
		if(GUI.Button(new Rect(OB_B*2 ,Tut_W100*0.50f , Tut_W100*1.1f,Tut_W100*0.63f),"Cancel",QuitButton))
		{
			// Cancel clears isSkip, so the next OnGUI falls through to the normal result screen,
			// and it takes 2 off PlayerMaster.levelAttempts.
			GetComponent<GameMaster>().isSkip = false;
			//remove missing points
			GetComponent<PlayerMaster>().levelAttempts-=2;
		}
		
		if(GUI.Button(new Rect(OB_B*3 + Tut_W100*1.1f ,Tut_W100*0.50f ,Tut_W100*1.1f,Tut_W100*0.63f),"Skip",QuitButton))
		{
			GameMaster g = GetComponent<GameMaster>();
			
			GetComponent<GameMaster>().isSkip = false;
			// Scoring the skip happens before Reset and the level increment; after the last level
			// the skip leads to the lobby.
			GetComponent<PlayerMaster>().SkipScore();
			GetComponent<GameMaster>().Reset();
			if(g.PlayLevel < 30){
			g.PlayLevel++;
			GetComponent<GameMaster>().SetupPlayLevel();
			}else{g.IsLobby();}
		}
	}
	
	/// <summary>
	/// Instruction text for tutorial window 2, inset by Tut_W100 on each side in window-local
	/// coordinates. Step 10 draws nothing in this window; its page is drawn directly in OnGUI.
	/// </summary>
	void TutorialWindow(int id) {
		Tutorial t = GetComponent<Tutorial>();
		
		if(t.TutAction == 4 )
		{
			GUI.Label(new Rect(Tut_W100 , 0, Screen.width - Tut_W100*2,Tut_W100),"Move your ship! Click on the blinking grid!",TutorialText);
		}
		else if(t.TutAction == 5 )
		{
			GUI.Label(new Rect(Tut_W100 , 0, Screen.width - Tut_W100*2,Tut_W100),"Shoot! Click on the enemy ship!",TutorialText);
		}
		
		else if(t.TutAction == 6 )
		{
			GUI.Label(new Rect(Tut_W100 , 0, Screen.width - Tut_W100*2,Tut_W100),"Shoot agian!",TutorialText);
		}
		
		else if(t.TutAction ==  10)
		{
		}
		else if(t.TutAction ==  11)
		{
			GUI.Label(new Rect(Tut_W100 , 0, Screen.width - Tut_W100*2,Tut_W100),"Move around!",TutorialText);
		}
	}
}
