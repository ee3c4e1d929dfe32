/*
 * Hashes the UTF-8 bytes of input with MD5 and returns lowercase hex, two digits per byte. The
 * copy to sbyte leaves the text unchanged, because hex formatting of a negative sbyte gives its
 * two's-complement digits.
 */
using System.Security.Cryptography;
using System.Text;

namespace Helper.Mobile
{
    public static class MD5
    {
        public static string Encrypt(string input)
        {
            return Encrypt(input, 32);
        }

        public static string Encrypt(string input, int len)
        {
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(input));
            sbyte[] signedHash = new sbyte[hash.Length];
            System.Buffer.BlockCopy(hash, 0, signedHash, 0, hash.Length);
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < signedHash.Length; i++)
            {
                sBuilder.Append(signedHash[i].ToString("x").PadLeft(2, '0'));
            }
            // A len of 16 returns hex digits 9 to 24; any other len gives all 32.
            if (len == 16)
            {
                return sBuilder.ToString(8, 16);
            }
            return sBuilder.ToString();
        }
    }
}
