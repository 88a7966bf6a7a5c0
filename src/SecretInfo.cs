/*
 * Static string helpers. ToMd5 hashes the UTF-8 bytes and returns 32 lowercase hex characters.
 * ToBase64 and FromBase64 convert between UTF-8 text and Base64.
 */
using System;
using System.Security.Cryptography;

public class SecretInfo {

	public static string ToMd5(string str){

		byte[] buffer = System.Text.Encoding.UTF8.GetBytes(str);
		
		MD5 md5 = new MD5CryptoServiceProvider();
		
		byte[] dat = md5.ComputeHash(buffer);

		return System.BitConverter.ToString(dat).Replace("-", string.Empty).ToLower();
	}



	public static string ToBase64(string text)
	{

		byte[] b = System.Text.Encoding.UTF8.GetBytes(text);
		return System.Convert.ToBase64String(b);
	}


	
	public static string FromBase64(string text)
	{

		// Input containing '%' is treated as URL-escaped: it is only unescaped, never
		// Base64-decoded.
		if(text.Contains("%"))
		{

			return Uri.UnescapeDataString(text);
		}
		byte[] b = Convert.FromBase64String(text);
		return System.Text.Encoding.UTF8.GetString(b);
	}

}
