/*
 * Wraps the Everyplay recording plugin for a game object that survives scene loads: it mirrors
 * recording state into public flags, drives the face-camera preview and sessions, and can show
 * upload progress in an on-screen text label. Awake creates that label only when the component is
 * enabled and showUploadStatus is set. Start subscribes the upload events only if the label
 * exists, subscribes the recording and permission events, and sizes the preview by device idiom.
 * OnDestroy removes the same subscriptions under the same condition. A granted face-camera
 * permission is saved under "FaceCam" and read back in Start; that flag decides whether
 * StartRecording opens a camera session first.
 */
using UnityEngine;
using System.Collections;

public class EveryplayHandler : MonoBehaviour {

	
	/// <summary>
	/// Only the Everyplay event handlers and the pause, resume and playback methods below change
	/// these flags.
	/// </summary>
	public bool isRecording = false;
	public bool isPaused = false;
	public bool isRecordingFinished = false;
	public bool hasRecord = false;
	/// <summary>
	/// Every recording start sets this; only PlayLastRecording clears it.
	/// </summary>
	public bool hasPlayRecord= false;
	/// <summary>
	/// Seeded from the stored preference in Start, then overwritten by each permission callback.
	/// </summary>
	public bool recordingPermissionGranted = false;
	/// <summary>
	/// Only a ReadyForRecording report of true sets this, and nothing here clears it.
	/// </summary>
	public bool canRecord = false;

	public bool showUploadStatus = true;
	
	// Customizable inspector settings
	public int iPhonePreviewSideWidth = 64;
	public int iPhonePreviewPositionX = 16;
	public int iPhonePreviewPositionY = 16;
	public int iPhonePreviewBorderWidth = 2;
	/// <summary>
	/// Start uses the iPad values when GetUserInterfaceIdiom returns 1 and the iPhone values for
	/// any other result.
	/// </summary>
	public int iPadPreviewSideWidth = 96;
	public int iPadPreviewPositionX = 24;
	public int iPadPreviewPositionY = 24;
	public int iPadPreviewBorderWidth = 2;
	public Color previewBorderColor = Color.white;
	
	// Private members
	private GUIText uploadStatusLabel = null;
	

	/// <summary>
	/// The label is created here, before Start, because Start checks whether it exists to decide on
	/// the upload subscriptions.
	/// </summary>
	void Awake() 
	{
		if (enabled && showUploadStatus)
		{
			CreateUploadStatusLabel();
		}
		DontDestroyOnLoad(gameObject);
	}

	void Start () 
	{

		// GetInt returns 0 for a missing key, so permission stays false until a grant has been
		// saved.
		if(PlayerPrefs.GetInt("FaceCam") == 1) 
		{
			recordingPermissionGranted = true;
		}

		// The upload handlers use the label without a null check, so they are attached only when
		// it exists.
		if (uploadStatusLabel != null)
		{
			Everyplay.UploadDidStart += UploadDidStart;
			Everyplay.UploadDidProgress += UploadDidProgress;
			Everyplay.UploadDidComplete += UploadDidComplete;
		}

		Everyplay.RecordingStarted += RecordingStarted;
		Everyplay.RecordingStopped += RecordingStopped;
		Everyplay.FaceCamRecordingPermission += CheckFaceCamRecordingPermission;
		
		if (Everyplay.GetUserInterfaceIdiom() == 1)
		{
			Everyplay.FaceCamSetPreviewSideWidth(iPadPreviewSideWidth);
			Everyplay.FaceCamSetPreviewBorderWidth (iPadPreviewBorderWidth);
			Everyplay.FaceCamSetPreviewPositionX (iPadPreviewPositionX);
			Everyplay.FaceCamSetPreviewPositionY (iPadPreviewPositionY);
		}
		else
		{
			Everyplay.FaceCamSetPreviewSideWidth(iPhonePreviewSideWidth);
			Everyplay.FaceCamSetPreviewBorderWidth (iPhonePreviewBorderWidth);
			Everyplay.FaceCamSetPreviewPositionX (iPhonePreviewPositionX);
			Everyplay.FaceCamSetPreviewPositionY (iPhonePreviewPositionY);
		}
		
		Everyplay.FaceCamSetPreviewBorderColor(previewBorderColor.r, previewBorderColor.g, previewBorderColor.b, previewBorderColor.a);
		Everyplay.FaceCamSetPreviewOrigin(Everyplay.FaceCamPreviewOrigin.TopLeft);
		Everyplay.FaceCamSetPreviewScaleRetina(true);
		Everyplay.FaceCamSetPreviewVisible(true);
		
		// Subscribed last, after the preview is configured.
		Everyplay.ReadyForRecording += OnReadyForRecording;
	}

	void OnDestroy () 
	{
		if (uploadStatusLabel != null)
		{
			Everyplay.UploadDidStart -= UploadDidStart;
			Everyplay.UploadDidProgress -= UploadDidProgress;
			Everyplay.UploadDidComplete -= UploadDidComplete;
		}
		
		Everyplay.RecordingStarted -= RecordingStarted;
		Everyplay.RecordingStopped -= RecordingStopped;
		Everyplay.FaceCamRecordingPermission -= CheckFaceCamRecordingPermission;
		Everyplay.ReadyForRecording -= OnReadyForRecording;
	}


	/// <summary>
	/// Inside this method the parameter hides MonoBehaviour.enabled. A false report turns off the
	/// Everyplay option on FBHandler and saves 1 under "Everyplay".
	/// </summary>
	public void OnReadyForRecording(bool enabled)
	{
		if(enabled)
		{
			canRecord = true;
		} 
		else 
		{
			GetComponent<FBHandler>().Everyplay = false;
			PlayerPrefs.SetInt("Everyplay",1);
		}
	}

	private void RecordingStarted() 
	{

		isRecording = true;
		isPaused = false;
		isRecordingFinished = false;
		hasRecord = true;
		hasPlayRecord = true;
	}
	
	private void RecordingStopped() 
	{
		isRecording = false;
		isPaused = false;
		isRecordingFinished = true;
	}
	
	/// <summary>
	/// The label is parented to this object, so it is kept across scene loads with it.
	/// </summary>
	private void CreateUploadStatusLabel() 
	{
		GameObject uploadStatusObject = new GameObject("UploadStatus", typeof(GUIText));
		if (uploadStatusObject)
		{
			uploadStatusObject.transform.parent = transform;
			uploadStatusLabel = uploadStatusObject.GetComponent<GUIText>();
			if (uploadStatusLabel != null)
			{
				uploadStatusLabel.anchor = TextAnchor.LowerLeft;
				uploadStatusLabel.alignment = TextAlignment.Left;
				uploadStatusLabel.text = "Not uploading";
			}
		}
	}
	
	
	void UploadDidStart(int videoId) 
	{
		uploadStatusLabel.text = "Upload "+videoId+" started.";
	}
	
	
	void UploadDidProgress(int videoId, float progress) 
	{
		// Progress is a fraction: 0.456 becomes 45.6, which rounds to 46 and shows "Upload 7 is
		// 46% completed."
		uploadStatusLabel.text = "Upload "+videoId+" is "+Mathf.RoundToInt(progress*100f)+"% completed.";
	}
	
	
	void UploadDidComplete(int videoId) 
	{
		uploadStatusLabel.text = "Upload "+videoId+" completed.";
		StartCoroutine(ResetUploadStatusAfterDelay(2f));
	}
	
	
	IEnumerator ResetUploadStatusAfterDelay(float time) 
	{
		yield return new WaitForSeconds(time);
		uploadStatusLabel.text = "Not uploading";
	}
	
	/// <summary>
	/// Only a grant is saved, so a later denial clears the flag for this run, but Start can set it
	/// again from the stored value.
	/// </summary>
	private void CheckFaceCamRecordingPermission(bool granted)
	{
		recordingPermissionGranted = granted;
		if (granted) {
				PlayerPrefs.SetInt("FaceCam", 1);
				GetComponent<PlayerMaster>().FaceCam = true;
		}
	}
	
	
	public void Show() 
	{
		Everyplay.Show();
	}
	
	
	/// <summary>
	/// With permission, the camera session opens first and recording follows half a second later.
	/// Without it, recording starts at once with no camera.
	/// </summary>
	public void StartRecording()
	{
		if (recordingPermissionGranted) 
		{
			StartCoroutine(StartRecord());
		} 
		else 
		{
			Everyplay.StartRecording();
		}
	}
	
	IEnumerator StartRecord() 
	{
		Everyplay.FaceCamStartSession();
		yield return new WaitForSeconds(0.5f);
		Everyplay.StartRecording();
		yield return null;
	}

	public void StopRecording() 
	{
		Everyplay.StopRecording();
		Everyplay.FaceCamStopSession();
	}
	
	
	/// <summary>
	/// Pausing closes the camera session and resuming reopens it, whether or not permission was
	/// granted.
	/// </summary>
	public void PauzeRecording() 
	{
		Everyplay.PauseRecording();
		isPaused = true;
		Everyplay.FaceCamStopSession();
	}
	
	public void ResumeRecording() 
	{
		Everyplay.ResumeRecording();
		isPaused = false;
		Everyplay.FaceCamStartSession();
	}

	/// <summary>
	/// Stops any recording, then tags it with the level and score read from sibling components
	/// before opening playback.
	/// </summary>
	public void PlayLastRecording() 
	{
		StopRecording();
		hasPlayRecord = false;
		Everyplay.SetMetadata ("level", GetComponent<GameMaster>().PlayLevel);
		Everyplay.SetMetadata ("gamename","Naval Battle");
		Everyplay.SetMetadata ("score", GetComponent<Interface>().Score);
		Everyplay.PlayLastRecording();
	}
	
	public void TakeTumbnail() 
	{
		Everyplay.TakeThumbnail();;
	}
	
	public void ShowSharingModal() 
	{
		Everyplay.ShowSharingModal();
	}
	
	public void FacecamRequest() 
	{
		Everyplay.FaceCamRequestRecordingPermission();
	}
}
