/*
 * Static string helpers: an MD5 digest rendered as hex, a DES encrypt and decrypt pair that writes
 * and reads Base64, and a string-to-bytes conversion. DESEncrypt and DESDecrypt both derive their
 * key and IV through getKeyBytes, so decryption needs a key string that normalizes to the same 16
 * characters.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
namespace Ellanor.Functions
{
	/// <summary>
	/// Security 的摘要说明。
	/// </summary>
	public class Security
	{
		private Security()
		{
		}
     
		/// <summary>
		/// 加密字符串
		/// </summary>
		public static string Encrypt(string cleanString)
		{
			Byte[] clearBytes =new UnicodeEncoding().GetBytes(cleanString);
			// Hashes the UTF-16 bytes of the input. BitConverter.ToString renders the digest as
			// uppercase hex pairs joined by dashes.
			Byte[] hashedBytes = ((HashAlgorithm)CryptoConfig.CreateFromName("MD5")).ComputeHash(clearBytes);
			return BitConverter.ToString(hashedBytes);
		}

		public static string DESEncrypt(string cleanString,string key)
		{
			byte[] keyB,IV;
			getKeyBytes(key,out keyB,out IV);

			byte[] bdata = System.Text.Encoding.UTF8.GetBytes(cleanString);

			DESCryptoServiceProvider des= new DESCryptoServiceProvider();

			ICryptoTransform cryptoTransform = des.CreateEncryptor(keyB,IV);
			
			MemoryStream msm = new MemoryStream();
			CryptoStream enStream = new CryptoStream(msm,cryptoTransform,CryptoStreamMode.Write);
			enStream.Write(bdata,0,bdata.Length);
			// FlushFinalBlock must run before msm.ToArray so that the padded last block is written
			// into the stream.
			enStream.FlushFinalBlock();	//加密

			byte[] enStr=msm.ToArray();

			enStream.Close();
			msm.Close();

			return Convert.ToBase64String(enStr);
		}

		private static void getKeyBytes(string key,out byte[] keyBytes,out byte[] IV)
		{
			// Normalizes the key to exactly 16 characters: longer keys are cut and shorter ones
			// are padded with '0'. For example, abc becomes abc followed by thirteen zeros, which
			// gives the key abc00000 and the IV 00000000.
			if(key.Length>16) key=key.Substring(0,16);
			if(key.Length<16)
			{
				int len=key.Length;
				for(int i=0;i<16-len;i++)
					key+="0";
			}
			keyBytes=Encoding.ASCII.GetBytes(key.Substring(0, 8));//密钥用16个字节组成 byte型
			IV = Encoding.ASCII.GetBytes(key.Substring(8, 8));
		}

		public static string DESDecrypt(string encryptedString,string key)
		{
			byte[] keyB,IV;
			getKeyBytes(key,out keyB,out IV);

			byte[] bdata=Convert.FromBase64String(encryptedString);

			DESCryptoServiceProvider des= new DESCryptoServiceProvider();

			ICryptoTransform cryptoTransform = des.CreateDecryptor(keyB,IV);
			
			MemoryStream msm = new MemoryStream(bdata);
			CryptoStream deStream = new CryptoStream(msm,cryptoTransform,CryptoStreamMode.Read);
			string decStr=new StreamReader(deStream,Encoding.UTF8).ReadToEnd();

			deStream.Close();
			msm.Close();

			return decStr;
		}

		public static byte[] StringToBytes(string str)
		{
			char[] cs=str.ToCharArray();
			byte[] buff=new byte[cs.Length];
			for(int i=0;i<cs.Length;i++)
			{
				//单字节放不下的字符(如中文),整串按UTF8编码
				if(cs[i]>255) return Encoding.UTF8.GetBytes(str);
				// This is reached only while every character so far fits in one byte. Any
				// character above 255 instead returns the UTF-8 bytes of the whole string.
				buff[i]=Convert.ToByte(cs[i]);
			}
			return buff;
		}
	}
}
