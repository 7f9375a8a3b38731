/*
 * Drives an orthographic camera that survives scene loads. It picks a starting zoom from the
 * screen aspect ratio, glides to each new wave's area and notifies the GameMaster on arrival, and
 * pans and pinch-zooms within fixed bounds. It also advances two tutorial steps when the player
 * zooms in or drags far enough. MoveWaveX is the shared offset: PrepareNextWave adds one wave
 * width, Update moves toward the shifted viewpoint and OnMove clamps panning to the shifted strip,
 * so Reset must clear it before play restarts. While MusicOnOff is set, each frame also alternates
 * two music tracks with fade-ins.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

	public GameObject GameMaster;
	public GameObject Rain;
	private Vector2 startPosition;
	private bool hasMoved;
/// <summary>
/// Recomputed by OnZoom from the orthographic size after every pinch.
/// </summary>
public float speedtouch = 0.02f; 
	public float orthoZoomSpeed = 0.1f;        // The rate of change of the orthographic size in orthographic mode.
	public int MinCameraOrtho = 5;        // The minimum value of orthographic size.
	/// <summary>
	/// Upper clamp for pinch zoom; Start raises it to 12 on screens narrower than 3:2.
	/// </summary>
	public int MaxCameraOrtho = 11;

public float StartZoom;
private float Ratio;

/// <summary>
/// Screen point where the current drag began and the camera position at that moment; OnMove offsets
/// from these rather than adding per-frame deltas, so the drag stays anchored to the first touch.
/// </summary>
Vector3 hit_position = Vector3.zero;
Vector3 current_position = Vector3.zero;
Vector3 camera_position = Vector3.zero;

	private bool _focusPlayer;

	public bool TutOn;

	/// <summary>
	/// Zoom target for tutorial step 22: it is set on touch begin and the step completes once the
	/// camera is zoomed in past it.
	/// </summary>
	private float BeginZoom;
	public float MoveWaveX;

	/// <summary>
	/// True while the camera glides to the next wave; it blocks panning and makes Update keep
	/// moving until arrival.
	/// </summary>
	private bool NotAbleMove;

	public bool MusicOnOff;
	public GameObject Music1;
	public GameObject Music2;

	private bool StartMusic;
	private bool StopLobbyMusic;
	private bool StartBattle;
	private bool Backtolobby;

	public bool Music;
	public bool Music1Fade;
	public bool Music1FadeIn;
	public bool Music2Fade;
	public bool Music2FadeIn;


	private bool Move;

	void Awake(){
		DontDestroyOnLoad (gameObject);
	}



	void Start () {

		// Width over height: 1920x1080 gives about 1.78 and takes the size 8 branch, while
		// 1024x768 gives about 1.33 and takes the 9.5 branch with a larger zoom limit.
		Ratio = (float) Screen.width / (float) Screen.height;

		if (Ratio >= 1.5f) {
			StartZoom = 8;
			GetComponent<Camera> ().orthographicSize = StartZoom;
			
		} else if (Ratio < 1.5f) {
			StartZoom = 9.5f;
			GetComponent<Camera> ().orthographicSize = StartZoom;
			MaxCameraOrtho = 12;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(NotAbleMove){
			// Moves at 7 units per second toward the wave's fixed viewpoint, e.g. after one
			// PrepareNextWave the target x is 13.8 + 28.5 = 42.3; MoveTowards lands exactly on the
			// target, so the equality check below can succeed.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 ((13.8f + MoveWaveX), 9f, -7.3f), Time.deltaTime * 7);

			if (transform.position == new Vector3 ((13.8f + MoveWaveX), 9f, -7.3f)) {
				// Notifies the GameMaster once on arrival, then clears the flag so panning
				// resumes.
				GameMaster.GetComponent<GameMaster>().StartNextWaveCam();
				NotAbleMove = false;
			}
		}



		if(MusicOnOff){
			ControlMusic();
		}else{
			// Music1 stands for both tracks, because every SetActive call in this class toggles
			// the two together.
			if(Music1.activeSelf){
				Music1.SetActive(false);
				Music2.SetActive(false);
			}
		}
	}

	public void Reset(){
       
		MoveWaveX = 0f;
	}

	public void PrepareNextWave(){
		// Each wave area lies 28.5 units further along x, the same step CreateMap.SetupForNextWave
		// uses for its grid.
		MoveWaveX += 28.5f;
		NotAbleMove = true;
		
	}

	void OnTouchBegan() {
		// Kept for the tutorial drag-distance check in OnMove.
		startPosition = Input.GetTouch(0).position;


		hit_position = Input.mousePosition;

		camera_position = transform.position;

		if(TutOn){
			if(GameMaster.GetComponent<Tutorial>().TutAction == 22){
				// BeginZoom is only ever raised, so repeated touches keep the highest target; at
				// size 9.5 the target becomes 7.5.
				if((GetComponent<Camera>().orthographicSize - 2f) > BeginZoom){
					BeginZoom = GetComponent<Camera>().orthographicSize - 2f;
				}
				
			}
		}

}

void OnMove() {
	if (NotAbleMove) return;
		// Pans by the world-space difference between the drag start and the current pointer. The
		// difference is inverted so the content follows the finger and is added to the camera
		// position saved at touch start, with the camera height used as the conversion depth.
		if(Move || !_focusPlayer){
			
			// use Input.mousePosition for computation
			current_position = Input.mousePosition;
			

			
			// calculate the Z-depth of camera
			current_position.z = hit_position.z = camera_position.y;
			
			// convert from screen point to world point
			Vector3 pos = Camera.main.ScreenToWorldPoint(current_position) - Camera.main.ScreenToWorldPoint(hit_position);
			
			// invert the vector 'pos'
			pos *= -1;
			// add the inverted vector
			Vector3 newPos = camera_position + pos;

			// finaly the camera is moving into the (x, y) direction move according to the input
			transform.position = newPos;

		_focusPlayer = false;
		}

		if(!Move && _focusPlayer){
          Move = true;
		}

		

		// Clamps x to the current wave's strip, 6 to 22 plus MoveWaveX, so 34.5 to 50.5 after one
		// wave.
		if(transform.position.x >= 22 + MoveWaveX){
			Vector3 position = transform.position;
			position.x = 22 + MoveWaveX;
			transform.position = position;

		} else if(transform.position.x <= 6 + MoveWaveX){
			Vector3 position = transform.position;
			position.x = 6 + MoveWaveX;
			transform.position = position;
		}

		// Clamps z to between -13 and -2.5, whatever the wave.
		if(transform.position.z <= -13){
			Vector3 position = transform.position;
			position.z = -13f;
		
			transform.position = position;
		} else if(transform.position.z >= -2.5f){
			Vector3 position = transform.position;
			position.z = -2.5f;

			transform.position = position;
		}
        
		// Height is pinned at 9, the same height the wave glide in Update uses.
		if(transform.position.y != 9){
			Vector3 position = transform.position;
			position.y = 9;
			transform.position = position;            
		}

		if(TutOn){
			if(GameMaster.GetComponent<Tutorial>().TutAction == 23){
				Vector2 position = Input.GetTouch(0).position;
				Vector2 distance = position - startPosition;
				
				// Straight-line distance in pixels from where the touch began; more than 200
				// completes tutorial step 23.
				float distanceFloat = Mathf.Sqrt(Mathf.Pow(distance.x, 2) + Mathf.Pow(distance.y, 2));
				
				if(distanceFloat > 200) {
					
					GameMaster.GetComponent<Tutorial>().TutAction++;
					GameMaster.GetComponent<Tutorial>().TutCompleted();
				}
				
			}

			
		}

}

	void OnZoom() {

		// Store both touches.
		Touch touchZero = Input.GetTouch(0);
		Touch touchOne = Input.GetTouch(1);
		
		// Find the position in the previous frame of each touch.
		Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
		Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
		
		// Find the magnitude of the vector (the distance) between the touches in each frame.
		float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
		// A positive difference means the fingers moved together, so the size grows and the view
		// zooms out; spreading from 300 to 320 pixels gives -20 × 0.1 = -2 units of size.
		float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
		
		// Find the difference in the distances between each frame.
		float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
		
		// If the camera is orthographic...
		if (GetComponent<Camera>().orthographic)
		{
			// ... change the orthographic zoom based on the change in distance between the touches.
			GetComponent<Camera>().orthographicSize +=  deltaMagnitudeDiff * orthoZoomSpeed;  

			// Make sure the orthographic zoom does not get too extreme.
			GetComponent<Camera>().orthographicSize = Mathf.Clamp (GetComponent<Camera>().orthographicSize, MinCameraOrtho, MaxCameraOrtho);  
		}




		if(TutOn){
			if(GameMaster.GetComponent<Tutorial>().TutAction == 22){

				// Completes step 22 once the camera is zoomed in below the target set on touch
				// begin.
				if(BeginZoom > GetComponent<Camera>().orthographicSize){
					GameMaster.GetComponent<Tutorial>().NextHandleTimer = 0.2f;
					GameMaster.GetComponent<Tutorial>().TutAction++;
				}
				
			}
			
			
		}

		// At size 5 this gives 0.006 × 3 = 0.018, and at size 11 it gives (0.006 + 0.006) × 3 =
		// 0.036.
		speedtouch = ((GetComponent<Camera>().orthographicSize - 5f) / 100f * 0.1f + 0.006f)* 3;
	}

	/// <summary>
	/// When the current track stops playing, the other is enabled at volume 0 from the 5 second
	/// mark and faded in; Music records which track was started last.
	/// </summary>
	void ControlMusic(){
		if(!Music1.activeSelf){
			Music1.SetActive(true);
			Music2.SetActive(true);
		}
		
		
		
		if(Music1FadeIn){
			// Adds 0.0005 per frame, so reaching 0.3 takes 600 frames, about 10 seconds at 60 fps.
			Music1.GetComponent<AudioSource>().volume += 0.0005f;
			
			if(Music1.GetComponent<AudioSource>().volume >= 0.3f){
				Music1.GetComponent<AudioSource>().volume = 0.3f;
				Music1FadeIn = false;
			}
		} else if(Music2FadeIn){
			Music2.GetComponent<AudioSource>().volume += 0.0005f;
			
			if(Music2.GetComponent<AudioSource>().volume >= 0.3f){
				Music2.GetComponent<AudioSource>().volume = 0.3f;
				Music2FadeIn= false;
			}
		}
		// Music true means Music1 was started last, so once it stops the handover goes to Music2.
		if(Music && !Music1.GetComponent<AudioSource>().isPlaying){
			Music2.GetComponent<AudioSource>().volume = 0;
			Music2.GetComponent<AudioSource>().time = 5;
			Music2.GetComponent<AudioSource>().enabled = true;
			Music1.GetComponent<AudioSource>().enabled = false;
			Music2FadeIn = true;
			Music = false;
			
		} else if(!Music && !Music2.GetComponent<AudioSource>().isPlaying){
			Music1.GetComponent<AudioSource>().volume = 0;
			Music1.GetComponent<AudioSource>().time = 5;
			Music1.GetComponent<AudioSource>().enabled = true;
			Music2.GetComponent<AudioSource>().enabled = false;
			Music1FadeIn = true;
			Music = true;
			
		}
	}
}
