/*
 * Encrypts or decrypts byte arrays with Rijndael under a caller-supplied key and IV, writing
 * through a CryptoStream into a MemoryStream. The static constructor sets the shared symbolkey.
 */
using System;
using System.Linq;

using System.Security.Cryptography;
using System.IO;
using System.Runtime.CompilerServices;

namespace GeneralLib.PasswordUtil
{
    public class EncryptUtil
    {
        #region Encryption
        public static string symbolkey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ASNEncryptStr(Byte[] clearData, Byte[] Key, Byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael Alg = Rijndael.Create();
            // The key must be 16, 24 or 32 bytes, and the IV must match the block size, or the
            // setter throws.
            Alg.Key = Key;
            Alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, Alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing flushes the final padded block into ms, so it must come before ToArray.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ASNDecryptStr(Byte[] cipherData, Byte[] Key, Byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael Alg = Rijndael.Create();
            Alg.Key = Key;
            Alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, Alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            // Close checks the padding here, so a wrong key or IV, or truncated input, throws at
            // this point.
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }
        #endregion  

        [MethodImpl(MethodImplOptions.NoInlining)]
        static EncryptUtil()
        {
            symbolkey = "SYMBOL_KEY_PLACEHOLDER";
        }
    }
}
