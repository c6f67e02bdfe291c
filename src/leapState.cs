using UnityEngine;

public class leapState : MonoBehaviour
{
	public GameObject HandControl;
	PlayIt control;
	private GameObject[] getCount;
	public bool  detectPlayback;

	void Start()
	{
		Debug.Log ("detect playback ?" + detectPlayback);

		if(detectPlayback)
		{
			GameObject temp = GameObject.FindGameObjectWithTag("leapController");
			
			HandController script = temp.GetComponent<HandController>();
			
			RecordingControls recordingControl = temp.GetComponent<RecordingControls>();
			
			// Playback is switched off when the controller has no RecordingControls or when its
			// recording is off; otherwise it is left as set.
			if( recordingControl != null )
			{
				if(recordingControl.recordingState == false )// recording is off 
				{
					// we don't want to play back 
					script.enableRecordPlayback = false;
				}
			}
			else
			{
				// we don't want to play back 
				script.enableRecordPlayback = false;
			}

		}


		getCount = GameObject.FindGameObjectsWithTag("hands");
		
		// Every hand keeps control, so whichever leaves last can resume it; only the first one
		// found stops the animation.
		control = HandControl.GetComponent<PlayIt>();
		if(getCount.Length==1)
		{
			Debug.Log (" LeapState = Stop the Animation" );

			control.StopMe ();
			
		}
		else
		{
			Debug.Log (" Another hand.... we hanve = "+getCount.Length+" hands " );
		}
	}

	void OnDestroy()
	{
		getCount = GameObject.FindGameObjectsWithTag("hands");
		
		Debug.Log (" number instances = "+getCount.Length );
		
		// Resume once no tagged hand is left; with RecordingControls present, only when experiment
		// is off.
		if(getCount.Length == 0)
		{
			Debug.Log (" LeapState = Play animation" );

			RecordingControls recordingControl = GameObject.FindGameObjectWithTag("leapController").GetComponent<RecordingControls>();
			
			if( recordingControl!= null)
			{
				if( recordingControl.experiment == false )// if experiment is true ..... don't play the old animation back 
				{
					if(control != null)
					{
						control.PlayMe ();
					}
				}
			}
			else
			{
				if(control!= null)
				{
					control.PlayMe ();
				}
			}
		}
		else
		{
			Debug.Log (" we still have "+ getCount.Length+ " hand instance" );
		}

		
	}
}
