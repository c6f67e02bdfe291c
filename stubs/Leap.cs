// Stand-in for the Leap Motion SDK and device (namespace Leap): plain frames that a host fills
// with hands. It tracks nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Leap
{
	public struct Vector
	{
		public float x;
		public float y;
		public float z;

		public Vector(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float Pitch { get { return (float)Math.Atan2(y, -z); } }

		public float Yaw { get { return (float)Math.Atan2(x, -z); } }

		public float Roll { get { return (float)Math.Atan2(x, -y); } }

		public Vector3 ToUnity()
		{
			return new Vector3(x, y, z);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public class Bone
	{
		public enum BoneType
		{
			TYPE_METACARPAL,
			TYPE_PROXIMAL,
			TYPE_INTERMEDIATE,
			TYPE_DISTAL
		}

		public Vector Direction;
	}

	public class Finger
	{
		public Leap.Bone[] bones = { new Leap.Bone(), new Leap.Bone(), new Leap.Bone(), new Leap.Bone() };
		public Vector StabilizedTipPosition;

		public Leap.Bone Bone(Leap.Bone.BoneType type)
		{
			return bones[(int)type];
		}
	}

	public class FingerList : List<Finger>
	{
	}

	public class Hand
	{
		public bool IsLeft;
		public Vector PalmPosition;
		public Vector Direction;
		public Vector PalmNormal;
		public float PinchStrength;
		public FingerList Fingers = new FingerList();

		public Hand()
		{
			for (int finger = 0; finger < 5; finger++)
			{
				Fingers.Add(new Finger());
			}
		}
	}

	public class HandList : List<Hand>
	{
	}

	public class Frame
	{
		public long Timestamp;
		public HandList Hands = new HandList();
	}
}
