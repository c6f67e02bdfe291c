/*
 * Drives the scripts in src/ through the scene that Program builds, with xUnit: each test starts
 * from a cleared scene and a controller whose OSC component sends to a loopback listener, then
 * adds hands, clones or other objects, sends Start, Update or OnGUI, and checks fields, files,
 * console text or decoded OSC packets. Frame ties the two ends together by sending Update to the
 * whole scene and collecting whatever arrives until the listener times out. The scene, Input and
 * Application are static, so the constructor resets the scene, the keys and the loaded level
 * before every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Leap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so the constructor and Dispose bracket every test and
/// these fields never carry over.
/// </summary>
public class ScriptTests : IDisposable
{
	/// <summary>
	/// Port 0 lets the system pick a free port; the constructor reads it back and gives it to the
	/// controller's OSC component.
	/// </summary>
	UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
	GameObject controller;
	HandController handController;
	LeapBinToText settings;

	public ScriptTests()
	{
		// These statics outlive a test; without clearing, objects of the previous test would still
		// get Update, and a stale key or level would change what the scripts do.
		GameObject.scene.Clear();
		Input.keyDown = null;
		Input.keyUp = null;
		Application.loadedLevel = 0;
		// Frame relies on this: 300 ms with no packet raises SocketException, which ends its read
		// loop.
		listener.Client.ReceiveTimeout = 300;
		controller = Program.BuildController(((IPEndPoint)listener.Client.LocalEndPoint).Port);
		handController = controller.GetComponent<HandController>();
		settings = controller.GetComponent<LeapBinToText>();
	}

	public void Dispose()
	{
		listener.Close();
	}

	/// <summary>
	/// The clone for one side, started, as Leap's HandController makes it.
	/// </summary>
	GameObject Clone(bool left)
	{
		// Start is sent only after MakeClone has attached both scripts and set HandControl, as the
		// host does.
		GameObject clone = Program.MakeClone(left, controller);
		clone.SendMessage("Start");
		return clone;
	}

	/// <summary>
	/// Sends Update to the scene and decodes the OSC packets that arrive: address to float values.
	/// </summary>
	Dictionary<string, float[]> Frame()
	{
		Program.SendAll("Update");
		Dictionary<string, float[]> messages = new Dictionary<string, float[]>();
		IPEndPoint from = null;
		try
		{
			// Reads packets until the timeout, so a test that expects no message waits the full
			// 300 ms; each packet is an address, a type tag string and one big-endian float per
			// tag.
			while (true)
			{
				byte[] packet = listener.Receive(ref from);
				int position = 0;
				string address = ReadString(packet, ref position);
				string tags = ReadString(packet, ref position);
				// The tag string starts with a comma, so ",fff" gives three values.
				float[] values = new float[tags.Length - 1];
				for (int i = 0; i < values.Length; i++, position += 4)
				{
					// Reversing the four bytes in place turns network order into the order
					// BitConverter reads on a little-endian machine.
					Array.Reverse(packet, position, 4);
					values[i] = BitConverter.ToSingle(packet, position);
				}
				// A later packet with the same address replaces the earlier one.
				messages[address] = values;
			}
		}
		catch (SocketException)
		{
		}
		return messages;
	}

	static string ReadString(byte[] packet, ref int position)
	{
		// Finds the ending zero, then moves to the first multiple of four past it: a 15-character
		// address has its zero at 15 and the next field starts at 16, while a 16-character one has
		// its zero at 16, so position goes to 20.
		int end = Array.IndexOf(packet, (byte)0, position);
		string text = Encoding.ASCII.GetString(packet, position, end - position);
		position = (end / 4 + 1) * 4;
		return text;
	}

	Hand AddHand(bool left)
	{
		// These are the values the tests expect back: palm (200, 300, 0), pinch 0.5 and thumb tip
		// (1, 2, 3).
		Hand hand = new Hand { IsLeft = left, PalmPosition = new Vector(200, 300, 0), PinchStrength = 0.5f };
		hand.Fingers[0].StabilizedTipPosition = new Vector(1, 2, 3);
		handController.frame.Hands.Add(hand);
		return hand;
	}

	static string Output(Action action)
	{
		// The old writer is restored in finally, so that a throwing action, as in the
		// FormatException case, does not leave Console captured.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void HandsAreSentAsOscForTheSwitchesThatAreOn()
	{
		// The distal bone of the left thumb is expected under /HandLeft/Finger0_dip; the right
		// hand gets its own tip, so values taken from the wrong hand would show.
		AddHand(true).Fingers[0].bones[3].Direction = new Vector(0, 0, -1);
		AddHand(false).Fingers[0].StabilizedTipPosition = new Vector(4, 5, 6);
		Clone(true);
		Clone(false);
		// Going by the expected addresses, left 0, 27, 5, 6 and 7 ask for palm position, pinch,
		// Finger0_dip, Finger0_tip and Finger1_cmc, and right 1 and 6 ask for palm orientation and
		// Finger0_tip; the switches are set after Start and still take effect at the next Update.
		settings.leftFingers[0] = true;
		settings.leftFingers[27] = true;
		settings.leftFingers[5] = true;
		settings.leftFingers[6] = true;
		settings.leftFingers[7] = true;
		settings.rightFingers[1] = true;
		settings.rightFingers[6] = true;

		Dictionary<string, float[]> messages = Frame();

		Assert.Equal(new float[] { 200, 300, 0 }, messages["/HandLeft/PalmPosition"]);
		Assert.Equal(new float[] { 0.5f }, messages["/HandLeft/Pinch"]);
		// Each joint carries its own three values, from its own hand.
		Assert.Equal(new float[] { 0, 0, -1 }, messages["/HandLeft/Finger0_dip"]);
		Assert.Equal(new float[] { 1, 2, 3 }, messages["/HandLeft/Finger0_tip"]);
		Assert.Equal(new float[] { 4, 5, 6 }, messages["/HandRight/Finger0_tip"]);
		Assert.Equal(3, messages["/HandRight/PalmOrientation"].Length);
		// Finger1_cmc is switched on but its vector is zero.
		Assert.Equal(6, messages.Count);
	}

	[Fact]
	public void ScaledPalmPositionIsMappedToZeroOne()
	{
		AddHand(true);
		Clone(true);
		settings.scale = true;
		settings.leftFingers[0] = true;

		// AddHand's palm (200, 300, 0) is expected back as these fractions.
		Assert.Equal(new float[] { 0.25f, 0.5f, 0.5f }, Frame()["/HandLeft/PalmPosition"]);
	}

	[Theory]
	[InlineData(true, 0.7853982f, 0f, 0f)]
	[InlineData(false, 0f, 0f, 0.7853982f)]
	public void RotationPicksTheAxisOrder(bool rotation, float x, float y, float z)
	{
		Hand hand = AddHand(true);
		// With the Leap vector's angle formulas, direction (0, 1, -1) gives Pitch atan2(1, 1) =
		// π/4 ≈ 0.7853982 and Yaw 0, and normal (0, -1, 0) gives Roll atan2(0, 1) = 0, so the
		// expected rows put π/4 first when rotation is on and last when it is off.
		hand.Direction = new Vector(0, 1, -1);
		hand.PalmNormal = new Vector(0, -1, 0);
		Clone(true);
		settings.rotation = rotation;
		settings.leftFingers[1] = true;

		Assert.Equal(new float[] { x, y, z }, Frame()["/HandLeft/PalmOrientation"]);
	}

	[Fact]
	public void JointTogglesChangeTheNextFrame()
	{
		AddHand(true);
		handSendOSC sender = Clone(true).GetComponent<handSendOSC>();
		// No switch is on yet, so nothing is sent; checkFingerLeft(6) then turns Finger0_tip on
		// and a second call turns it off again, each seen in the following Frame.
		Assert.Empty(Frame());

		sender.checkFingerLeft(6);
		Assert.Equal(new float[] { 1, 2, 3 }, Frame()["/HandLeft/Finger0_tip"]);

		sender.checkFingerLeft(6);
		Assert.Empty(Frame());
	}

	[Fact]
	public void ArmIsDrawnAtStartAndWhenHandDrawChanges()
	{
		// Set before Start, so the arm's renderer is expected to be off from the start; the later
		// change is expected to show after the next Update.
		settings.handDraw = false;
		GameObject clone = Clone(true);
		Renderer arm = clone.transform.FindChild("pepper_arm_left").GetComponent<Renderer>();
		Assert.False(arm.enabled);

		settings.handDraw = true;
		Frame();
		Assert.True(arm.enabled);
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void FirstHandStopsTheAnimationAndTheLastOnePlaysItUnlessExperiment(bool experiment, bool plays)
	{
		// RecordingControls is added only in the experiment case; without it, the animation is
		// expected to resume once both clones are destroyed.
		if (experiment)
		{
			controller.AddComponent<RecordingControls>().experiment = true;
		}
		Animation animation = controller.GetComponent<Animation>();
		GameObject left = Clone(true);
		GameObject right = Clone(false);
		Assert.False(animation.isPlaying);

		// Destroy here sends OnDestroy at once, so the animation can be checked right after each
		// call.
		UnityEngine.Object.Destroy(left);
		Assert.False(animation.isPlaying);
		UnityEngine.Object.Destroy(right);
		Assert.Equal(plays, animation.isPlaying);
	}

	[Theory]
	[InlineData(false, false, false)]
	[InlineData(true, false, false)]
	[InlineData(true, true, true)]
	public void DetectPlaybackKeepsPlaybackOnlyWhileRecordingIsOn(bool hasControls, bool recordingState, bool playback)
	{
		// Start is expected to keep enableRecordPlayback only when RecordingControls exists with
		// recordingState on; detectPlayback is set before Start because the check is expected to
		// happen there.
		if (hasControls)
		{
			controller.AddComponent<RecordingControls>().recordingState = recordingState;
		}
		handController.enableRecordPlayback = true;
		GameObject clone = Program.MakeClone(true, controller);
		clone.GetComponent<leapState>().detectPlayback = true;
		clone.SendMessage("Start");

		Assert.Equal(playback, handController.enableRecordPlayback);
	}

	[Fact]
	public void PalmPositionsOfAPlaybackAreSavedAfterTab()
	{
		// Four frames with timestamps 0 to 3, each with palm x equal to its timestamp.
		handController.recording = new List<Leap.Frame>();
		for (int i = 0; i < 4; i++)
		{
			Leap.Frame frame = new Leap.Frame { Timestamp = i };
			frame.Hands.Add(new Hand { PalmPosition = new Vector(i, 2, 3) });
			handController.recording.Add(frame);
		}
		handController.enableRecordPlayback = true;
		savePosition saver = new GameObject("Saver").AddComponent<savePosition>();
		saver.controller = handController;
		saver.FILE_NAME = Path.GetTempFileName();

		// The key counts as released for one Update only, as Input's host contract requires.
		Input.keyUp = "tab";
		// HandController is earlier in the scene list, so each Update advances its index before
		// the saver reads it: the index goes to 1, 2, 3 and 3 in turn, and the file is expected to
		// hold only timestamps 1 and 2.
		Program.SendAll("Update");
		Input.keyUp = null;
		Program.SendAll("Update");
		Program.SendAll("Update");
		Program.SendAll("Update");

		Assert.Equal(new string[] { "/Timestamp,1,/PalmPosition,1, 2, 3", "/Timestamp,2,/PalmPosition,2, 2, 3" }, File.ReadAllLines(saver.FILE_NAME));
		File.Delete(saver.FILE_NAME);
	}

	[Fact]
	public void TimerCountsUpToItsLimitAndShowsIt()
	{
		GameObject clock = new GameObject("Timer");
		timmer timer = clock.AddComponent<timmer>();
		timer.textMessage = clock.AddComponent<Text>();
		timer.camera = clock.AddComponent<Camera>();
		timer.seconds = 2;
		// At 0.5 s per Update, the three Updates before the first OnGUI make 1.5 s, shown as 0:01;
		// the eight that follow pass the limit of 2.
		Time.deltaTime = 0.5f;

		// Pressing e is expected to make the camera orthographic, and it is expected to be back
		// off once the timer stops.
		Input.keyDown = "e";
		clock.SendMessage("Update");
		Input.keyDown = null;
		Assert.True(timer.camera.isOrthoGraphic);
		clock.SendMessage("Update");
		clock.SendMessage("Update");
		clock.SendMessage("OnGUI");
		Assert.Equal("0:01", timer.textMessage.text);
		for (int frame = 0; frame < 8; frame++)
		{
			clock.SendMessage("Update");
		}
		clock.SendMessage("OnGUI");

		// Stopped at 0:02: the text is cleared.
		Assert.Equal("", timer.textMessage.text);
		Assert.False(timer.camera.isOrthoGraphic);
	}

	[Fact]
	public void PlayerNameIsHandedOnInTheNextScene()
	{
		GameObject player = new GameObject("PlayerField");
		Text field = player.AddComponent<Text>();
		GameObject keeper = new GameObject("UserName");
		Text typed = keeper.AddComponent<Text>();
		typed.text = "Ana";
		keeper.AddComponent<UserName>().changeName(typed);

		// Level 1 is the next scene; one Update is expected to copy the kept name into the
		// PlayerField text and into HandController's playerName.
		Application.loadedLevel = 1;
		Program.SendAll("Update");

		Assert.Equal("Ana", field.text);
		Assert.Equal("Ana", handController.playerName);
	}

	[Fact]
	public void SecondsAreShownAsSecondsAndMilliseconds()
	{
		UserName userName = new GameObject("UserName").AddComponent<UserName>();
		Text field = userName.gameObject.AddComponent<Text>();
		// 3.1516 seconds is expected as 03:151: the seconds are padded to two digits, and 151.6 ms
		// is cut to 151, not rounded.
		field.text = "3.1516";
		Assert.Contains("time = 03:151", Output(() => userName.operation(field)));
		// The label is drawn in OnGUI, the only place where Unity allows GUI calls.
		Assert.Equal("03:151", Output(() => userName.gameObject.SendMessage("OnGUI")).Trim());

		// An empty field cannot be parsed as a number, so operation throws.
		field.text = "";
		Assert.Throws<FormatException>(() => userName.operation(field));
	}

	[Fact]
	public void MenuShowsAndHidesThePanelAndQuits()
	{
		general menu = new GameObject("Menu").AddComponent<general>();
		menu.panel = new GameObject("Panel");
		// displayMenu sets the panel's activeSelf to its argument; exitApplication is observed
		// only through Application's quitCalled flag.
		menu.displayMenu(false);
		Assert.False(menu.panel.activeSelf);
		menu.displayMenu(true);
		Assert.True(menu.panel.activeSelf);

		menu.exitApplication();
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void HandCanvasFlipsOnEachCall()
	{
		GameObject screen = new GameObject("Screen");
		Canvas canvas = screen.AddComponent<Canvas>();
		handScreen handScreen = screen.AddComponent<handScreen>();
		// Both calls pass true, yet the canvas flips each time, so the argument does not decide
		// the state.
		handScreen.handDrawing(true);
		Assert.False(canvas.enabled);
		handScreen.handDrawing(true);
		Assert.True(canvas.enabled);
	}
}
