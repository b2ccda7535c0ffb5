using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MSTLibrary.Security
{
    /// <summary>
    /// 本地保存的帐号和密码的加密，用库内固定的密钥
    /// </summary>
    public class DES
    {
        private static readonly byte[] key = Encoding.ASCII.GetBytes("MSTLib08");
        private static readonly byte[] iv = Encoding.ASCII.GetBytes("Soltavel");

        public static string Encrypt(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] data = TextEncoder.textToBytes(text);
                return Convert.ToBase64String(des.CreateEncryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(des.CreateDecryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
            }
        }
    }

    public class Hasher
    {
        /// <summary>
        /// MD5的十六进制小写串
        /// </summary>
        public static string GetMD5Hash(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(data))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }

    public class TextEncoder
    {
        public static byte[] textToBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }
    }
}
