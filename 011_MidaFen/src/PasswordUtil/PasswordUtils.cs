using System;
using System.Security.Cryptography;
using System.Text;

namespace GeneralLib.PasswordUtil
{
    /// <summary>
    /// Reversible string encryption of stored passwords and licence values (Base64 of EncryptUtil's Rijndael bytes).
    /// The key and IV are derived from EncryptUtil.symbolkey.
    /// </summary>
    public class PasswordUtils
    {
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("GeneralLib.PasswordUtils");

        private static void GetKeyAndIV(out byte[] key, out byte[] iv)
        {
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(EncryptUtil.symbolkey, salt, 1000))
            {
                key = derive.GetBytes(32);
                iv = derive.GetBytes(16);
            }
        }

        public static string GetEncryptPasswordString(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }

            byte[] key, iv;
            GetKeyAndIV(out key, out iv);
            return Convert.ToBase64String(new EncryptUtil().ASNEncryptStr(Encoding.UTF8.GetBytes(password), key, iv));
        }

        public static string GetDecryptedPasswordString(string encryptedPassword)
        {
            if (string.IsNullOrEmpty(encryptedPassword))
            {
                return string.Empty;
            }

            try
            {
                byte[] key, iv;
                GetKeyAndIV(out key, out iv);
                return Encoding.UTF8.GetString(new EncryptUtil().ASNDecryptStr(Convert.FromBase64String(encryptedPassword), key, iv));
            }
            catch (FormatException)
            {
                return string.Empty;
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
        }
    }
}
