/*
 * Builds an outgoing message in a memory buffer. WriteProtocal puts the protocol byte first, then
 * fields are appended in call order as fixed-width BitConverter bytes in the machine's byte order.
 * GetBytes returns a copy of everything written. Strings, byte arrays and lists are preceded by a
 * 4-byte int length. WriteData lets a P2PStreamData object serialise itself back into this same
 * stream.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class P2PWriteStream {

	public static readonly int NOT_IMPORTANT = 0;

	private byte mProtocal = 0;
	private MemoryStream mStream = new MemoryStream();
	private int mImportantMessageId = NOT_IMPORTANT;

	/// <summary>
	/// Protocol 0 counts as "none written". A second call logs an error but still replaces
	/// mProtocal and appends another byte.
	/// </summary>
	public void WriteProtocal(byte x) {
		if(mProtocal != 0) {
			Debuger.LogError("重复写入协议号");
		}
		mProtocal = x;
		WriteByte(x);
	}

	public int GetProtocal() {
		if(mProtocal == 0) {
			Debuger.LogError("没有写入协议号");
		}
		return mProtocal;
	}

	public int GetImportantMessageId() {
		return mImportantMessageId;
	}

	public void WriteByte(byte x) {
		mStream.WriteByte(x);
	}

	public void WriteInt(int x) {
		byte[] bytes = System.BitConverter.GetBytes(x);
		mStream.Write(bytes, 0, bytes.Length);
	}

	public void WriteUInt(uint x) {
		byte[] bytes = System.BitConverter.GetBytes(x);
		mStream.Write(bytes, 0, bytes.Length);
	}

	public void WriteULong(ulong x) {
		byte[] bytes = System.BitConverter.GetBytes(x);
		mStream.Write(bytes, 0, bytes.Length);
	}


	/// <summary>
	/// BitConverter encodes a bool as a single byte.
	/// </summary>
	public void WriteBool(bool b) {
		byte[] bytes = System.BitConverter.GetBytes(b);
		mStream.Write(bytes, 0, bytes.Length);
	}

	public void WriteFloat(float x) {
		byte[] bytes = System.BitConverter.GetBytes(x);
		mStream.Write(bytes, 0, bytes.Length);
	}

	/// <summary>
	/// The prefix counts UTF-8 bytes, not characters: "é" is written as int 2 followed by two
	/// bytes.
	/// </summary>
	public void WriteString(string x) {
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(x);
		WriteInt(bytes.Length);
		mStream.Write(bytes, 0, bytes.Length);
	}

	public void WriteIntList(List<int> list) {
		WriteInt(list.Count);
		foreach(int ele in list) {
			WriteInt(ele);
		}
	}

	/// <summary>
	/// A null array throws on Length before anything is written.
	/// </summary>
	public void WriteBytes(byte[] list)
	{
		WriteInt (list.Length);
		mStream.Write (list, 0, list.Length);
	}

	public void WriteData(P2PStreamData data) {
		data.Write(this);
	}
	
	public void WriteDataList<T>(List<T> list) where T : P2PStreamData {
		WriteInt(list.Count);
		foreach(T ele in list) {
			WriteData(ele);
		}
	}

	public void WriteVector3(Vector3 v) {
		WriteFloat(v.x);
		WriteFloat(v.y);
		WriteFloat(v.z);
	}

	/// <summary>
	/// A missing protocol is only logged; the bytes are still returned.
	/// </summary>
	public byte[] GetBytes() {
		if(mProtocal == 0) {
			Debuger.LogError("没有写入协议号");
		}
		return mStream.ToArray();
	}


	
}
