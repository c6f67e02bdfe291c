// Replacement for the UnityOSC component: OSC sends each OscMessage as a real OSC packet over UDP
// to outIP:outPort. Its arguments are float32, the only type that src/ sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

public class OscMessage
{
	public string address;
	public ArrayList values = new ArrayList();
}

public class OSC : MonoBehaviour
{
	public string outIP = "127.0.0.1";
	public int outPort = 9000;

	public void Send(OscMessage message)
	{
		List<byte> packet = new List<byte>();
		string typeTags = ",";
		AddPadded(packet, message.address);
		foreach (object value in message.values)
		{
			typeTags += "f";
		}
		AddPadded(packet, typeTags);
		foreach (object value in message.values)
		{
			byte[] bytes = BitConverter.GetBytes((float)value);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(bytes);
			}
			packet.AddRange(bytes);
		}
		using (UdpClient client = new UdpClient())
		{
			client.Send(packet.ToArray(), packet.Count, outIP, outPort);
		}
	}

	/// <summary>
	/// An OSC string: ASCII, ended by one to four zero bytes up to a multiple of four.
	/// </summary>
	static void AddPadded(List<byte> packet, string text)
	{
		packet.AddRange(Encoding.ASCII.GetBytes(text));
		do
		{
			packet.Add(0);
		}
		while (packet.Count % 4 != 0);
	}
}
