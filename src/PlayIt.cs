using UnityEngine;

/// <summary>
/// Stops and plays the demo animation on its object.
/// </summary>
public class PlayIt : MonoBehaviour
{
	public void StopMe()
	{
		GetComponent<Animation>().Stop();
	}

	public void PlayMe()
	{
		GetComponent<Animation>().Play();
	}
}
