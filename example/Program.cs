// The start: plays Unity's part for the scripts in src/. It builds the controller object and, for
// each hand in the device's frame, the hand clone that Leap's HandController would make, sends
// them Start and then Update for a few frames while the hands move, and destroys the clones.
// Usage: dotnet run --project example -- PORT (the OSC messages go to 127.0.0.1:PORT).
using System;
using System.Threading;
using Leap;
using UnityEngine;

public class Program
{
	public static void Main(string[] args)
	{
		GameObject controller = BuildController(int.Parse(args[0]));
		HandController handController = controller.GetComponent<HandController>();
		LeapBinToText settings = controller.GetComponent<LeapBinToText>();
		settings.leftFingers[0] = true;
		settings.leftFingers[27] = true;
		settings.leftFingers[6] = true;
		settings.rightFingers[1] = true;
		settings.rightFingers[21] = true;
		handController.frame.Hands.Add(new Hand { IsLeft = true });
		handController.frame.Hands.Add(new Hand { IsLeft = false });

		GameObject leftClone = MakeClone(true, controller);
		leftClone.SendMessage("Start");
		GameObject rightClone = MakeClone(false, controller);
		rightClone.SendMessage("Start");
		for (int frame = 0; frame < 5; frame++)
		{
			foreach (Hand hand in handController.frame.Hands)
			{
				float side = hand.IsLeft ? -1 : 1;
				hand.PalmPosition = new Vector(side * 100 + frame * 10, 200 + frame * 5, -frame * 10);
				hand.Direction = new Vector(0, frame * 0.1f, -1);
				hand.PalmNormal = new Vector(side * frame * 0.1f, -1, 0);
				hand.PinchStrength = frame / 4f;
				hand.Fingers[0].StabilizedTipPosition = new Vector(side * 60, 220 + frame, -40);
				hand.Fingers[3].StabilizedTipPosition = new Vector(side * 10, 230, -80 + frame);
			}
			handController.frame.Timestamp = frame;
			SendAll("Update");
			Thread.Sleep(100);
		}

		handController.frame.Hands.Clear();
		UnityEngine.Object.Destroy(rightClone);
		UnityEngine.Object.Destroy(leftClone);
		Console.WriteLine("animation playing: " + controller.GetComponent<Animation>().isPlaying);
	}

	/// <summary>
	/// The object named "HandController", tagged "leapController", with the scripts the hands read.
	/// </summary>
	public static GameObject BuildController(int outPort)
	{
		GameObject controller = new GameObject("HandController");
		controller.tag = "leapController";
		controller.AddComponent<HandController>();
		controller.AddComponent<LeapBinToText>();
		controller.AddComponent<OSC>().outPort = outPort;
		controller.AddComponent<OSCHand>();
		controller.AddComponent<PlayIt>();
		controller.AddComponent<Animation>().Play();
		return controller;
	}

	/// <summary>
	/// The clone of one side's hand prefab, tagged "hands", with its arm child; not yet started.
	/// </summary>
	public static GameObject MakeClone(bool left, GameObject controller)
	{
		GameObject clone = new GameObject(left ? "PepperBaseFullLeftHand_OSC(Clone)" : "PepperBaseFullRightHand_OSC(Clone)");
		clone.tag = "hands";
		GameObject arm = new GameObject(left ? "pepper_arm_left" : "pepper_arm_right");
		arm.transform.parent = clone.transform;
		arm.AddComponent<Renderer>();
		clone.AddComponent<handSendOSC>();
		clone.AddComponent<leapState>().HandControl = controller;
		return clone;
	}

	public static void SendAll(string methodName)
	{
		foreach (GameObject gameObject in GameObject.scene.ToArray())
		{
			gameObject.SendMessage(methodName);
		}
	}
}
