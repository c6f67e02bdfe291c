using UnityEngine;

/// <summary>
/// OSC settings that the scene sets for the hands: per-side switches (0 palm position, 1 palm
/// orientation, 2 to 26 finger joints, 27 pinch), arm drawing, scaled values and axis order.
/// </summary>
public class LeapBinToText : MonoBehaviour
{
	public bool[] rightFingers = new bool[28];
	public bool[] leftFingers = new bool[28];
	public bool handDraw = true;
	public bool scale;
	public bool rotation;

	// The arrays themselves are handed out, so that toggles made through them are what is sent.
	public bool[] getRightFingers()
	{
		return rightFingers;
	}

	public bool[] getLeftFingers()
	{
		return leftFingers;
	}

	public bool getHandDraw()
	{
		return handDraw;
	}

	public bool getScale()
	{
		return scale;
	}

	public bool getRotation()
	{
		return rotation;
	}
}
