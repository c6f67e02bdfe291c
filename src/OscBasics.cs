/*
 * Declares recorder and file-browser mode enums and an OscMessage handler delegate.
 */
using UnityEngine;

public enum RecorderState 
{ 
	Idling,
	Recording,
	Playing
};
public delegate void OscMessageHandler(OscMessage oscM);
public enum FileBrowserType { File, Directory };
