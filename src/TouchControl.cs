/*
 * Turns touches into game input while a level is playing and no camera move is running. A
 * one-finger tap casts a ray and calls IsTouched on the GridItem it hits. A drag of more than 15
 * pixels sends camera-move messages, and two fingers send zoom messages. hasMoved and isZoom carry
 * the state of a gesture across frames. When the tutorial uses controls, TutorialTouches also
 * runs, and it only accepts taps that match the current tutorial step.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour
	{
		public bool canControl = false;
		
		private bool hasMoved = false;
		private bool isZoom = false;
		private bool canNotMove = false;
		
		private bool canMinimap = false;

		public GameObject Creator;
		public GameObject Repair;
		public GameObject Minimap;
		public GameObject CameraMove;
		public GameObject MainCamera;
		public GameObject PlayerShip;
		
		private RaycastHit hit;
		Vector2 startPosition; 
		
	void Update(){
	// This return also skips the tutorial handling below.
	if(!(GetComponent<GameMaster>().levelState == GameMaster.LevelState.LevelPlaying) || GetComponent<Interface>().MiddleCamMove || GetComponent<Interface>().StartCamMove){return;}
	if(canControl){	
		if(Input.touchCount > 0){
		// After a pinch, one-finger input stays off until every finger is lifted, because isZoom
		// is only cleared when there are no touches.
		if(Input.touchCount == 1 && !isZoom){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Debug.Log("BeginTouch! " + hasMoved);
				startPosition = Input.GetTouch(0).position;
				hasMoved = false;
				isZoom = false;
				canNotMove = false;
			}else if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Debug.Log("EndTouch! " + hasMoved);
				// A touch that never moved past the threshold is a tap. The ray is cast from
				// Input.mousePosition, and the object it hits is expected to carry a GridItem.
				if(!hasMoved && !isZoom){
						Debug.Log("GridTouch! " + hasMoved);
					RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition) ;
                        if (Physics.Raycast(ray, out hit)) {
                            hit.collider.GetComponent<GridItem>().IsTouched(); 
							}
				}else if(hasMoved){
                    // Ends a drag. hasMoved is reset only when the next touch begins.
                    CameraMove.SendMessage("OnMoveEnded", hit.point, SendMessageOptions.DontRequireReceiver);}
				
			}else if(Input.GetTouch(0).phase == TouchPhase.Moved){
				
					if(!canNotMove && hasMoved){
                    CameraMove.SendMessage("OnMove", hit.point, SendMessageOptions.DontRequireReceiver);}
				
				// Until the threshold is passed, OnTouchBegan is sent on every Moved frame.
				// Example: a move of (9,12) has length exactly 15 and still counts as a tap, while
				// (12,10) has length about 15.6 and starts a drag.
				if(!hasMoved){
                    CameraMove.SendMessage("OnTouchBegan", hit.point, SendMessageOptions.DontRequireReceiver);
					Vector2 touchPosition = Input.GetTouch(0).position;
					
					Vector2 result = (touchPosition - startPosition);
					float r = Mathf.Sqrt(Mathf.Pow(result.x,2)+Mathf.Pow(result.y, 2));
			        if(r > 15){
						Debug.Log("Moveon!");
						hasMoved = true;
						}
				}
			}
		}else if(Input.touchCount == 2){
	                // Zoom messages are sent on every frame that has two touches.
	                MainCamera.SendMessage("OnZoom", hit.point, SendMessageOptions.DontRequireReceiver);
	                if(!isZoom) {isZoom = true;}
		}
		
		}else{
		if(isZoom){isZoom = false;}
		}}
		
		// Runs whenever the tutorial uses controls, even if canControl is false.
		Tutorial Tut = GetComponent<Tutorial>();
                if (Tut.UseControl == true)
                {
                    TutorialTouches();
                }
	}
	
	void TutorialTouches(){
		Tutorial Tut = GetComponent<Tutorial>();
		if(Input.touchCount > 0){
		if(Input.touchCount == 1 && !isZoom){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
			}else if(Input.GetTouch(0).phase == TouchPhase.Ended){
				// A tutorial tap counts only when the active unit is the first player ship and
				// NextHandleTimer is exactly 0. Each accepted tap sets the timer above 0, which
				// blocks the next tap until the timer is back at 0.
				if(GetComponent<GameMaster>().levelState == GameMaster.LevelState.LevelPlaying &&GetComponent<Teams>().ActiveBoat.gameObject == GetComponent<Teams>().TeamA[0].gameObject && !hasMoved && !isZoom && Tut.NextHandleTimer == 0){
					RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition) ;
                        // Step 4 accepts only grid 54. Steps 5 and 6 accept only grid 65, and step
                        // 6 also completes that part of the tutorial.
                        if (Physics.Raycast(ray, out hit) && Tut.TutAction == 4 && hit.collider.GetComponent<GridItem>().GridNummer == 54) {
							hit.collider.gameObject.GetComponent<GridItem>().IsTouched(); 
							Tut.NextHandleTimer = 0.2f;
							Tut.TutAction += 1;
						}else if(Physics.Raycast(ray, out hit) && (Tut.TutAction >= 5 && Tut.TutAction <= 6) && hit.collider.GetComponent<GridItem>().GridNummer == 65) {
							hit.collider.gameObject.GetComponent<GridItem>().IsTouched(); 
							if(Tut.TutAction == 6){
								Tut.TutCompleted();
							}
							Tut.NextHandleTimer = 0.2f;
							Tut.TutAction += 1;
						}else if(Tut.TutAction == 50 && Tut.NextHandleTimer == 0){
							Tut.TutCompleted();
							Tut.NextHandleTimer = 0.3f;
							Tut.TutAction += 1;
						}else if(Tut.TutAction == 60 && Tut.NextHandleTimer == 0){
							Tut.TutCompleted();
							Tut.NextHandleTimer = 0.3f;
							Tut.TutAction += 1;
						}else if(Tut.TutAction == 10 && Tut.NextHandleTimer == 0){
							Tut.TutCompleted();						
							Tut.NextHandleTimer = 0.3f;
							Tut.TutAction += 1;
						}else if(Tut.TutAction == 100 && Tut.NextHandleTimer == 0){
							Tut.TutCompleted();						
							Tut.NextHandleTimer = 0.3f;
							Tut.TutAction += 1;
						}
				}
				// Unlike Update, the tutorial path resets the gesture state when the touch ends.
				hasMoved = false;
				isZoom = false;
				canNotMove = false;
				
			}else if(Input.GetTouch(0).phase == TouchPhase.Moved){
				
					if(!canNotMove && hasMoved){
                    CameraMove.SendMessage("OnMove", hit.point, SendMessageOptions.DontRequireReceiver);}
				
				if(!hasMoved){
					Vector2 touchPosition = Input.GetTouch(0).position;
					
					Vector2 result = (touchPosition - startPosition);
					float r = Mathf.Sqrt(Mathf.Pow(result.x,2)+Mathf.Pow(result.y, 2));
			        // Here OnTouchBegan is sent once, at the moment the drag passes 15 pixels.
			        if(r > 15){CameraMove.SendMessage("OnTouchBegan", hit.point, SendMessageOptions.DontRequireReceiver);
						hasMoved = true;
						}
				}
			}
		}else if(Input.touchCount == 2){
	                // When a second finger lands, OnTouchBegan is sent before zooming starts.
	                if(Input.GetTouch(1).phase == TouchPhase.Began){
						CameraMove.SendMessage("OnTouchBegan", hit.point, SendMessageOptions.DontRequireReceiver);
					}
	                MainCamera.SendMessage("OnZoom", hit.point, SendMessageOptions.DontRequireReceiver);
	                if(!isZoom) {isZoom = true;}
		}
		
		}else{
		if(isZoom){isZoom = false;}
		}
	}
}
