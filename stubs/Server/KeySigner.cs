// Stand-in for the game's servers: the keys they hand out, signed with HMAC-SHA256 under a secret drawn fresh for each run.
using System;
using System.Security.Cryptography;
using System.Text;

namespace StandIn.Server
{
    // A key reads "<expiry>.<signature>.<account>": expiry in Unix seconds, the signature in hex
    // over purpose, account and expiry, so a key made for one purpose is refused for another.
    public class KeySigner
    {
        public const string LoginPurpose = "login";
        public const string GamePurpose = "game";

        private readonly byte[] _secret = new byte[32];

        public KeySigner()
        {
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(_secret);
            }
        }

        public TimeSpan Lifetime = TimeSpan.FromHours(12);

        public string Issue(string purpose, string account)
        {
            long expiry = DateTimeOffset.UtcNow.Add(Lifetime).ToUnixTimeSeconds();
            return expiry + "." + Sign(purpose, account, expiry) + "." + account;
        }

        // The account the key was issued to, or null when it is malformed, forged, for another
        // purpose or expired.
        public string Check(string purpose, string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            string[] parts = key.Split(new[] { '.' }, 3);
            long expiry;
            if (parts.Length != 3 || !long.TryParse(parts[0], out expiry))
            {
                return null;
            }
            if (expiry < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                return null;
            }
            string expected = Sign(purpose, parts[2], expiry);
            if (!SameText(expected, parts[1]))
            {
                return null;
            }
            return parts[2];
        }

        private string Sign(string purpose, string account, long expiry)
        {
            using (HMACSHA256 h = new HMACSHA256(_secret))
            {
                byte[] mac = h.ComputeHash(Encoding.UTF8.GetBytes(purpose + "\n" + account + "\n" + expiry));
                StringBuilder sb = new StringBuilder(mac.Length * 2);
                foreach (byte b in mac)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        // Compares without stopping at the first difference.
        private static bool SameText(string a, string b)
        {
            if (a.Length != b.Length)
            {
                return false;
            }
            int diff = 0;
            for (int i = 0; i < a.Length; i++)
            {
                diff |= a[i] ^ b[i];
            }
            return diff == 0;
        }
    }
}
