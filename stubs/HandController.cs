// Stand-ins for the Leap Unity assets HandController and RecordingControls. HandController hands
// out the device's current frame, which the host fills, or plays back a recording the host loads.
using System.Collections.Generic;
using Leap;
using UnityEngine;
using UnityEngine.UI;

public class HandController : MonoBehaviour
{
	public bool enableRecordPlayback;
	public Frame frame = new Frame();
	public List<Frame> recording;
	public string playerName;
	int recordingIndex;

	bool playingBack()
	{
		return enableRecordPlayback && recording != null && recording.Count > 0;
	}

	public Frame GetFrame()
	{
		return playingBack() ? recording[recordingIndex] : frame;
	}

	/// <summary>
	/// 0 at the recording's first frame, 1 at its last; 0 when nothing plays back.
	/// </summary>
	public float GetRecordingProgress()
	{
		return playingBack() && recording.Count > 1 ? (float)recordingIndex / (recording.Count - 1) : 0f;
	}

	public void playerNameUpdate(Text name)
	{
		playerName = name.text;
	}

	void Update()
	{
		if (playingBack() && recordingIndex < recording.Count - 1)
		{
			recordingIndex++;
		}
	}
}

public class RecordingControls : MonoBehaviour
{
	public bool recordingState;
	public bool experiment;
}
