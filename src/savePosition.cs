/*
 * Writes palm positions to a text file while recorded Leap playback runs and Tab has turned
 * recording on. Update works out the playing flag from the controller's playback progress and
 * calls Save on every frame where both flags are set. When progress reaches 1, both flags are
 * cleared.
 */
using UnityEngine;
using System.IO;

public class savePosition : MonoBehaviour 
{
	public HandController controller;

	public string FILE_NAME = "temp.txt";
	
	int time = 0;
	
	int interval = 150;
	
	bool recording = false;
	
	bool loading = false;
	
	bool playing = false;
	
	float fileSize = 0;

	int tempInt = 0;
	
	string fileM;

	GameObject fileManager;

	protected FileInfo theSourceFile = null;
	protected StreamReader reader = null;

	void Start ()
	{
		fileManager=GameObject.Find ("_FileFinder");
	}
	public void nameFile(bool state )
	{
	}
	
	void Update ()
	{
		// Only progress strictly between 0 and 1 counts as mid-playback; at exactly 0 the flag
		// keeps its previous value.
		if(controller.GetRecordingProgress() > 0 && controller.GetRecordingProgress() < 1 )
		{
			playing = true;
		}

		if( playing && recording)
		{
			Debug.Log ("play progress = " +  controller.GetRecordingProgress()+ " name = "+FILE_NAME);
		}

		if(controller.GetRecordingProgress () == 1 )
		{
			playing = false;
			recording = false;
		}
		
		
		if(Input.GetKeyUp ("tab"))
		{
			
			recording = !recording;
			tempInt=0;

		}
		if(Input.GetKeyUp ("escape"))
		{
			Debug.Log ("ESCAPE");

			loading = !loading;

		}
		if(recording && playing )
		{
					Save ();
		}
	}
	

	void Save ()
	{
		
		Leap.Frame frame = controller.GetFrame();
		
		Leap.HandList all = frame.Hands;

		// Append mode, opened and closed on each call, so every saved frame adds exactly one line
		// to FILE_NAME.
		StreamWriter writer = new StreamWriter(FILE_NAME,true);

		string start = "/";

		string posit = all[0].PalmPosition.ToString();	/// posit is in string ... 
		
		// Drops the first and last characters of the vector text, leaving just the comma-separated
		// components inside the brackets.
		posit= posit.Substring(1, posit.Length-2);

		writer.WriteLine( start+ "Timestamp,"+ frame.Timestamp +","+ start+ "PalmPosition,"+ posit);


		writer.Close();	/// close writer

		tempInt++;

	}

	void Load()
	{
		if(loading)
		{
		}
	}



}
