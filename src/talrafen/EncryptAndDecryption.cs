/*
 * Encrypts text with DES and writes the ciphertext as uppercase hex, and turns such hex back into
 * text; Encrypt and Decrypt must get the same key, whose ASCII bytes serve as both the DES key and
 * the IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace talrafen
{
    /// <summary>
    /// 对字符串进行DES加密和解密
    /// </summary>
    public class EncryptAndDecryption
    {
        /// <summary>
        /// 加密函数
        /// </summary>
        /// <param name="Atext">加密的文本</param>
        /// <param name="Key">key,密钥</param>
        /// <returns>加密之后的密文</returns>
        public static string Encrypt(string Atext, string Key)
        {
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            // Decrypt decodes with the same Encoding.Default, so both ends must agree on it.
            byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(Atext);
            // The key must give exactly 8 ASCII bytes; any other length makes the setter throw.
            DES.Key = System.Text.Encoding.ASCII.GetBytes(Key);
            DES.IV = System.Text.Encoding.ASCII.GetBytes(Key);
            MemoryStream MStream = new MemoryStream();
            CryptoStream CStream = new CryptoStream(MStream, DES.CreateEncryptor(), CryptoStreamMode.Write);
            CStream.Write(inputByteArray, 0, inputByteArray.Length);
            // Writes the final padded block, so the output is a whole number of 8-byte blocks: 5
            // input bytes give 8 bytes, which become 16 hex digits.
            CStream.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in MStream.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }

        /// <summary>
        /// 解密函数
        /// </summary>
        /// <param name="Atext">解密的文本</param>
        /// <param name="Key">key.密钥</param>
        /// <returns>解密之后的明文</returns>
        public static string Decrypt(string Atext, string Key)
        {
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            // Two hex digits make one byte; an odd last digit is dropped by the integer division.
            Byte[] inputByteArray = new Byte[Atext.Length / 2];
            for (int x = 0; x < Atext.Length / 2; x++)
            {
                inputByteArray[x] = (byte)Convert.ToInt32(Atext.Substring(x * 2, 2), 16);
            }
            DES.Key = System.Text.Encoding.ASCII.GetBytes(Key);
            DES.IV = System.Text.Encoding.ASCII.GetBytes(Key);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, DES.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // A wrong key or damaged ciphertext makes this throw, and nothing in this method
            // catches it.
            cs.FlushFinalBlock();
            return System.Text.Encoding.Default.GetString(ms.ToArray());

        }
    }
}
