// Stand-in for the bearer-token sign-in (OWIN OAuth over ASP.NET Identity), not served here:
// checks a password against ASP.NET Identity's hash format, base64 of a 0x00 byte, a 16-byte salt
// and the 32-byte PBKDF2-HMAC-SHA1 subkey of 1000 iterations.
using System;
using System.Security.Cryptography;

namespace Microsoft.Owin.Security.OAuth
{
    public static class PasswordHasher
    {
        public static bool VerifyHashedPassword(string hashedPassword, string password)
        {
            if (string.IsNullOrEmpty(hashedPassword) || password == null)
            {
                return false;
            }
            byte[] hash;
            try
            {
                hash = Convert.FromBase64String(hashedPassword);
            }
            catch (FormatException)
            {
                return false;
            }
            if (hash.Length != 49 || hash[0] != 0)
            {
                return false;
            }
            var salt = new byte[16];
            Buffer.BlockCopy(hash, 1, salt, 0, 16);
            byte[] subkey;
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, 1000))
            {
                subkey = pbkdf2.GetBytes(32);
            }
            int diff = 0;
            for (int i = 0; i < 32; i++)
            {
                diff |= subkey[i] ^ hash[17 + i];
            }
            return diff == 0;
        }
    }
}
