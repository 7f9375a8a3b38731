/*
 * Draws every menu screen with Unity's immediate-mode GUI and turns raw touches into scrolling,
 * swipes and taps for those screens. OnGUI chooses what to draw from GameMaster.levelState: a
 * three-page level grid, a settings panel, a fleet setup screen with a ship picker and an info
 * popup, tutorial overlays, or loading art. Update runs only in the Lobby, Settings and StartLevel
 * states and passes its results to OnGUI through shared fields. ScrollLevels and curLevelbox drive
 * the level pages, scrollX drives the ship picker, hasMoved tells drags from taps, and ShipInfo,
 * InfoTimer and dontgofalse control the info popup. Start must run first, because every size and
 * font is a fraction of Screen.width computed there. GameMaster, PlayerMaster, Items, Tutorial,
 * FBHandler, GameCenter and EveryplayHandler are fetched with GetComponent on the same GameObject
 * at each use.
 */
using UnityEngine;
using System.Collections.Generic;

	public class Lobby : MonoBehaviour {
	
		public Texture2D Logo, Screensaver;
		/// <summary>
		/// Both logo sizes scale with Screen.width only, so the logo keeps the same shape on any
		/// screen height.
		/// </summary>
		float Logo_W, Logo_H;
		public bool ShowLogo;
		
		public GUIStyle
			Black40, White40, trans;
			
		public Texture2D
		LoadBG, PictureBG, BG, Window1, Window2, Window3, Ribbon, Shipinfo;
		public GUIStyle
			Circle, CircleBig, Button, ButEmpty, Locked, Empty, LobbyButton, LobbyButtonLocked, LobbyButtonCompleet, LobbyFleetRight, LobbyFleetLeft,
			ButtonEveryplay, ButtonInvites, ButtonLeaderboard, ButtonArchie, ScoreInButton, Battle, Back, SlotClose, SlotInfo, TextInfoLeft, TextInfoRight, TextInfoTitle,
			TextInfoTitleMiddle, TextInfoSubTitle, TextInfoRightWhite, TextQuantity, ScoreBox;
		
		/// <summary>
		/// Pixel sizes for icon buttons, level tiles, score tags and the level grid origin, all set
		/// in Start from Screen.width.
		/// </summary>
		float Button_W, Button_B, LobbyButton_W, LobbyButton_H, Score_W, Score_H, Score_B, Score_TB, SmallButton_W, Lobby_L, Lobby_T;
		
		/// <summary>
		/// Pixel sizes and positions of the fleet setup panels, the ribbon and the Start button,
		/// also set in Start.
		/// </summary>
		float Box1_W, Box1_H, Box1_T, Box2_W, Box2_H, Box2_T, Box2_L1, Box2_L2, Box3_H, Box_B, Ribbon_W,Ribbon_H, SB_W;

		/// <summary>
		/// The ship picker window's rectangle. Start replaces this initial value, and OnGUI stores
		/// back whatever GUI.Window returns each time it runs.
		/// </summary>
		Rect windowRect0 = new Rect (20, 20, 120, 50);
		/// <summary>
		/// Holds a ShipInfo.Index value, not a list position. ShipInfoWindow looks it up in
		/// Items.ShipList and reads element 0, so it must match an existing ship.
		/// </summary>
		int ShipIndexInfo = 1;
		/// <summary>
		/// scrollX is the picker's horizontal pixel offset. MaxScrollX is the offset at which the
		/// last ship cell reaches the right edge of the picker window.
		/// </summary>
		public float scrollX, MaxScrollX;
		/// <summary>
		/// touchPosition keeps the previous Moved sample, so each drag step scrolls by the change
		/// since that sample.
		/// </summary>
		Vector2 touchStart, touchPosition;
		/// <summary>
		/// hasMoved becomes true once the current touch has travelled more than 15 px. Many OnGUI
		/// buttons check it so a drag does not trigger the button under the finger. ShipInfo is
		/// true while the info popup is open.
		/// </summary>
		public bool hasMoved, ShipInfo;
		/// <summary>
		/// Sizes of the info popup and of its text rows, set in Start.
		/// </summary>
		float SI_W, SI_H, IT_W, IT_H, IT_T, IT_B;
		
		/// <summary>
		/// dontgofalse is true while the info popup is open. It lets the next plain tap close the
		/// popup once InfoTimer has reached 0.
		/// </summary>
		bool isZoom, endTouch, dontgofalse;
		
		float Option_W, Option_H, OB_W, OB_H, OB_B;
		bool showOptions, enableSoundEffect, enableMusic, enableAntialiasing, enableTextures, enableAnimation;
		public Texture2D OptionPanal;
		public GUIStyle TextButton, OptionsButton, Checkbox,CheckboxCheck, OptionText,Options;
		
		//Tutorial
		public bool Tutorial;
		/// <summary>
		/// Full-width strip at the bottom of the screen, SB_W tall, that holds the tutorial text
		/// when tutorial.dontShowText is set.
		/// </summary>
		Rect windowRectTut;
		public GUIStyle TutorialText, TutWindow;
		/// <summary>
		/// Tut_H is subtracted from the tops of both fleet panels in Start, which raises the whole
		/// StartLevel layout.
		/// </summary>
		public float Tut_H;
		/// <summary>
		/// Tut_W100 is the base unit for the quit dialog, the page arrows, the tutorial bars, the
		/// touch circles and the demo banner.
		/// </summary>
		float Tut_W100;
		
		/// <summary>
		/// These flags choose which of the two pulse circles are drawn in tutorial steps 1 and 20.
		/// Update toggles them from TouchTimer.
		/// </summary>
		bool TouchCircle, TouchCircleOn;
		public float TouchTimer;
		/// <summary>
		/// Seconds left before a tap may close the info popup. Opening the popup sets it to 0.5, so
		/// the opening tap cannot also close it.
		/// </summary>
		float InfoTimer;

		/// <summary>
		/// Where and when the current touch began, used for the 15 px drag threshold and for swipe
		/// speed.
		/// </summary>
		Vector2 startPosition;
		float startTime;
		
		/// <summary>
		/// curLevelbox is the level page, from 0 to 2. Page n is in place when ScrollLevels equals
		/// n * Screen.width. While LevelsChange is true, Update eases ScrollLevels toward that
		/// value.
		/// </summary>
		public int curLevelbox;
		public bool LevelsChange;
		public float ScrollLevels;
		
		/// <summary>
		/// ratio is the screen aspect (width / height). Start uses it to choose Wall_W and Wall_H.
		/// </summary>
		float ratio;
		float Wall_W;
        float Wall_H;

		/// <summary>
		/// curwave is shown counted from 1, out of maxwave. multiwave turns on the wave arrows.
		/// quitopen is true while the quit dialog is open, and most lobby buttons then ignore
		/// clicks.
		/// </summary>
		public int curwave, maxwave;
		public bool multiwave, quitopen;
		
		public GUIStyle QuitWindow, QuitButton, QuitText, ArrowRight, ArrowLeft;
		
    	/// <summary>
    	/// Computes every pixel size and font size once from the screen size. For example, on a
    	/// 2000 px wide screen Button_W = 0.09277344 * 2000 ≈ 185.5 px. Items must be on this
    	/// GameObject, because MaxScrollX reads its ShipList.
    	/// </summary>
    	public void Start()
        {
			Logo_W = 0.5f * Screen.width;
			Logo_H = 0.31347656f * Screen.width;
			
			Button_W = 0.09277344f * Screen.width;
			Button_B = 0.009765625f * Screen.width;
			LobbyButton_W = 0.09765625f * Screen.width;
			LobbyButton_H = 0.107421875f * Screen.width;
			Score_W = 0.078125f * Screen.width;
			Score_H = 0.029296875f * Screen.width;
			Score_B = 0.0078125f * Screen.width;
			Score_TB = 0.07324219f * Screen.width;
			SmallButton_W = 0.034179688f * Screen.width;

			Box1_W = 0.78125f * Screen.width;
			Box1_H = 0.1171875f * Screen.width;
			Box_B = 0.0048828125f * Screen.width;

			Box2_W = 0.4248047f * Screen.width;
			Box2_H = 0.2783203f * Screen.width;
			Box3_H = 0.048828125f * Screen.width;
			Ribbon_W = 0.33007812f * Screen.width;
			Ribbon_H = 0.08886719f * Screen.width;
			SB_W = 0.17578125f * Screen.width;
			
			SI_W = 0.5371094f * Screen.width;
			SI_H = 0.40527344f * Screen.width;
			IT_W = 0.234375f * Screen.width;
			IT_H = 0.048828125f * Screen.width;
			IT_T = 0.01953125f * Screen.width;
			IT_B = 0.0126953125f * Screen.width;
			
			// The casts to int drop the fraction. On a 1000 px wide screen TextFont is 31 and
			// TextFont16 is 23.
			int TextFont = (int)(0.03125f * Screen.width);
			TextInfoTitle.fontSize = TextFont;
			int TextFont16 = (int)(0.0234375f * Screen.width);
			TextInfoLeft.fontSize = TextFont16;
			TextInfoRight.fontSize = TextFont16;
			TextInfoSubTitle.fontSize = TextFont16;
			TextInfoTitleMiddle.fontSize = TextFont;
			TextInfoRightWhite.fontSize = TextFont16;
			TextQuantity.fontSize = (int)(0.015625f * Screen.width);
			// The negative bottom padding lowers the quantity text inside its label rectangle.
			TextQuantity.padding.bottom = -(int)(0.00390625f * Screen.width);
			TextQuantity.padding.right = (int)(0.001953125f * Screen.width);
			
			// The two fleet panels sit on either side of the screen centre, with a Button_B gap
			// between them. At width 1000: Box2_W ≈ 424.8 and Button_B ≈ 9.77, so Box2_L1 ≈ 500 -
			// 424.8 - 4.9 ≈ 70.3 and Box2_L2 ≈ 504.9.
			Box2_L1 = Screen.width/2 - Box2_W - Button_B/2;
			Box2_L2 = Screen.width/2 + Button_B/2;
			// The panels are centred vertically and then raised by Button_B multiples and by
			// Tut_H. The bottom bar (Box1) starts just above the panels' lower edge.
			Box2_T = Screen.height/2 - Box2_H/2 - Button_B*3 - Tut_H ;
			Box1_T = Screen.height/2 + Box2_H/2  - Button_B*2 - Tut_H ;
			// Box1_W is overwritten so the bottom bar spans exactly both panels plus the gap.
			Box1_W = Box2_W*2 + Button_B;
			
			// The picker sits inside the bottom bar, aligned with the first fleet cell. It is 5.5
			// icons wide and one icon tall.
			windowRect0 = new Rect(Box2_L1 + Button_B+Button_B, Box1_T + Button_B *1.5f, Button_W * 5.5f, Button_W);
			
			// MaxScrollX is the total strip width minus the visible 5.5 cells. Example: 8 ships,
			// Button_W 100 and Box_B 5 give 8 * 105 - 550 = 290 px of scroll. With fewer ships
			// than fill the window, it is negative.
			MaxScrollX = GetComponent<Items>().ShipList.Count * (Button_W+Box_B) - Button_W*5.5f;
			
			// Lobby_L is half of the grid width (5 * Button_W + 4 * Button_B) to the left of
			// centre, so the five level columns are centred.
			Lobby_L = Screen.width/2 - (Button_W*2.5f + Button_B*2);
			Lobby_T = Screen.height/2 - (Button_W*2 + Button_B*2);
			
			Option_W = 0.5097656f * Screen.width;
			Option_H = 0.37109375f * Screen.width;
			OB_W = 0.21484375f * Screen.width;
			OB_H = 0.05859375f * Screen.width;
			OB_B = 0.009765625f * Screen.width;
			
			int Button16 = (int)(0.0234375f * Screen.width);
			Options.fontSize = Button16;
			OptionText.fontSize = Button16;
			OptionsButton.fontSize = Button16;
			

			int Button20 = (int)(0.0390625f *Screen.width);
			LobbyButton.fontSize = Button20;
			LobbyButtonCompleet.fontSize = Button20;
			LobbyButtonLocked.fontSize = Button20;
			LobbyButton.padding.right = (int)(0.0078125f *Screen.width);
			LobbyButtonCompleet.padding.right = (int)(0.0078125f *Screen.width);
			LobbyButtonLocked.padding.right = (int)(0.0078125f *Screen.width);
			
			int Button24 = (int)(0.03125f *Screen.width);
			Back.fontSize = Button24;
			Battle.fontSize = Button24;
			ScoreBox.fontSize = TextFont16;
			ScoreInButton.fontSize = (int)(0.015625f * Screen.width);
			
			QuitButton.fontSize = TextFont16;
			QuitText.fontSize = TextFont16;
			
			Tut_W100 = 0.09765625f * Screen.width;
			// The tutorial text strip spans the full width and sits at the bottom, SB_W tall.
			windowRectTut = new Rect(0, Screen.height - SB_W , Screen.width  , SB_W);
			TutorialText.fontSize = (int)(0.03125f * Screen.width);
			
			
			// Example: at 1920x1080 the ratio is about 1.78, which is above the threshold. Wall_W
			// is then 1920 and Wall_H is 1920 * 0.605 ≈ 1161.6. Otherwise the height fills the
			// screen and the width follows from it.
			ratio = (float) Screen.width / (float)Screen.height;
			if(ratio > 1.651f){
				Debug.Log("Ratio is hoger" + ratio);
				Wall_W = Screen.width;
				Wall_H = Screen.width * 0.605f;
				
			}else{
				Debug.Log("Ratio is lager" + ratio);
				Wall_H = Screen.height;
				Wall_W =  1.651F * Screen.height;
			}
        }

        /// <summary>
        /// Unity calls this once for each GUI event, so the screen for the current levelState is
        /// rebuilt every time. A GUI.Button returns true only during the event in which its click
        /// lands.
        /// </summary>
        void OnGUI() {
			GameMaster gameMaster = GetComponent<GameMaster>();
			if(gameMaster.levelState == GameMaster.LevelState.Lobby){
			
				PlayerMaster playerMaster = GetComponent<PlayerMaster>();
				
				// The player's total score sits in the top-left box.
				GUI.Label(new Rect(OB_B, OB_B ,OB_B * 11.5f, OB_B * 4), "" + playerMaster.TotalScorePoints, ScoreBox);
				
				// GUI.Button is evaluated before !quitopen. The icon is therefore still drawn
				// while the quit dialog is open, but its click is discarded.
				if (GUI.Button(new Rect(Screen.width - OB_B * 51, OB_B ,OB_B * 10, OB_B * 10), "", ButtonInvites) && !quitopen){
                    GetComponent<FBHandler>().FBLogin(1);
				}
				if (GUI.Button(new Rect(Screen.width - OB_B * 41, OB_B ,OB_B * 10, OB_B * 10), "", ButtonArchie) && !quitopen){
                    GetComponent<GameCenter>().OpenAchievement();
				}
				if (GUI.Button(new Rect(Screen.width - OB_B * 31, OB_B ,OB_B * 10, OB_B * 10), "", ButtonLeaderboard) && !quitopen){
                    GetComponent<GameCenter>().OpenScoreBoard();
				}
				if (GUI.Button(new Rect(Screen.width - OB_B * 21, OB_B ,OB_B * 10, OB_B * 10), "", ButtonEveryplay) && !quitopen){
                    GetComponent<EveryplayHandler>().Show();
				}
				// Switching levelState makes the next OnGUI call draw the settings branch instead
				// of the lobby.
				if (GUI.Button(new Rect(Screen.width - OB_B * 11, OB_B ,OB_B * 10, OB_B * 10), "", OptionsButton) && !quitopen){
                    gameMaster.levelState = GameMaster.LevelState.Settings;
				}
				
				// The right arrow appears while ScrollLevels is in [0, 2W) and the left arrow
				// while it is in [W, 3W), where W is the screen width. At ScrollLevels = 0 only
				// the right arrow shows; on page 1 both show.
				if(ScrollLevels >= 0 && ScrollLevels < Screen.width * 2){
					ArrowRightGUI();
				}
				if(ScrollLevels >= Screen.width && ScrollLevels < Screen.width * 3){
					ArrowLeftGUI();
				}

				// gridindex is the 1-based level number printed on each tile. Each page runs two
				// rows of five and adds one per tile.
				int gridindex = 0;
				
				// Page 0 is drawn only while part of it can be on screen. Each tile's x position
				// subtracts ScrollLevels, so the pages slide together as it changes.
				if(ScrollLevels < Screen.width){
					gridindex = 0;
					for (int b = 0; b < 2; b++){
						for (int a = 0; a < 5; a++){
							gridindex++;
							// 9999 is an upper bound beyond every grid index, so only demo builds
							// limit the unlocked levels, to demolevelmax.
							int demoLevel = 9999;
							if(gameMaster.demo){
								demoLevel = gameMaster.demolevelmax;
							}
							// Levels below gameMaster.Level count as completed, the level equal to
							// it is the next playable one, and the rest are locked. Example: Level
							// = 3 gives tiles 1–3 completed, tile 4 playable and tile 5 onward
							// locked.
							if (gameMaster.Level > gridindex - 1 && gridindex - 1 < demoLevel){
								// Clicking a playable tile stores its level number in PlayLevel
								// and then calls SetupPlayLevel, in that order.
								if (GUI.Button(new Rect(Lobby_L + a * (Button_W + Button_B) - ScrollLevels ,  Lobby_T + Button_W +b * (Button_W+Button_B + Button_B) ,LobbyButton_W , LobbyButton_H), "" + gridindex , LobbyButtonCompleet) && !quitopen){
									GetComponent<GameMaster>().PlayLevel = gridindex;
									GetComponent<GameMaster>().SetupPlayLevel();
								}
								// The score tag reads ScoresList[gridindex-1], so ScoresList needs
								// an entry for every completed level shown. It is drawn only when
								// that score is above 0.
								if (playerMaster.ScoresList[gridindex-1].Score > 0){
									GUI.Button(new Rect(Lobby_L + Score_B+ a * (Button_W + Button_B) - ScrollLevels, Lobby_T + Button_W + Score_TB  + b * (Button_W+Button_B + Button_B) ,Score_W , Score_H), "" + playerMaster.ScoresList[gridindex-1].Score, ScoreInButton);
								}
							}else if (gameMaster.Level == gridindex - 1 && gridindex - 1 < demoLevel){
								if (GUI.Button(new Rect(Lobby_L + a * (Button_W + Button_B) - ScrollLevels ,  Lobby_T + Button_W +b * (Button_W+Button_B + Button_B) ,LobbyButton_W , LobbyButton_H), "" + gridindex , LobbyButton) && !quitopen){
									GetComponent<GameMaster>().PlayLevel = gridindex;
									GetComponent<GameMaster>().SetupPlayLevel();
								}
							}else{
								GUI.Button(new Rect(Lobby_L + a * (Button_W + Button_B) - ScrollLevels ,  Lobby_T + Button_W +b * (Button_W+Button_B + Button_B) ,LobbyButton_W , LobbyButton_H), "" + gridindex , LobbyButtonLocked);
							}
						}
					}
				}
				// Page 1 is shifted right by one screen width. It is drawn while ScrollLevels is
				// strictly between 0 and 2W.
				if(ScrollLevels > 0 && ScrollLevels < Screen.width * 2){
					gridindex = 10;
					for (int b = 0; b < 2; b++){
						for (int a = 0; a < 5; a++){
							gridindex++;
							int demoLevel = 9999;
							if(gameMaster.demo){
								demoLevel = gameMaster.demolevelmax;
							}
							if (gameMaster.Level > gridindex - 1 && gridindex - 1 < demoLevel){
								if (GUI.Button(new Rect(Lobby_L + a * (Button_W + Button_B) - ScrollLevels  + Screen.width,  Lobby_T + Button_W +b * (Button_W+Button_B + Button_B) ,LobbyButton_W , LobbyButton_H), "" + gridindex , LobbyButtonCompleet) && !quitopen){
									GetComponent<GameMaster>().PlayLevel = gridindex;
									GetComponent<GameMaster>().SetupPlayLevel();
								}
								if (playerMaster.ScoresList[gridindex-1].Score > 0){
									GUI.Button(new Rect(Lobby_L +Score_B + a * (Button_W + Button_B) - ScrollLevels + Screen.width, Lobby_T + Button_W + Score_TB + b * (Button_W+Button_B + Button_B) ,Score_W , Score_H), "" + playerMaster.ScoresList[gridindex-1].Score,ScoreInButton);
								}
							}else if (gameMaster.Level == gridindex - 1 && gridindex - 1 < demoLevel){
								if (GUI.Button(new Rect(Lobby_L + a * (Button_W + Button_B) - ScrollLevels  + Screen.width,  Lobby_T + Button_W +b * (Button_W+Button_B + Button_B) ,LobbyButton_W , LobbyButton_H), "" + gridindex , LobbyButton) && !quitopen){
									GetComponent<GameMaster>().PlayLevel = gridindex;
									GetComponent<GameMaster>().SetupPlayLevel();
								}
							}else{
								GUI.Button(new Rect(Lobby_L + a * (Button_W + Button_B) - ScrollLevels  + Screen.width,  Lobby_T + Button_W +b * (Button_W+Button_B + Button_B) ,LobbyButton_W , LobbyButton_H), "" + gridindex , LobbyButtonLocked);
							}
						}
					}
				}
				// Page 2 is shifted right by two screen widths. It is drawn while ScrollLevels is
				// strictly between W and 3W.
				if(ScrollLevels > Screen.width && ScrollLevels < Screen.width * 3){
					// Page 2 holds levels 21 to 30.
					gridindex = 20;
					for (int b = 0; b < 2; b++){
						for (int a = 0; a < 5; a++){
							gridindex++;
							int demoLevel = 9999;
							if(gameMaster.demo){
								demoLevel = gameMaster.demolevelmax;
							}
							if (gameMaster.Level > gridindex - 1 && gridindex - 1 < demoLevel){
								if (GUI.Button(new Rect(Lobby_L + a * (Button_W + Button_B) - ScrollLevels + Screen.width  * 2 ,  Lobby_T + Button_W +b * (Button_W+Button_B + Button_B) ,LobbyButton_W , LobbyButton_H), "" + gridindex , LobbyButtonCompleet) && !quitopen){
									GetComponent<GameMaster>().PlayLevel = gridindex;
									GetComponent<GameMaster>().SetupPlayLevel();
								}
								if (playerMaster.ScoresList[gridindex-1].Score > 0){
									GUI.Button(new Rect(Lobby_L + Score_B +a * (Button_W + Button_B) - ScrollLevels + Screen.width  * 2, Lobby_T + Button_W + Score_TB + b * (Button_W+Button_B + Button_B) ,Score_W , Score_H), "" + playerMaster.ScoresList[gridindex-1].Score,ScoreInButton);
								}
							}else if (gameMaster.Level == gridindex - 1 && gridindex - 1 < demoLevel){
								if (GUI.Button(new Rect(Lobby_L + a * (Button_W + Button_B) - ScrollLevels + Screen.width  * 2 ,  Lobby_T + Button_W +b * (Button_W+Button_B + Button_B) ,LobbyButton_W , LobbyButton_H), "" + gridindex , LobbyButton) && !quitopen){
									GetComponent<GameMaster>().PlayLevel = gridindex;
									GetComponent<GameMaster>().SetupPlayLevel();
								}
							}else{
								GUI.Button(new Rect(Lobby_L + a * (Button_W + Button_B) - ScrollLevels + Screen.width  * 2 ,  Lobby_T + Button_W +b * (Button_W+Button_B + Button_B) ,LobbyButton_W , LobbyButton_H), "" + gridindex , LobbyButtonLocked);
							}
						}
					}
				}
				
				// The quit dialog uses window 2, with window 1 as a full-screen dimming layer
				// whose function draws nothing. Both windows are raised so they cover the grid.
				if(quitopen){
					GUI.BringWindowToFront(1);
					GUI.BringWindowToFront(2);
					GUI.Window (2, new Rect(Screen.width/2 - Tut_W100 * 1.5f, Screen.height/2 - Tut_W100 * 0.6f, Tut_W100 * 2.7f, Tut_W100 * 1.3f), QuitWin, "", QuitWindow);
					GUI.Window (1, new Rect(0,0, Screen.width, Screen.height), EmptyWindow, "", Black40);
				}
				
			}else if(gameMaster.levelState == GameMaster.LevelState.Settings){
				// Each settings row draws a single checkbox button whose style follows the current
				// flag. A click flips the PlayerMaster flag and writes an int under its own
				// PlayerPrefs key.
				PlayerMaster playerMaster = GetComponent<PlayerMaster>();
				GUI.DrawTexture(new Rect(Screen.width/2 - Option_W/2,Screen.height/2 - Option_H/2,Option_W,Option_H), OptionPanal);
				// The left column has three rows, at OB_H steps above and at the screen centre.
				// The right column uses the top two rows.
				GUI.Label(new Rect(Screen.width/2 - OB_W + OB_B*4,Screen.height/2 - OB_H*2 - OB_B * 0.75f + OB_H/1.6f,OB_W,OB_H), "Sound effects", OptionText);
				GUI.Label(new Rect(Screen.width/2 - OB_W + OB_B*4,Screen.height/2 - OB_H*1 - OB_B * 0.25f + OB_H/1.6f,OB_W,OB_H), "Music", OptionText);
				GUI.Label(new Rect(Screen.width/2 - OB_W + OB_B*4,Screen.height/2 - OB_H*0 + OB_B * 0.25f + OB_H/1.6f,OB_W,OB_H), "Anti aliasing", OptionText);
				
				GUI.Label(new Rect(Screen.width/2 + OB_B + OB_H*1,Screen.height/2 - OB_H*2 - OB_B * 0.75f + OB_H/1.6f,OB_W,OB_H), "Everyplay", OptionText);
				GUI.Label(new Rect(Screen.width/2 + OB_B + OB_H*1,Screen.height/2 - OB_H*1 - OB_B * 0.25f + OB_H/1.6f,OB_W,OB_H),"Face cam on", OptionText);
				
				if(!playerMaster.SoundEffect){
					if (GUI.Button(new Rect (Screen.width/2 - OB_W - Box_B-OB_B*2,Screen.height/2 - OB_H*2- OB_B * 0.75f + OB_H/1.6f,OB_H,OB_H),"",CheckboxCheck)){
						playerMaster.SoundEffect = true;
						PlayerPrefs.SetInt("SoundEffect",1);
					}
				}else{
					if (GUI.Button(new Rect (Screen.width/2 - OB_W - Box_B-OB_B*2,Screen.height/2 - OB_H*2- OB_B * 0.75f + OB_H/1.6f,OB_H,OB_H),"",Checkbox)){
						playerMaster.SoundEffect = false;
						PlayerPrefs.SetInt("SoundEffect",0);
					}
				}
				
				// When Music changes, CameraControl.MusicOnOff is set to the opposite value.
				if(!playerMaster.Music){
					if (GUI.Button(new Rect (Screen.width/2 - OB_W - Box_B-OB_B*2,Screen.height/2 - OB_H*1- OB_B * 0.25f + OB_H/1.6f,OB_H,OB_H),"",CheckboxCheck)){
						playerMaster.Music = true;
						PlayerPrefs.SetInt("Music",1);
						gameMaster.Camera.GetComponent<CameraControl>().MusicOnOff = false;
					}
				}else{
					if (GUI.Button(new Rect (Screen.width/2 - OB_W - Box_B-OB_B*2,Screen.height/2 - OB_H*1- OB_B * 0.25f + OB_H/1.6f,OB_H,OB_H),"",Checkbox)){
						playerMaster.Music = false;
						PlayerPrefs.SetInt("Music",0);
						gameMaster.Camera.GetComponent<CameraControl>().MusicOnOff = true;
					}
				}
				
				// Tracing the code: setting Aliasing to true stores 0 and sets
				// QualitySettings.antiAliasing to 0. Setting it to false stores 1 and asks for 2
				// MSAA samples.
				if(!playerMaster.Aliasing){
					if (GUI.Button(new Rect (Screen.width/2 - OB_W - Box_B-OB_B*2,Screen.height/2 - OB_H*0+ OB_B * 0.25f + OB_H/1.6f,OB_H,OB_H),"",CheckboxCheck)){
						playerMaster.Aliasing = true;
						PlayerPrefs.SetInt("Aliasing",0);
						QualitySettings.antiAliasing = 0;
					}
				}else{
					if (GUI.Button(new Rect (Screen.width/2 - OB_W - Box_B-OB_B*2,Screen.height/2 - OB_H*0+ OB_B * 0.25f + OB_H/1.6f,OB_H,OB_H),"",Checkbox)){
						playerMaster.Aliasing = false;
						PlayerPrefs.SetInt("Aliasing",1);
						QualitySettings.antiAliasing = 2;
					}
				}
				
				// The Everyplay flag is mirrored into FBHandler.Everyplay. It can be switched on
				// only while EveryplayHandler.canRecord is true.
				if(playerMaster.Everyplay){
					if (GUI.Button(new Rect (Screen.width/2,Screen.height/2 - OB_H*2- OB_B * 0.75f + OB_H/1.6f,OB_H,OB_H),"",CheckboxCheck)){
						playerMaster.Everyplay = false;
						GetComponent<FBHandler>().Everyplay = false;
						PlayerPrefs.SetInt("Everyplay",1);
					}
				}else{
					if (GUI.Button(new Rect (Screen.width/2,Screen.height/2 - OB_H*2- OB_B * 0.75f + OB_H/1.6f,OB_H,OB_H),"",Checkbox) && GetComponent<EveryplayHandler>().canRecord){
						playerMaster.Everyplay = true;
						GetComponent<FBHandler>().Everyplay = true;
						PlayerPrefs.SetInt("Everyplay",0);
					}
				}
				
				// Switching the face cam off clears recordingPermissionGranted. Switching it on
				// only calls FacecamRequest, and this code does not set the FaceCam flag.
				if(playerMaster.FaceCam){
					if (GUI.Button(new Rect (Screen.width/2,Screen.height/2 - OB_H*1- OB_B * 0.25f + OB_H/1.6f,OB_H,OB_H),"",CheckboxCheck)){
						playerMaster.FaceCam = false;
						GetComponent<EveryplayHandler>().recordingPermissionGranted = false;
						PlayerPrefs.SetInt("FaceCam",0);
					}
				}else{
					if (GUI.Button(new Rect (Screen.width/2,Screen.height/2 - OB_H*1- OB_B * 0.25f + OB_H/1.6f,OB_H,OB_H),"",Checkbox)){
						GetComponent<EveryplayHandler>().FacecamRequest();
					}
				}
				
				GUI.Label(new Rect(Screen.width/2 - Ribbon_W/2, Screen.height/2 - Box2_H/2 - Button_B*4 , Ribbon_W, Box1_H), "Menu", TextInfoTitleMiddle);
				// Close returns to the lobby, which redraws the level grid on the next GUI event.
				if (GUI.Button(new Rect(Screen.width/2 - OB_W/2, Screen.height/2+ OB_H + OB_B * 0.75f + OB_H/1.6f,OB_W,OB_H), "Close" , Options)){
					gameMaster.levelState = GameMaster.LevelState.Lobby;
				}
			}else if(gameMaster.levelState == GameMaster.LevelState.scoreboard){
				// The scoreboard state draws only this close button, in the same top-right spot as
				// the options button.
				if (GUI.Button(new Rect(Screen.width - OB_B * 11, OB_B ,OB_B * 10, OB_B * 10), "X", Back) && !quitopen){
					gameMaster.levelState = GameMaster.LevelState.Lobby;
				}

			}else if(gameMaster.levelState == GameMaster.LevelState.StartLevel){
				// The fleet setup screen shows the player's fleet on the left, the enemy fleet on
				// the right and the ship picker in the bottom bar.
				LevelStatsInfo levelStatsInfo = GetComponent<LevelStatsInfo>();
				PlayerMaster playerSlot = GetComponent<PlayerMaster>();
				Items items = GetComponent<Items>();
				// Only open slots are kept, in SlotsList order. That order decides which grid cell
				// each slot fills.
				List<SlotsInfo> ListSlots = playerSlot.SlotsList.FindAll(ab => ab.Open == true);
				
				
				GUI.DrawTexture(new Rect(Screen.width/2 - Box1_W/2, Box1_T, Box1_W, Box1_H + Button_B/2), Window2);
				GUI.DrawTexture(new Rect(Box2_L1, Box2_T, Box2_W, Box2_H), Window1);
				GUI.DrawTexture(new Rect(Box2_L2, Box2_T, Box2_W, Box2_H), Window3);
				GUI.Label(new Rect(Box2_L1 + Button_B*2.5f, Box2_T + Button_B*3 , Box2_W, Box2_H) , "Your fleet", TextInfoRightWhite);
				GUI.Label(new Rect(Box2_L2 + Button_B*2.5f, Box2_T + Button_B*3, Box2_W, Box2_H) , "Enemy fleet", TextInfoRightWhite);
				GUI.DrawTexture(new Rect(Screen.width/2 - Ribbon_W/2,Box2_T - Ribbon_H/1.5f, Ribbon_W,Ribbon_H), Ribbon);
				
				GUI.Label(new Rect(Screen.width/2 - Ribbon_W/2,Screen.height/2 - Box2_H/2 - Button_B*8.5f - Tut_H, Ribbon_W,Box1_H), "Level " + gameMaster.PlayLevel, TextInfoTitleMiddle);
				
				// Start launches the level only if at least one open slot holds a ship (ShipType >
				// 0) and no drag is in progress. Otherwise it only writes a log line.
				if (GUI.Button(new Rect(Screen.width/2 + Box2_W - SB_W - Button_B/2 - Button_B, Box1_T + Button_B*1.5f, SB_W, Button_W),"Start", Battle) ){
					bool SlotIsNotEmpty = false;
					if(ListSlots.Count > 0){
						for (int i = 0; i < ListSlots.Count; i ++){
							if(ListSlots[i].ShipType > 0){
								SlotIsNotEmpty = true;
							}
						}
						
					}
					
					if(SlotIsNotEmpty && !hasMoved){
						StartCoroutine(gameMaster.StartTheLevel());
					}else if (!SlotIsNotEmpty && !hasMoved){
						Debug.Log("Select first a ship!");
					}

				}


				// Back calls SetupLobby and then IsLobby, in that order, and is ignored during a
				// drag.
				if (GUI.Button(new Rect(Screen.width/2 + Box2_W - SB_W - SB_W/2 - Button_B * 1.5f - Button_B, Box1_T + Button_B*1.5f, Button_W,Button_W), "X", Back) && !hasMoved){
					gameMaster.SetupLobby();
					gameMaster.IsLobby();
				}
				
				// The cells are filled column by column: i2 is the row (0–1) and j2 the column
				// (0–3). Example: i = 5 gives i2 = 1 and j2 = 2.
				int i2 = 0;
				int j2 = 0;
				for (int i = 0; i < 8; i ++){
					// There are three looks: an open slot with a ship, an open empty slot
					// (ButEmpty), and a closed slot beyond the open count (Empty).
					if(i < ListSlots.Count){
						if(ListSlots[i].ShipType != 0){
							// ListShipInfo[0] requires a ship in Items.ShipList whose Index equals
							// the slot's ShipType.
							List<ShipInfo> ListShipInfo = items.ShipList.FindAll(ab => ab.Index == ListSlots[i].ShipType);
					  		// Removing a ship empties the slot and lowers Quantity. DoMyWindow
					  		// raises Quantity when it places a ship, so the ship returns to the
					  		// picker's available count.
					  		if (GUI.Button(new Rect(Box2_L1 + Button_B+Button_B +j2 * (Button_W + Box_B) + Button_W - SmallButton_W, Box2_T + Button_B*2.5f + Button_W/2 + i2 * (Button_W + Box_B), SmallButton_W,SmallButton_W), "", SlotClose) && !hasMoved && !ShipInfo && !quitopen){
								dontgofalse = true;
								ListSlots[i].ShipType = 0;
								ListShipInfo[0].Quantity -= 1;
							}
							// Tapping the ship opens the info popup for it and starts InfoTimer.
							if (GUI.Button(new Rect(Box2_L1 + Button_B+Button_B +j2 * (Button_W + Box_B), Box2_T + Button_B*2.5f + Button_W/2 + i2 * (Button_W + Box_B), Button_W,Button_W), "", Button) && !hasMoved && !ShipInfo && !quitopen){
								ShipInfo = true;
								ShipIndexInfo = ListShipInfo[0].Index;
								InfoTimer = 0.5f;
							}
							// The icon is drawn after the button so it paints over the button's
							// background.
							GUI.DrawTexture(new Rect(Box2_L1 + Button_B+Button_B +j2 * (Button_W + Box_B), Box2_T + Button_B*2.5f + Button_W/2 + i2 * (Button_W + Box_B), Button_W,Button_W), ListShipInfo[0].Icon);

					  		if (GUI.Button(new Rect(Box2_L1 + Button_B+Button_B +j2 * (Button_W + Box_B) + Button_W - SmallButton_W, Box2_T + Button_B*2.5f + Button_W/2 + i2 * (Button_W + Box_B), SmallButton_W,SmallButton_W), "", SlotClose) && !hasMoved && !ShipInfo && !quitopen){
								dontgofalse = true;
								ListSlots[i].ShipType = 0;
								ListShipInfo[0].Quantity -= 1;
							}
						}else{
							GUI.Box(new Rect(Box2_L1 + Button_B+Button_B +j2 * (Button_W + Box_B), Box2_T + Button_B*2.5f + Button_W/2 + i2 * (Button_W + Box_B), Button_W,Button_W), "", ButEmpty);
						}
					}else{
						GUI.Box(new Rect(Box2_L1 + Button_B+Button_B +j2 * (Button_W + Box_B), Box2_T + Button_B*2.5f + Button_W/2 + i2 * (Button_W + Box_B), Button_W,Button_W), "", Empty);
					}
					i2++;
					if(i2 == 2){
						j2++;
						i2 = 0;
					}
				}
				
				i2 = 0;
				j2 = 0;
				for (int i = 0; i < 8; i ++){
					// The enemy grid uses the same two-row layout. EnemyFleetList needs at least 8
					// entries, and its cells can only open the info popup.
					if(levelStatsInfo.EnemyFleetList[i].ShipType != 0){
						List<ShipInfo> ListShipInfo = items.ShipList.FindAll(ab => ab.Index == levelStatsInfo.EnemyFleetList[i].ShipType);
					  	if (GUI.Button(new Rect(Box2_L2 + Button_B+Button_B +j2 * (Button_W + Box_B), Box2_T + Button_B*2.5f + Button_W/2 + i2 * (Button_W + Box_B), Button_W,Button_W), "", Button) && !hasMoved && !ShipInfo && !quitopen){
							ShipInfo = true;
							ShipIndexInfo = ListShipInfo[0].Index;
							InfoTimer = 0.5f;
						}
						GUI.DrawTexture(new Rect(Box2_L2 + Button_B+Button_B +j2 * (Button_W + Box_B), Box2_T + Button_B*2.5f + Button_W/2 + i2 * (Button_W + Box_B), Button_W,Button_W), ListShipInfo[0].Icon);
					}else{
						GUI.Box(new Rect(Box2_L2 + Button_B+Button_B +j2 * (Button_W + Box_B), Box2_T + Button_B*2.5f + Button_W/2 + i2 * (Button_W + Box_B), Button_W,Button_W), "", Empty);
					}
					i2++;
					if(i2 == 2){
						j2++;
						i2 = 0;
					}
				}
				// Because curwave is shown counted from 1, the next arrow passes curwave and the
				// previous arrow passes curwave - 2. Example: at wave 2 of 3 they call
				// SetupEnemyFleet(2) and SetupEnemyFleet(0).
				if(multiwave){
					GUI.Label(new Rect(Box2_L2 + Box2_W - Button_W*1.5f, Box2_T + Button_B*3, Box2_W, Box2_H) , "Wave " + curwave + "/" +maxwave, TextInfoRightWhite);
					if (curwave < maxwave && GUI.Button(new Rect(Box2_L2 + Box2_W - Score_TB/2, Box2_T + Box2_H/2 - OB_B, Score_TB, Score_TB), "" ,LobbyFleetRight))
						gameMaster.SetupEnemyFleet(curwave);
					if (curwave > 1 && GUI.Button(new Rect(Box2_L2  - Score_TB/2, Box2_T + Box2_H/2 - OB_B, Score_TB, Score_TB), "" ,LobbyFleetLeft))
						gameMaster.SetupEnemyFleet(curwave-2);
				}
				
				// The picker's contents are drawn by DoMyWindow in the window's own coordinates.
				// scrollX moves the cells inside it.
				windowRect0 = GUI.Window (0, windowRect0, DoMyWindow, "", trans);
				
				//ShipInfo
				if(ShipInfo){
					GUI.BringWindowToFront(1);
					GUI.BringWindowToFront(2);
					GUI.Window (2, new Rect(Screen.width/2 - SI_W/2, Screen.height/2 - SI_H/2, SI_W, SI_H), ShipInfoWindow, "", trans);
					GUI.Window (1, new Rect(0,0, Screen.width, Screen.height), EmptyWindow, "", Black40);
				}
				
				//TutorialWindow
				if(Tutorial){
					Tutorial tutorial = GetComponent<Tutorial>();
					
					// While dontShowText is set, the whole screen is dimmed (window 3) and the
					// text strip (window 4) sits in front of it.
					if(tutorial.dontShowText){
						GUI.BringWindowToFront(3);
						GUI.BringWindowToFront(4);
	        			windowRectTut = GUI.Window(4, windowRectTut, TutorialWindow, "", TutWindow);
						GUI.Window (3, new Rect(0,0, Screen.width, Screen.height), EmptyWindow, "", Black40);
					}else if(tutorial.TutAction == 2){
						GUI.Window (5, new Rect(0,0, Box2_L1 + Button_B+Button_B, Screen.height), EmptyWindow, "", Black40);
						GUI.Window (6, new Rect(Box2_L1 + Button_B+Button_B ,0, Button_W, Box1_T + Button_B*1.5f), EmptyWindow, "", Black40);
						GUI.Window (7, new Rect(Box2_L1 + Button_B+Button_B + Button_W, 0,Screen.width, Screen.height ), EmptyWindow, "", Black40);
						GUI.Window (8, new Rect(Box2_L1 + Button_B+Button_B , Box1_T + Button_B*1.5f + Button_W,Button_W , Screen.height ), EmptyWindow, "", Black40);
						GUI.Window (9, new Rect(Box2_L1 + Button_B+Button_B ,Box1_T + Button_B*1.5f,Button_W, Button_W), EmptyWindow, "", White40);
						GUI.BringWindowToFront(7);
						GUI.Window (2, new Rect(0, Screen.height - Tut_W100 * 0.9f, Screen.width, Tut_W100 * 0.9f), TutorialWindow, "", TutWindow);
						GUI.BringWindowToFront(2);
					}else if(tutorial.TutAction == 3){
						GUI.Window (5, new Rect(0,0, Screen.width/2 + Box2_W - SB_W - Button_B/2 - Button_B, Screen.height), EmptyWindow, "", Black40);
						GUI.Window (6, new Rect(Screen.width/2 + Box2_W - SB_W - Button_B/2 - Button_B ,0, SB_W, Box1_T + Button_B*1.5f), EmptyWindow, "", Black40);
						GUI.Window (7, new Rect(Screen.width/2 + Box2_W - SB_W - Button_B/2 - Button_B + SB_W, 0,Screen.width, Screen.height ), EmptyWindow, "", Black40);
						GUI.Window (8, new Rect(Screen.width/2 + Box2_W - SB_W - Button_B/2 - Button_B , Box1_T + Button_B*1.5f + Button_W,SB_W , Screen.height ), EmptyWindow, "", Black40);
						GUI.Window (2, new Rect(0, Screen.height - Tut_W100, Screen.width, Tut_W100), TutorialWindow, "", TutWindow);
						GUI.BringWindowToFront(2);
					}else if(tutorial.TutAction == 21){
						GUI.Window (5, new Rect(0,0, Box2_L1 + Button_B+Button_B + Button_W +Box_B + Button_W - SmallButton_W, Screen.height), EmptyWindow, "", Black40);
						GUI.Window (6, new Rect( Box2_L1 + Button_B+Button_B + ( Button_W +Box_B ) + Button_W - SmallButton_W ,0, SmallButton_W, Box1_T + Button_B*1.5f), EmptyWindow, "", Black40);
						GUI.Window (7, new Rect(Box2_L1 + Button_B+Button_B + ( Button_W +Box_B ) + Button_W, 0,Screen.width, Screen.height ), EmptyWindow, "", Black40);
						GUI.Window (8, new Rect( Box2_L1 + Button_B+Button_B + ( Button_W +Box_B ) + Button_W - SmallButton_W , Box1_T + Button_B*1.5f + SmallButton_W,SmallButton_W , Screen.height ), EmptyWindow, "", Black40);
						GUI.Window (9, new Rect(Box2_L1 + Button_B+Button_B + ( Button_W +Box_B ) + Button_W - SmallButton_W ,Box1_T + Button_B*1.5f,SmallButton_W, SmallButton_W), EmptyWindow, "", White40);
						GUI.BringWindowToFront(7);
					}
					
					// In steps 1 and 20, once NextHandleTimer is 0, the two circles pulse next to
					// the text, following the flags that Update derives from TouchTimer.
					if(tutorial.NextHandleTimer == 0 && tutorial.TutAction == 1 || tutorial.NextHandleTimer == 0 && tutorial.TutAction == 20 ){
						if(TouchCircle){
							GUI.BringWindowToFront(10);
							GUI.Window (10, new Rect(Screen.width/2 + Tut_W100 * 1.5f, Screen.height/2 + Tut_W100 * 0.25f - Tut_W100/2, Tut_W100 * 0.5f, Tut_W100 * 0.5f), Circle1, "", Circle);
							
							if(TouchCircleOn){
								GUI.BringWindowToFront(11);
								GUI.Window (11, new Rect(Screen.width/2+ Tut_W100 * 0.75f + Tut_W100/2, Screen.height/2 - Tut_W100/2, Tut_W100 , Tut_W100), Circle1, "", CircleBig);
				        	}
						}
					}
				}
			}else if(gameMaster.levelState == GameMaster.LevelState.CheckAds || gameMaster.levelState == GameMaster.LevelState.StartLoad
				|| gameMaster.levelState == GameMaster.LevelState.Loading){
					// The CheckAds, StartLoad and Loading states all share one loading screen.
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoadBG);
					GUI.Label(new Rect(0,Screen.height/2 - Tut_W100/3, Screen.width, Tut_W100), "Loading..", TextInfoTitleMiddle);
			}else if(gameMaster.levelState == GameMaster.LevelState.LoadGame){
				
				// LoadGame draws the background and then either the centred logo or a full-screen
				// image, depending on ShowLogo.
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), PictureBG);
				if (ShowLogo){
					GUI.DrawTexture(new Rect(Screen.width/2 - Logo_W/2, Screen.height/2 - Logo_H/2, Logo_W, Logo_H), Logo);
				}
				else{
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Screensaver);
				}

			}else{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoadBG);
			}
			
			// The demo banner is drawn across the bottom in every state except LoadGame.
			if(gameMaster.demo && gameMaster.levelState != GameMaster.LevelState.LoadGame){
				GUI.Label(new Rect(0, Screen.height - Tut_W100 * 0.7f, Screen.width, Tut_W100 * 0.7f), "10 level demo version", TextInfoTitleMiddle);
			}
			
        }
		
		/// <summary>
		/// Bob offset and direction of the right arrow.
		/// </summary>
		float rightmoveX;
		bool rightleft;
		/// <summary>
		/// Moves one page back, but not below page 0, and lets Update ease the scroll. The arrow
		/// bobs because leftmoveX rises by 0.05 per call up to 6 and then falls back to 0. It
		/// changes per GUI event, not per second, so about 120 calls move it each way.
		/// </summary>
		void ArrowLeftGUI(){

			if (GUI.Button(new Rect(Tut_W100 * 0.3f + leftmoveX, Screen.height/2 - Tut_W100/4, Tut_W100 * 0.5f, Tut_W100 * 0.5f), "" , ArrowLeft) && !quitopen && curLevelbox > 0){
				curLevelbox--;
				LevelsChange = true;
			}
			
			if(leftleft){
				leftmoveX -= 0.05f;
			}else if(!leftleft){
				leftmoveX += 0.05f;
			}
			
			if(!leftleft && leftmoveX > 6f){
				leftleft = true;
			}else if(leftleft && leftmoveX < 0){
				leftleft = false;
			}
		}
		/// <summary>
		/// Bob offset and direction of the left arrow.
		/// </summary>
		float leftmoveX;
		bool leftleft;
		/// <summary>
		/// Moves one page forward, up to page 2. The offset is subtracted from the x position, so
		/// this arrow bobs leftward.
		/// </summary>
		void ArrowRightGUI(){

			if (GUI.Button(new Rect(Screen.width - Tut_W100 * 0.7f - rightmoveX, Screen.height/2 - Tut_W100/4, Tut_W100 * 0.5f, Tut_W100 * 0.5f), "" , ArrowRight) && !quitopen && curLevelbox < 2){
				curLevelbox++;
				LevelsChange = true;
			}
			
			if(rightleft){
				rightmoveX -= 0.05f;
			}else if(!rightleft){
				rightmoveX += 0.05f;
			}
			
			if(!rightleft && rightmoveX > 6f){
				rightleft = true;
			}else if(rightleft && rightmoveX < 0){
				rightleft = false;
			}
		}

		/// <summary>
		/// An empty window function, so windows 10 and 11 show only their Circle and CircleBig
		/// styles.
		/// </summary>
		void Circle1(int id){
		}
		
		void Circle2(int id){

		}
		/// <summary>
		/// The rectangles are local to the dialog window, whose size is 2.7 by 1.3 Tut_W100. Cancel
		/// only clears quitopen. Quit calls Application.Quit.
		/// </summary>
		void QuitWin(int id){
			GUI.Label(new Rect(OB_B, OB_B ,Tut_W100 * 2.7f - OB_B*2, Tut_W100 * 1.3f), "Are you sure?", QuitText);
			if (GUI.Button(new Rect(OB_B*2, Tut_W100 * 0.5f ,Tut_W100 * 1.1f, Tut_W100 * 0.63f), "Cancel" , QuitButton)){
				quitopen = false;
			}
			if (GUI.Button(new Rect(OB_B*3 + Tut_W100 * 1.1f, Tut_W100 * 0.5f ,Tut_W100 * 1.1f, Tut_W100 * 0.63f), "Quit" , QuitButton)){
				Application.Quit();
			}
		}
		
		/// <summary>
		/// Draws nothing. Windows that use it show only their style, as dimming or tint layers.
		/// </summary>
		void EmptyWindow(int id){

		}
		
		/// <summary>
		/// Looks up ShipIndexInfo again on each GUI event. The left half shows base stats with
		/// names and values at the same row heights; the right half shows the bonuses.
		/// </summary>
		void ShipInfoWindow(int id){
			Items items = GetComponent<Items>();
			List<ShipInfo> ListShipInfo = items.ShipList.FindAll(ab => ab.Index == ShipIndexInfo);

		    GUI.DrawTexture(new Rect(0,0, SI_W, SI_H), Shipinfo);
			GUI.Label(new Rect(0, IT_B/2, SI_W, IT_H), "" + ListShipInfo[0].Name, TextInfoTitleMiddle);
			
			GUI.Label(new Rect(IT_T ,IT_B + IT_H * 1.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].classState, TextInfoRight);
			GUI.Label(new Rect(IT_T ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].Health, TextInfoRight);
			GUI.Label(new Rect(IT_T ,IT_B + IT_H * 3.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].Damage, TextInfoRight);
			GUI.Label(new Rect(IT_T ,IT_B + IT_H * 4.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].Defence, TextInfoRight);
			GUI.Label(new Rect(IT_T ,IT_B + IT_H * 5.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].Move, TextInfoRight);
			GUI.Label(new Rect(IT_T ,IT_B + IT_H * 6.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].Range, TextInfoRight);
			
			GUI.Label(new Rect(IT_T + Box_B ,IT_B + IT_H * 1.7f + Box_B, IT_W, IT_H), "Class", TextInfoLeft);
			GUI.Label(new Rect(IT_T + Box_B ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "Hitpoints", TextInfoLeft);
			GUI.Label(new Rect(IT_T + Box_B ,IT_B + IT_H * 3.7f + Box_B, IT_W, IT_H), "Attack", TextInfoLeft);
			GUI.Label(new Rect(IT_T + Box_B ,IT_B + IT_H * 4.7f + Box_B, IT_W, IT_H), "Defense", TextInfoLeft);
			GUI.Label(new Rect(IT_T + Box_B ,IT_B + IT_H * 5.7f + Box_B, IT_W, IT_H), "Knots", TextInfoLeft);
			GUI.Label(new Rect(IT_T + Box_B ,IT_B + IT_H * 6.7f + Box_B, IT_W, IT_H), "Range", TextInfoLeft);
			
			GUI.Label(new Rect(IT_T*2.5f + IT_W ,IT_B + IT_H * 1.7f + Box_B, IT_W, IT_H), "Attack bonus", TextInfoSubTitle);
			// Only the first non-zero attack bonus is shown, checked in the order Heavy, Medium,
			// Fast, Range. Example: AttackHeavy 0 and AttackMedium 3 show "Medium 3".
			if(ListShipInfo[0].AttackHeavy != 0){
				GUI.Label(new Rect(IT_T*2.5f + IT_W ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "Heavy", TextInfoLeft);
				GUI.Label(new Rect(IT_T*2.5f + IT_W - Box_B ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].AttackHeavy, TextInfoRight);
			}else if(ListShipInfo[0].AttackMedium != 0){
				GUI.Label(new Rect(IT_T*2.5f + IT_W ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "Medium", TextInfoLeft);
				GUI.Label(new Rect(IT_T*2.5f + IT_W - Box_B ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].AttackMedium, TextInfoRight);
			}else if(ListShipInfo[0].AttackFast != 0){
				GUI.Label(new Rect(IT_T*2.5f + IT_W ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "Fast", TextInfoLeft);
				GUI.Label(new Rect(IT_T*2.5f + IT_W - Box_B ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].AttackFast, TextInfoRight);
			}else if(ListShipInfo[0].AttackRange != 0){
				GUI.Label(new Rect(IT_T*2.5f + IT_W ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "Range", TextInfoLeft);
				GUI.Label(new Rect(IT_T*2.5f + IT_W - Box_B ,IT_B + IT_H * 2.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].AttackRange, TextInfoRight);
			}
			
			// The defense bonus values for Waves and Whirl are always shown, even when they are
			// zero.
			GUI.Label(new Rect(IT_T*2.5f + IT_W ,IT_B + IT_H * 3.7f + Box_B, IT_W, IT_H), "Defense bonus", TextInfoSubTitle);
			GUI.Label(new Rect(IT_T*2.5f + IT_W - Box_B,IT_B + IT_H * 4.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].BonusWaves, TextInfoRight);
			GUI.Label(new Rect(IT_T*2.5f + IT_W - Box_B,IT_B + IT_H * 5.7f + Box_B, IT_W, IT_H), "" + ListShipInfo[0].BonusWhirle, TextInfoRight);

			GUI.Label(new Rect(IT_T*2.5f +IT_W ,IT_B + IT_H * 4.7f + Box_B, IT_W, IT_H), "Waves", TextInfoLeft);
			GUI.Label(new Rect(IT_T*2.5f + IT_W ,IT_B + IT_H * 5.7f + Box_B, IT_W, IT_H), "Whirl", TextInfoLeft);
			
			
		}
		/// <summary>
		/// Cell i starts at i * (Button_W + Box_B) - scrollX inside the picker window. Example:
		/// Button_W 100, Box_B 5 and scrollX 50 put cell 2 at x = 160.
		/// </summary>
		void DoMyWindow(int windowID) {
			GameMaster gameMaster = GetComponent<GameMaster>();
			PlayerMaster playerSlot = GetComponent<PlayerMaster>();
		    Items items = GetComponent<Items>();
			
			for (int i = 0; i < items.ShipList.Count; i ++){
				// The available count is the ship's MaxQuantity for the current level
				// (UnlockList[PlayLevel - 1]) minus the Quantity already placed. UnlockList needs
				// an entry for PlayLevel.
				if(items.ShipList[i].UnlockList[gameMaster.PlayLevel - 1].MaxQuantity - items.ShipList[i].Quantity > 0) {
				  	if (GUI.Button(new Rect(i * (Button_W+Box_B) - scrollX + Button_W - SmallButton_W, 0 , SmallButton_W, SmallButton_W), "", SlotInfo) && !hasMoved && !ShipInfo){
				  		List<ShipInfo> ListShipInfo = items.ShipList.FindAll(ab => ab.Index == items.ShipList[i].Index);
					  	ShipInfo = true;
						ShipIndexInfo = ListShipInfo[0].Index;
						InfoTimer = 0.5f;
				  	}
					// A tap fills the first open empty slot and raises Quantity. With no such
					// slot, or during a drag or open popup, nothing changes.
					if (GUI.Button(new Rect(i * (Button_W+Box_B) - scrollX, 0 , Button_W, Button_W), "", Button)){
						// The first open slot with ShipType 0, in SlotsList order, receives the
						// ship.
						List<SlotsInfo> ListSlots = playerSlot.SlotsList.FindAll(ab => ab.Open == true && ab.ShipType == 0);
						if(ListSlots.Count > 0 && !hasMoved && !ShipInfo){
							ListSlots[0].ShipType = items.ShipList[i].Index;
							items.ShipList[i].Quantity +=1;
						}
				  	}
					GUI.DrawTexture(new Rect(i * (Button_W+Box_B) - scrollX, 0 , Button_W, Button_W), items.ShipList[i].Icon);
					// Shows the remaining count. Example: MaxQuantity 3 and Quantity 1 show "2".
					GUI.Label(new Rect(i * (Button_W+Box_B) - scrollX - Box_B/2, Box_B - Box_B/1.5f , Button_W-Button_B, Button_W-Button_B), "" + (items.ShipList[i].UnlockList[gameMaster.PlayLevel - 1].MaxQuantity - items.ShipList[i].Quantity), TextQuantity);
					
					// Drawn again after the icon, so the info button appears above the icon
					// texture.
					if (GUI.Button(new Rect(i * (Button_W+Box_B) - scrollX + Button_W - SmallButton_W, 0 , SmallButton_W, SmallButton_W), "", SlotInfo) && !hasMoved && !ShipInfo){
						List<ShipInfo> ListShipInfo = items.ShipList.FindAll(ab => ab.Index == items.ShipList[i].Index);
					  	ShipInfo = true;
						ShipIndexInfo = ListShipInfo[0].Index;
						InfoTimer = 0.5f;
				  	}
				}else{
					GUI.Box(new Rect(i * (Button_W+Box_B) - scrollX, 0 , Button_W, Button_W), "", Locked);
					GUI.DrawTexture(new Rect(i * (Button_W+Box_B) - scrollX, 0 , Button_W, Button_W), items.ShipList[i].IconBlack);
					GUI.Label(new Rect(i * (Button_W+Box_B) - scrollX - Box_B/2, Box_B - Box_B/1.5f , Button_W-Button_B, Button_W-Button_B), "0", TextQuantity);
				  	if (GUI.Button(new Rect(i * (Button_W+Box_B) - scrollX + Button_W - SmallButton_W, 0 , SmallButton_W, SmallButton_W), "", SlotInfo) && !hasMoved && !ShipInfo){
				  		List<ShipInfo> ListShipInfo = items.ShipList.FindAll(ab => ab.Index == items.ShipList[i].Index);
					  	ShipInfo = true;
						ShipIndexInfo = ListShipInfo[0].Index;
						InfoTimer = 0.5f;
				  	}
				}
			}
		}
		/// <summary>
		/// Shows the prompt for the current tutorial step inside the strip window, in local
		/// coordinates. Step 21 shows an empty label.
		/// </summary>
		void TutorialWindow(int id){

			Tutorial tutorial = GetComponent<Tutorial>();
			if(tutorial.TutAction == 1){
				GUI.Label(new Rect(SB_W,0,Screen.width - SB_W * 1.5f,SB_W), "Ahoy Admiral, are you ready to take control? and win some battles?", TutorialText);
			}else if(tutorial.TutAction == 2){
				GUI.Label(new Rect(Box3_H,0,Screen.width - Box3_H*2,Tut_W100 * 0.9f), "Select first your ship!", TutorialText);
			}else if(tutorial.TutAction == 3){
				GUI.Label(new Rect(Box3_H,0,Screen.width - Box3_H*2,Tut_W100 * 0.9f), "Start Battle! when you're ready!", TutorialText);
			}else if(tutorial.TutAction == 20){
				GUI.Label(new Rect(SB_W,0, Screen.width - SB_W*1.5f,SB_W), "Ahoy Admiral, to see more details of your ship. Open the infobox!", TutorialText);
			
			}
			
			else if(tutorial.TutAction == 21){
				GUI.Label(new Rect(Box3_H,0,Screen.width - Box3_H*2,Tut_W100 * 0.9f), "", TutorialText);
			}
		}
		
    	/// <summary>
    	/// Handles touch input only in the Lobby, Settings and StartLevel states. The tutorial
    	/// takes over input completely while Tutorial is true.
    	/// </summary>
    	void Update(){
			GameMaster gameMaster = GetComponent<GameMaster>();
			if(gameMaster.levelState != GameMaster.LevelState.StartLevel && gameMaster.levelState != GameMaster.LevelState.Lobby && 
			   gameMaster.levelState != GameMaster.LevelState.Settings){
				return;
			}
			
			// Tutorial input is read only while tutorial.UseControl is true.
			if(Tutorial){
				Tutorial tutorial = GetComponent<Tutorial>();
				if(tutorial.UseControl){
					// Only single-finger touches are handled.
					if (Input.touchCount > 0 && Input.touchCount == 1 ){
						if(Input.GetTouch(0).phase == TouchPhase.Began){
							startPosition = Input.GetTouch(0).position;
							// In tutorial mode hasMoved is set true at touch start, so OnGUI
							// buttons that check !hasMoved ignore the touch. The tutorial steps
							// below act instead.
							hasMoved = true;
							tutorial.HasMoved = false;
						}else if(Input.GetTouch(0).phase == TouchPhase.Ended){
							// A touch that moved more than 15 px counts as a drag and advances no
							// step.
							if(tutorial.HasMoved){
								tutorial.HasMoved = false;
								return;
							}
							if(tutorial.TutAction == 1 && tutorial.NextHandleTimer == 0){
								tutorial.dontShowText = false;
								tutorial.TutAction += 1;
								TouchCircle = false;
							}else if(tutorial.TutAction == 2){
								// Touch y runs from the bottom and GUI y from the top, so the hit
								// rectangle uses Screen.height - (top + height). Example: height
								// 1000, top 700 and Button_W 90 give touch y from 210 to 300.
								Rect ItemPos = new Rect(Box2_L1 + Button_B+Button_B, Screen.height - (Box1_T + Button_B *1.5f + Button_W), Button_W, Button_W);
				        		if (ItemPos.Contains (Input.GetTouch (0).position)){
									PlayerMaster playerSlot = GetComponent<PlayerMaster>();
									Items items = GetComponent<Items>();
									List<SlotsInfo> ListSlots2 = playerSlot.SlotsList.FindAll(ab => ab.Open == true && ab.ShipType == 0);
									if(ListSlots2.Count > 0){
										// The first ship in ShipList is placed the same way
										// DoMyWindow places a picked ship.
										ListSlots2[0].ShipType = items.ShipList[0].Index;
										items.ShipList[0].Quantity +=1;
									}
									tutorial.TutAction += 1;
								}
							}else if(tutorial.TutAction == 3){
								// Uses the Start button's rectangle, converted to touch
								// coordinates in the same way.
								Rect BGItem = new Rect(Screen.width/2 + Box2_W - SB_W - Button_B/2 - Button_B, Screen.height - (Box1_T + Button_B*1.5f + Button_W), SB_W, Button_W);
								if(BGItem.Contains(Input.GetTouch(0).position)){
									StartCoroutine(gameMaster.StartTheLevel());
									tutorial.TutAction += 1;
									// SetGrid55 is called after the level start has been queued
									// and the step advanced.
									tutorial.SetGrid55();
								}
							}else if(tutorial.TutAction == 20 && tutorial.NextHandleTimer == 0){
								tutorial.dontShowText = false;
								tutorial.TutAction += 1;
							}else if(tutorial.TutAction == 21 && tutorial.NextHandleTimer == 0){
								// Uses the second picker cell's info button rectangle, converted
								// to touch coordinates.
								Rect BGItem = new Rect(Box2_L1 + Button_B+Button_B + (Button_W +Box_B ) + Button_W - SmallButton_W , Screen.height - (Box1_T + Button_B*1.5f + SmallButton_W), SmallButton_W, SmallButton_W);
								if(BGItem.Contains(Input.GetTouch(0).position)){
									Items items = GetComponent<Items>();
									ShipInfo = true;
									// Step 21 opens the info for the second ship, whose button
									// it highlights, and ends the tutorial.
									ShipIndexInfo =items.ShipList[1].Index;
									tutorial.TutAction += 1;
									// Clearing Tutorial hands input to the normal branch from the
									// next Update onward.
									Tutorial = false;
								}
							}
						}else if(Input.GetTouch(0).phase == TouchPhase.Moved){
							if(!tutorial.HasMoved){
								Vector2 currentPosition = Input.GetTouch(0).position;
								Vector2 individualMousePositionDelta = currentPosition - startPosition;
								float distanceFromStartToEnd =
									Mathf.Sqrt(Mathf.Pow(individualMousePositionDelta.x,2)+Mathf.Pow(individualMousePositionDelta.y,2));
							
								// 15 px of travel from the touch start turns the touch into a drag
								// for the tutorial.
								if(distanceFromStartToEnd > 15f){
									tutorial.HasMoved = true;
								}
							}
						}else if(Input.GetTouch(0).phase == TouchPhase.Stationary){
						}
					}
				}
				// One pulse cycle: starting from 1.4, TouchTimer shows nothing for 0.3 s, the
				// small circle for 0.3 s, and both circles for 0.8 s. Below 0 it resets to 1.4 and
				// hides both.
				if(tutorial.NextHandleTimer == 0 && tutorial.TutAction == 1 || tutorial.NextHandleTimer == 0&& tutorial.TutAction == 20){
					if(TouchTimer > 0){
						TouchTimer -= Time.deltaTime;
					}
					if(TouchTimer < 1.1f){
						TouchCircle = true;
					}
					if(TouchTimer < 0.8f){
						TouchCircleOn = true;
					}
					if(TouchTimer < 0){
						TouchTimer = 1.4f;
						TouchCircle = false;
						TouchCircleOn = false;
					}
				}
			}else{
				
				// InfoTimer counts down to 0 and is clamped there, because the close check below
				// needs exactly 0.
				if(InfoTimer >0){
					InfoTimer -= Time.deltaTime;
				}
				if(InfoTimer < 0){
					InfoTimer = 0;
				}
				//Lerp
				if(LevelsChange){
					// Each frame covers 5 * deltaTime of the remaining distance. Example: W =
					// 1000, going from 0 to 1000 with dt = 0.016, the first frame moves to 80.
					ScrollLevels = Mathf.Lerp (ScrollLevels, Screen.width*curLevelbox, Time.deltaTime * 5);
					// Within 2 px of the target, the value snaps to it exactly and easing stops,
					// since the lerp alone only gets closer and closer.
					if(ScrollLevels <= Screen.width*curLevelbox + 2 && ScrollLevels >=Screen.width*curLevelbox - 2 ){
						ScrollLevels = Screen.width*curLevelbox;
						LevelsChange = false;
					}
				}

				//Check End
				if(!hasMoved && scrollX < 0){
					scrollX = 0;
				  }else if (!hasMoved && scrollX > MaxScrollX){
					scrollX = Mathf.Clamp (scrollX, 0, MaxScrollX);
				  }
				// After a release away from a page position, this block chooses the page to settle
				// on. Below 0 it simply eases back to the current page.
				if(!LevelsChange && !hasMoved && ScrollLevels < 0){
					LevelsChange = true;
				}else if(!LevelsChange && !hasMoved && ScrollLevels <Screen.width*curLevelbox|| !LevelsChange && !hasMoved && ScrollLevels >Screen.width*curLevelbox){
				 	// Example: W = 900 on page 0, released at 350. 350 is above 900/3 = 300, so
				 	// the view moves to page 1. Released at 250 it eases back to page 0.
				 	if(curLevelbox > 0 && ScrollLevels < Screen.width/2){
				 		curLevelbox--;
				 		LevelsChange = true;
						Debug.Log("1");
	
				 	}else if(curLevelbox < 1 && ScrollLevels > (Screen.width*curLevelbox) + Screen.width/3){
				 		curLevelbox++;
				 		LevelsChange = true;
				 		Debug.Log("2");

						
				 	}else if(curLevelbox > 0 && curLevelbox < 2 && ScrollLevels > Screen.width*curLevelbox){
				 		curLevelbox++;
				 		LevelsChange = true;
				 		Debug.Log("4");

				 	}else{
				 		Debug.Log("3");
				 		LevelsChange = true;
						
				 	}
				}
				
				// Normal touch handling, again for single-finger touches only.
				if (Input.touchCount > 0 && Input.touchCount == 1 ) {
				  if (Input.GetTouch(0).phase == TouchPhase.Began) {
						startPosition = Input.GetTouch(0).position;
						startTime = Time.time;
						// A new touch starts as a tap, not a drag.
						hasMoved = false;
				  }else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
						// A tap that closes the popup must be a plain tap made after InfoTimer has
						// reached 0.
						if(dontgofalse && !hasMoved && InfoTimer == 0){
							ShipInfo = false;
							dontgofalse = false;
						}
					  hasMoved = false;

					// Swipes are read only in the lobby. The level pages are checked when the
					// finger lifts.
					if(gameMaster.levelState == GameMaster.LevelState.Lobby){
						Vector2 currentPosition = Input.GetTouch(0).position;
						Vector2 individualMousePositionDelta = currentPosition - startPosition;
						float distanceFromStartToEnd =
							Mathf.Sqrt(  Mathf.Pow(individualMousePositionDelta.x,2)+Mathf.Pow(individualMousePositionDelta.y,2)  );
						float stopTime = Time.time - startTime;
						// Example: 300 px in 0.2 s gives 1500 px/s, which passes both swipe
						// limits.
						float effectiveSpeed = distanceFromStartToEnd/stopTime;

						Vector2 dif = startPosition - currentPosition;
						// A swipe needs more than 100 px at over 1000 px per second. Swiping left
						// moves to the next page and swiping right to the previous one, across
						// pages 0 to 2.
						if(distanceFromStartToEnd > 100 && effectiveSpeed > 1000){
							float swipeADC = dif.x;
						  if(swipeADC > 0){
							Debug.Log("Left");
					 		if(curLevelbox < 2){
						 		curLevelbox++;
						 		LevelsChange = true;
						 	}
						  }else if(swipeADC < 0){
							Debug.Log("Right");
						 	if(curLevelbox > 0){
						 		curLevelbox--;
						 		LevelsChange = true;
						 	}
						  }
						}
					}
					
				  }else if (Input.GetTouch(0).phase == TouchPhase.Moved) { // If the user is scrolling
					Vector2 lastTouchPosition = touchPosition;
					touchPosition = Input.GetTouch(0).position;
					// The drag is the change from the last touch position. touchPosition
					// keeps the previous sample even across touches, so the first move can jump.
					if(hasMoved && !ShipInfo){
							if(gameMaster.levelState == GameMaster.LevelState.Lobby){
						// Outside the page 0 to page 1 range the drag moves at one third of the
						// finger speed. Example: a 30 px finger step moves ScrollLevels by 10.
						if(ScrollLevels < 0 || ScrollLevels > Screen.width * 1){
								ScrollLevels = ScrollLevels + (lastTouchPosition.x - touchPosition.x)/3;
							}else{
								ScrollLevels = ScrollLevels + (lastTouchPosition.x - touchPosition.x);
						}
						
			      			}else if(gameMaster.levelState == GameMaster.LevelState.StartLevel){
								// The picker's rectangle in touch coordinates. Picker drags are
								// read only inside it, and they are also slowed to one third at
								// either end.
								Rect SlotsPos = new Rect(Box2_L1 + Button_B+Button_B, Screen.height - (Box1_T + Button_B *1.5f) - Button_W, Button_W * 5.5f, Button_W);
				        		if (SlotsPos.Contains (Input.GetTouch (0).position)){
									if(scrollX >= MaxScrollX || scrollX <= 0){
										scrollX = scrollX + (lastTouchPosition.x - touchPosition.x)/3;
									}else{
										scrollX = scrollX + (lastTouchPosition.x - touchPosition.x);
									}
								}
							}
							
					}
				      // Until 15 px are covered the touch stays a tap. Crossing the limit also
				      // stops page easing so the finger controls the position.
				      if(!hasMoved){
						Vector2 currentPosition = Input.GetTouch(0).position;
						Vector2 individualMousePositionDelta = currentPosition - startPosition;
						float distanceFromStartToEnd =
							Mathf.Sqrt(  Mathf.Pow(individualMousePositionDelta.x,2)+Mathf.Pow(individualMousePositionDelta.y,2)  );
						if(distanceFromStartToEnd > 15f){
							hasMoved = true;
				      		LevelsChange = false;
				      	}
					  }
				  }else if (Input.GetTouch(0).phase == TouchPhase.Stationary) {
					//Stationary
				  }
				}
				
				// Any open popup arms dontgofalse, so the next qualifying tap in the touch
				// handling closes it.
				if(ShipInfo && !dontgofalse){
					dontgofalse = true;
				}
				// Escape returns to the lobby from any other state. In the lobby, a first press
				// opens the quit dialog and a second press quits.
				if (Input.GetKeyUp(KeyCode.Escape)) {
					if(gameMaster.levelState != GameMaster.LevelState.Lobby){
                        gameMaster.levelState = GameMaster.LevelState.Lobby;
					}else{
						if (!quitopen){
							quitopen = true;
						}else{
							Application.Quit();
						}
					}
				}
			}
			
			
		}
	}
