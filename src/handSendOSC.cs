/*
 * Streams Leap Motion hand data as OSC messages for one hand model. Each frame Update refreshes
 * the selection flags and the frame's hands. For each tracked hand whose side matches this
 * object's name, it calls processEvent, which sends one message per enabled entry: palm position,
 * palm orientation, pinch and finger bone vectors. When leapBin's scale flag is set, mapValues
 * rescales vectors into 0..1. Start must run first to cache the components.
 */
using UnityEngine;
using System.Collections;
using Leap;

//NOTA: PALMPOSITION TODOS OS FINGERS EXCEPTO METACARPOS(CMC) PODEMOS PROCESSAR A TIP, PIP, DIP ETC GUARDANDO TIPPOSITION PIP, DIP, ETC.
//NOTA: O POLEGAR TEM APENAS 3, O DIP NÃO CONTA.

public class handSendOSC : MonoBehaviour {

	/// <summary>
	/// Flag layout: 0 palm position, 1 palm orientation, 2 to 26 five entries for each of five
	/// fingers, 27 pinch.
	/// </summary>
	bool[] handLeft = new bool[27];
	bool[] handRight = new bool[27];
	FingerList leapFingers;
	HandList leapHands;
	bool process = true;
	HandController control;
	LeapBinToText leapBin;
	OSCHand oscHandler;
	bool handyDraw = true;

	bool leapScale; //test to pass parameters from leapBindtoText

	OSC oscReference;

		/// <summary>
		/// Caches components from the object named HandController, which Update and processEvent
		/// read every frame.
		/// </summary>
		void Start ()
		{
			GameObject handControlerLeap = GameObject.Find("HandController");
			control = handControlerLeap.GetComponent<HandController>();
			leapBin = handControlerLeap.GetComponent<LeapBinToText>();
			oscReference = handControlerLeap.GetComponent<OSC>();
			// These are leapBin's own arrays, fetched again every frame in Update, so toggles made
			// here change what is sent.
			handRight = leapBin.getRightFingers();
			oscHandler = handControlerLeap.GetComponent<OSCHand>();
			handLeft = leapBin.getLeftFingers();
			handyDraw = leapBin.getHandDraw();

			// Shows or hides the left arm child if this model has one, otherwise the right arm
			// child.
			if(handyDraw==true){
				if(transform.FindChild("pepper_arm_left")){
					transform.FindChild("pepper_arm_left").GetComponent<Renderer>().enabled = true;
				}else{
					transform.FindChild("pepper_arm_right").GetComponent<Renderer>().enabled = true;
				}
			
		}
		else
		{
			if(transform.FindChild("pepper_arm_left")){
					transform.FindChild("pepper_arm_left").GetComponent<Renderer>().enabled = false;
				}else{
					transform.FindChild("pepper_arm_right").GetComponent<Renderer>().enabled = false;
				}
		}
		}

		/// <summary>
		/// Flips one shared flag; joint must be a valid index, e.g. 3 selects Finger0_pip.
		/// </summary>
		public void checkFingerLeft(int joint)
		{
			handLeft[joint] = !handLeft[joint];
			Debug.Log("Joint " + joint + " = "+ handLeft[joint]);
		}

		public void checkFingerRight(int joint)
		{
			handRight[joint] = !handRight[joint];
			Debug.Log("Joint " + joint + " = "+ handRight[joint]);
		}

		/// <summary>
		/// One OscMessage is reused, with its address and values replaced before each Send;
		/// handString prefixes every address.
		/// </summary>
		void processEvent(int i,bool[] hands, string handString)
		{
			string slash = "/";
			string fingerPos = string.Empty;
			string address = string.Empty;
			leapFingers = leapHands[i].Fingers;
			
			if(hands.Length>0){
				
				OscMessage message = new OscMessage();
				ArrayList values = new ArrayList();

				if(hands[0]==true){
					//PALMPOSITION OF HAND
					fingerPos = handString  + "/PalmPosition";
					Vector3 palmPosition = leapHands[i].PalmPosition.ToUnity(); //GET VECTOR OF POSITION Palm
					// Unscaled sends raw x, y, z; scaled sends them clamped into 0..1 using the
					// position ranges.
					if(leapBin.getScale()==false){
						Debug.Log("Scaled TRUE = ");
						values.Add(palmPosition.x);
						values.Add(palmPosition.y);
						values.Add(palmPosition.z);
						}
					else
					{
						values = mapValues(palmPosition,true);
					}

					//ENVIO PARA O OSC
					message.address = fingerPos;
					message.values = values;
					oscReference.Send(message);
				}

				if(hands[1]==true){
					//HANDORIENTATION 
					fingerPos = handString + "/PalmOrientation";
				
					values.Clear();

					Vector3 palmOrientation;
					// When the rotation flag is set, the order is pitch, yaw, roll; otherwise it
					// is roll, yaw, pitch.
					if(leapBin.getRotation()==true){
						//INVERTED AXIS
						palmOrientation = new Vector3(leapHands[i].Direction.Pitch,leapHands[i].Direction.Yaw,leapHands[i].PalmNormal.Roll);
					}
					else
					{
						palmOrientation = new Vector3(leapHands[i].PalmNormal.Roll,leapHands[i].Direction.Yaw,leapHands[i].Direction.Pitch);//rotation normal by default
					}
					
					if(leapBin.getScale()==false){
						values.Add(palmOrientation.x);
						values.Add(palmOrientation.y);
						values.Add(palmOrientation.z);
					}
					else
					{
						values = mapValues(palmOrientation,false);
					}

					//ENVIO PARA O OSC
					message.address = fingerPos;
					message.values = values;
					oscReference.Send(message);
				}
				
					values.Clear();

						// Sends one value, the hand's pinch strength.
						if(hands[27]==true){
						//PINCH UNIT-INTERVAL; 0.0 NOT PINCHED, 1.0 FULLY PINCHED
						values.Add(leapHands[i].PinchStrength);
						fingerPos = handString  + "/Pinch";
						message.address = fingerPos;
						message.values = values;
						oscReference.Send(message);
						values.Clear();
					}
				

				int dedos 	= 	0;
				int nunDedos 	= 	0;
				string jointName 		= 	string.Empty;
				
				//PROCEDE À DETEÇÃO DE MOVIMENTO E COLOCAÇÃO DOS DADOS NO ARRAY.
				for(int jj=2;jj<27;jj++)
				{
					//DEFINE O ÍNDICE DO DEDOS
					if(jj>=2 && jj<7) 		nunDedos =0;
					// Each run of five indices is one finger, so jj 13 gives finger 2.
					if(jj>=7 && jj<12) 	nunDedos =1;
					if(jj>=12 && jj<17) 	nunDedos =2;
					if(jj>=17 && jj<22) 	nunDedos =3;
					if(jj>=22 && jj<27) 	nunDedos =4;


				if(hands[jj]==true)
				{
					jointName 				= 	"Finger"+nunDedos;

					Vector3 posvetor = Vector3.zero;
					bool tipPosition = false;
					// dedos advances with jj whether or not the flag is set, choosing metacarpal,
					// proximal, intermediate and distal directions, then the tip position; jj 13
					// gives dedos 1, so the address becomes /HandLeft/Finger2_pip.
					if(dedos==3){
						posvetor = (leapFingers[nunDedos].Bone(Bone.BoneType.TYPE_DISTAL).Direction).ToUnity();
						jointName += "_dip";
					}
					else if(dedos == 2){
						posvetor = (leapFingers[nunDedos].Bone(Bone.BoneType.TYPE_INTERMEDIATE).Direction).ToUnity();
						jointName += "_ip";
					}
					else if(dedos==1){
						posvetor = (leapFingers[nunDedos].Bone(Bone.BoneType.TYPE_PROXIMAL).Direction).ToUnity();
						jointName += "_pip";
					}
					else if(dedos==0){
						posvetor = (leapFingers[nunDedos].Bone(Bone.BoneType.TYPE_METACARPAL).Direction).ToUnity();
						jointName += "_cmc";
					}
					else if(dedos==4){
						posvetor = leapFingers[nunDedos].StabilizedTipPosition.ToUnity();//dedo tip position
						jointName += "_tip";
						tipPosition=true;
					}

					 address = handString + slash + jointName;

					// A vector exactly equal to zero is skipped.
					if(posvetor!=Vector3.zero) //ENVIA APENAS SE DETETAR QUALQUER ALTERAÇÃO
					{

						if(leapBin.getScale()==false){
						//ADICIONA OS VALORES AO VETOR DE VALUES
						values.Clear();
						values.Add(posvetor.x);
						values.Add(posvetor.y);
						values.Add(posvetor.z);
					}
						else
						{
							// Tip positions use the position ranges; bone directions use -1..1.
							if(tipPosition==true)
								values = mapValues(posvetor,true);
							else
								values = mapValues(posvetor,false);

						}
						//GERA A MENSAGEM A ENVIAR VIA OSC
						message.address = address;
						message.values = values;
						oscReference.Send(message);
					}

				}
				
				// Wrapping after 4 restarts each finger's group at the metacarpal.
				dedos++;
				if(dedos>4)
				{
					dedos = 0;
				}

			}
		}

		}

		void Update ()
		{

			// Re-read each frame so toggles made through leapBin and new tracking data take
			// effect.
			handRight = leapBin.getRightFingers();
			handLeft = leapBin.getLeftFingers();
			leapHands = control.GetFrame().Hands;//Obtem as mãos

			string handString = string.Empty;

			// Acts only when leapBin's draw flag changes.
			if(handyDraw!=leapBin.getHandDraw()){
				handyDraw = leapBin.getHandDraw();
				if(handyDraw==true){
					if(transform.FindChild("pepper_arm_left")){
						transform.FindChild("pepper_arm_left").GetComponent<Renderer>().enabled = true;
					}else{
						transform.FindChild("pepper_arm_right").GetComponent<Renderer>().enabled = true;
						}
					
				}
				else
				{
					if(transform.FindChild("pepper_arm_left")){
						transform.FindChild("pepper_arm_left").GetComponent<Renderer>().enabled = false;
					}else{
						transform.FindChild("pepper_arm_right").GetComponent<Renderer>().enabled = false;
						}
				}
			}

			for(int j = 0; j < leapHands.Count;j++)
			{
				 // The left clone handles only left hands and the right clone only right hands;
				 // any other name sends nothing.
				 if(this.name == "PepperBaseFullLeftHand_OSC(Clone)" && leapHands[j].IsLeft==true){
					handString = "/HandLeft";
					processEvent(j,leapBin.getLeftFingers(),handString);
				}
				else if( this.name == "PepperBaseFullRightHand_OSC(Clone)" && leapHands[j].IsLeft==false){
					handString = "/HandRight";
					processEvent(j,leapBin.getRightFingers(),handString);
				}
			}
			}

		/// <summary>
		/// InverseLerp clamps, so out-of-range input gives 0 or 1; Lerp(0,1,t) returns t unchanged.
		/// </summary>
		ArrayList mapValues(Vector3 values,bool positioning){
		//VALORES NORMALIZADOS - TENTATIVA 
		ArrayList outputValues = new ArrayList();

		float valMapX;
		float valMapY;
		float valMapZ;

		// x and z are reversed: x 200 gives (200-400)/(-800) = 0.25, y 300 gives 0.5, z -300 gives
		// 1.
		if(positioning==true){
			valMapX = Mathf.Lerp(0,1,Mathf.InverseLerp(400,-400,values.x));
			valMapY = Mathf.Lerp(0,1,Mathf.InverseLerp(0,600,values.y));//axis y vai de 0 a 600
			valMapZ = Mathf.Lerp(0,1,Mathf.InverseLerp(300,-300,values.z));
		}
		else
		{
		 // Maps -1 to 0, 0 to 0.5 and 1 to 1.
		 valMapX = Mathf.Lerp(0,1,Mathf.InverseLerp(-1,1,values.x));
	 	 valMapY = Mathf.Lerp(0,1,Mathf.InverseLerp(-1,1,values.y));
		 valMapZ = Mathf.Lerp(0,1,Mathf.InverseLerp(-1,1,values.z));
		}

		outputValues.Add(valMapX);
		outputValues.Add(valMapY);
		outputValues.Add(valMapZ);

		return outputValues;
		}

}
