/*
 * Small networking helpers: split a packet into command and body, format the time, average
 * integers.
 */
using UnityEngine;
public class NetUtil {

	public static void ParseHeader(byte[] bts,out int cmd,out byte[] body) {
		// Bytes 4 and 5 form a little-endian command: 0x01 then 0x02 give 513. The body is
		// everything from byte 6 on, so shorter input throws.
		cmd = bts[4] + (bts[5] << 8);
		body = new byte[bts.Length-6];
		for (int i = 6;i < bts.Length;i ++) body[i-6] = bts[i];
	}

	public static string CurrentTime { get {
			return System.DateTime.Now.Minute+"/"+System.DateTime.Now.Second+"/"+System.DateTime.Now.Millisecond; } }

	public static int GetAverage(int[] datalist) {
		int sum = 0;
		foreach (int num in datalist) {
			sum += num;
		}
		// Integer division truncates: {1, 2} gives 1. An empty array throws DivideByZeroException.
		return sum / datalist.Length;
	}
}
