// Stand-in for the bearer-token sign-in (OWIN OAuth over ASP.NET Identity), not served here:
// a token names its user and expiry, signed with a key that lives as long as the process.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.Owin.Security.OAuth
{
    public static class BearerToken
    {
        public static readonly TimeSpan Lifetime = TimeSpan.FromDays(1);
        private static readonly byte[] key = NewKey();

        private static byte[] NewKey()
        {
            var bytes = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return bytes;
        }

        public static string Issue(string userName)
        {
            string payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(DateTime.UtcNow.Add(Lifetime).Ticks + ":" + userName));
            return payload + "." + Sign(payload);
        }

        // The user name the token was issued to, or null when it is forged or expired.
        public static string UserName(string token)
        {
            int dot = token == null ? -1 : token.IndexOf('.');
            if (dot < 0 || Sign(token.Substring(0, dot)) != token.Substring(dot + 1))
            {
                return null;
            }
            string text = Encoding.UTF8.GetString(Convert.FromBase64String(token.Substring(0, dot)));
            int colon = text.IndexOf(':');
            if (new DateTime(long.Parse(text.Substring(0, colon)), DateTimeKind.Utc) < DateTime.UtcNow)
            {
                return null;
            }
            return text.Substring(colon + 1);
        }

        private static string Sign(string payload)
        {
            using (var hmac = new HMACSHA256(key))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(payload)));
            }
        }
    }
}
