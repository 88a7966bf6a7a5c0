using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using zlib;
using MoPhoGames.USpeak.Codec;


// Class is used to store compressed audio data in a non-easily human-readable way

// Compression converts the given floating point samples to shorts using: FloatsToShorts()
// It then encodes them with the codec chosen in Create() and deflates the result with zlib.
	public class AudioDecoder
	{
		public ICodec Codec;
		public BandMode Mode = BandMode.Wide;

		public static AudioDecoder Create(bool isNew)
		{
			// Instantiate the microphone samples for the voice
			if (isNew)
			{
				var temp = new AudioDecoder();

				// Set up the current codec for converting from floats to audio data ( byte[] )
				temp.Codec = new SpeexCodec();
				temp.Mode = BandMode.Wide;

				return temp;
			}
			else
			{
				var temp = new AudioDecoder();

				// Set up the current codec for converting from floats to audio data ( byte[] )
				temp.Codec = new MyAudioCodec();
				temp.Mode = BandMode.Narrow;

				return temp;
			}
		}

		/// <summary>
		///  Call to return an array of compressed audio data taken from an array of floating point samples
		/// </summary>
		/// <param name="samples"> A float array - items can be any floating point number (recommended: [0.0f, 1.0f]) </param>
		/// <returns> A byte[] of zlib compressed audio data </returns>
		public byte[] CompressAudioData(float[] samples)
		{
			_data.Clear();

			// Get the data from the codec
			// These methods are using a PCM format which accepts short[] (received from AudioDecoder::FloatsToShorts*)
			short[] roundedData = FloatsToShorts(samples);
			byte[] encoded = Codec.Encode(roundedData, Mode);

			_data.AddRange(encoded);

			return zip(_data.ToArray());
		}

		/// <summary>
		/// Call to return an array of floats converted from an array of compressed audio data
		/// </summary>
		/// <param name="data"> An array of compressed audio data </param>
		/// <returns> A list of floating points that can be played as an audio clip </returns>
		public float[] DecompressAudioData(byte[] data)
		{
			// Guard bad data so that we do not cause a scene crash
			if(data == null || data.Length == 0) { return new float[1]; }

			// Get compressed zlib data into an Uncompressed byte[]
            var inflated = unzip(data);

            // Decode the codec data
            var decoded = Codec.Decode(inflated, Mode);

			_tmp.Clear();
			_tmp.AddRange(decoded);

			return ShortsToFloats(_tmp.ToArray());
		}

		// Internal members
		static List<byte> _data = new List<byte>(); // used to store encoded data
	    static List<short> _tmp = new List<short>();

		/// <summary> Deflates the given data with zlib.</summary>
		/// <param name="datas"> byte[] datas: The expanded stream we want to deflate (zip) into.</param>
		/// <returns> byte[] data returned: The deflated (zipped) stream. </returns>
		private static byte[] zip(byte[] datas)
		{
			MemoryStream ostream = new MemoryStream();
			
			ZOutputStream outZStream = new ZOutputStream(ostream, zlibConst.Z_DEFAULT_COMPRESSION);

			outZStream.Write(datas, 0, datas.Length);

			outZStream.finish();
			outZStream.Close();

			return ostream.ToArray();
		}

		/// <summary> Inflates the given zlib data.</summary>
		/// <param name="datas"> byte[] datas: The deflated (zipped) stream we want to inflate (unzip) into.</param>
		/// <returns> byte[] data returned: The inflate (unzipped) stream. </returns>
		private static byte[] unzip(byte[] datas)
		{
			MemoryStream istream = new MemoryStream(datas);
			ZInputStream inZStream = new ZInputStream(istream);

			
			List<byte> final = new List<byte>();
			byte[] buffer = new byte[4096];
			int read = 0;

			List<byte> pooled = new List<byte>();
			while ((read = inZStream.read(buffer, 0, 4096)) > 0)
			{
				pooled.AddRange(buffer);
				final.AddRange(pooled.GetRange(0, read));
				pooled.Clear();
			}			

			return final.ToArray();
		}

		// Convert, c, from "[-1.0f, 1.0f]" to "[-32767, 32767]"
		private static short[] FloatsToShorts(float[] samples)
		{
			short[] ints = new short[samples.Length];

			for (int i = 0; i < samples.Length; i++)
			{
				ints[i] = (short)(samples[i] * Int16.MaxValue);
			}

			return ints;
		}

		// Convert from "[-32767, 32767]" to "[-1.0f, 1.0f]" (inverse of FloatsToShorts)
		private static float[] ShortsToFloats(short[] data)
		{
			float[] result = new float[data.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = Mathf.Clamp(data[i] / (float)Int16.MaxValue, -1.0f, 1.0f);
			}

			return result;
		}
	}
