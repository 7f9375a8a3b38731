// Stand-in for the Everyplay SDK: video recording with a face camera, a device that is not here.
// Recording is always possible, start and stop raise their events, the face camera permission
// is granted, and playing and sharing only log.
using System;

public static class Everyplay
{
	public enum FaceCamPreviewOrigin { TopLeft }

	public static event Action<int> UploadDidStart;
	public static event Action<int, float> UploadDidProgress;
	public static event Action<int> UploadDidComplete;
	public static event Action RecordingStarted;
	public static event Action RecordingStopped;
	public static event Action<bool> FaceCamRecordingPermission;

	static Action<bool> readyForRecording;
	static bool recording;

	// A handler is told at once that recording is possible.
	public static event Action<bool> ReadyForRecording
	{
		add
		{
			readyForRecording += value;
			if (value != null)
				value(true);
		}
		remove
		{
			readyForRecording -= value;
		}
	}

	// 0: phone. Never 1 (tablet) here.
	public static int GetUserInterfaceIdiom()
	{
		return 0;
	}

	// The face camera preview settings are taken and ignored: there is no preview to draw.
	public static void FaceCamSetPreviewSideWidth(int width) { }
	public static void FaceCamSetPreviewBorderWidth(int width) { }
	public static void FaceCamSetPreviewPositionX(int x) { }
	public static void FaceCamSetPreviewPositionY(int y) { }
	public static void FaceCamSetPreviewBorderColor(float r, float g, float b, float a) { }
	public static void FaceCamSetPreviewOrigin(FaceCamPreviewOrigin origin) { }
	public static void FaceCamSetPreviewScaleRetina(bool scale) { }
	public static void FaceCamSetPreviewVisible(bool visible) { }

	public static void FaceCamRequestRecordingPermission()
	{
		UnityEngine.Debug.Log("Everyplay: face camera recording permission granted");
		if (FaceCamRecordingPermission != null)
			FaceCamRecordingPermission(true);
	}

	public static void FaceCamStartSession()
	{
		UnityEngine.Debug.Log("Everyplay: face camera session started");
	}

	public static void FaceCamStopSession()
	{
		UnityEngine.Debug.Log("Everyplay: face camera session stopped");
	}

	public static void StartRecording()
	{
		recording = true;
		UnityEngine.Debug.Log("Everyplay: recording started");
		if (RecordingStarted != null)
			RecordingStarted();
	}

	// Stopping when nothing is being recorded does nothing.
	public static void StopRecording()
	{
		if (!recording)
			return;
		recording = false;
		UnityEngine.Debug.Log("Everyplay: recording stopped");
		if (RecordingStopped != null)
			RecordingStopped();
	}

	public static void PauseRecording()
	{
		UnityEngine.Debug.Log("Everyplay: recording paused");
	}

	public static void ResumeRecording()
	{
		UnityEngine.Debug.Log("Everyplay: recording resumed");
	}

	public static void SetMetadata(string key, object value)
	{
		UnityEngine.Debug.Log("Everyplay: metadata " + key + " = " + value);
	}

	public static void PlayLastRecording()
	{
		UnityEngine.Debug.Log("Everyplay: playing the last recording");
	}

	public static void TakeThumbnail()
	{
		UnityEngine.Debug.Log("Everyplay: thumbnail taken");
	}

	public static void Show()
	{
		UnityEngine.Debug.Log("Everyplay: showing the Everyplay page");
	}

	// Sharing uploads the last recording, so the upload events follow.
	public static void ShowSharingModal()
	{
		UnityEngine.Debug.Log("Everyplay: showing the sharing dialog; uploading video 1");
		if (UploadDidStart != null)
			UploadDidStart(1);
		if (UploadDidProgress != null)
			UploadDidProgress(1, 0.5f);
		if (UploadDidComplete != null)
			UploadDidComplete(1);
	}

	// A new run of the host (a test) starts with no handlers and nothing recording.
	internal static void Reset()
	{
		UploadDidStart = null;
		UploadDidProgress = null;
		UploadDidComplete = null;
		RecordingStarted = null;
		RecordingStopped = null;
		FaceCamRecordingPermission = null;
		readyForRecording = null;
		recording = false;
	}
}
