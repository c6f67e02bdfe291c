using UnityEngine;

/// <summary>
/// Marks the controller object that sends the hands over OSC; handSendOSC fetches it.
/// </summary>
public class OSCHand : MonoBehaviour
{
}
