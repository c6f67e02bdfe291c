/*
 * Counts elapsed time up from zero after a key press and stops at the set minutes and seconds. It
 * flips the camera projection on each key press and shows the time as m:ss, either in a UI Text or
 * in an on-screen label.
 */
using UnityEngine;
using UnityEngine.UI;

public class timmer : MonoBehaviour
{
	private float timer;
	
	private string timerFormatted;
	
	private System.TimeSpan t;

	public string	shortKey = "e";

	[Range(0,59)]
	public int minutes;
	
	[Range(0,59)]
	public int seconds=59;

	bool timeStarted = false;

	public Text textMessage;

	public Camera camera;

	public void startStop()
	{
		timeStarted = !timeStarted;


	}
	// Use this for initialization
	void Start ()
	{
		// Timer starts at 0, so OnGUI shows 0:00 before any run begins.
		t = System.TimeSpan.FromSeconds(timer);
	}
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(shortKey))
		{
			
			timeStarted= ! timeStarted;
			
			// The timer is reset on both start and stop.
			timer = 0;

			if(!timeStarted)
			{
				if(textMessage!=null)
				{
					textMessage.text = string.Empty;
				}
			}

			if(camera!=null)
			{
				camera.isOrthoGraphic = !camera.isOrthoGraphic;
			}
		}

		if(timeStarted)
		{
			// t is read before deltaTime is added, so the display and the stop check lag one frame
			// behind.
			t = System.TimeSpan.FromSeconds(timer);
			
			timer+= Time.deltaTime;

			// Both parts must reach their limits, e.g. minutes=1 and seconds=59 stops at 1:59.
			if(t.Minutes >= minutes && t.Seconds >= seconds)
			{
				timeStarted = false;
				
				if(camera!=null)
				{
					// Here the camera is forced back to perspective rather than toggled.
					camera.isOrthoGraphic = false;
				}
				
				if(textMessage!=null && textMessage.enabled)
				{
					textMessage.text = string.Empty;
				}

			}
		}
		
	}
	void OnGUI()
	{
		// For example, 65 seconds shows as "1:05".
		timerFormatted = string.Format("{0:0}:{1:00}", t.Minutes, t.Seconds);

		if(textMessage!=null)
		{
			if(textMessage.enabled==false)
			{
				textMessage.enabled = true;
			}

			// Only while counting, so the text that Update clears at a stop stays clear.
			if(timeStarted)
			{
				textMessage.text= timerFormatted;
			}

		}
		else
		{
			GUI.Label(new Rect((Screen.width/2)+105, 10, 250, 100), timerFormatted);		
		}
	}
}
