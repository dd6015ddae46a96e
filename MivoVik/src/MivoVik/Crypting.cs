/*
 * Turns a password string into Base64 ciphertext and back, for storing passwords in the XML. Both
 * directions derive a key and an IV from the fixed string built by Text() and run Rijndael through
 * a CryptoStream over a MemoryStream. Text is converted with UTF-16 (Encoding.Unicode) on both
 * sides.
 */
using System;
using System.Text;

using System.Security;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.IO;

namespace MivoVik
{ 
    class Crypting
    {
        internal Crypting() { }
        //
        private string Text()
        {
            // Builds the same 64-character string on every call from fixed seeds, and each
            // character is 32 plus a value below 32. Changing any constant stops previously saved
            // passwords from decrypting.
            char[] result = new char[64];
            int ind = 37;
            int ind2 = 101;
            for (int i = 0; i < 64; i++)
            {
                result[i] = (char)(32 + ((ind * ind + 1 * ind + ind2 + 17) % 32));
                ind += (2 * ind2) % 331;
                ind2 += (2 * ind) % 133;
            }

            return new string(result);
        }
        //
        internal string Crypt(string s)
        {
            return Encrypt(s, Text());
        }
        //
        internal string Decrypt(string s)
        {
            return Decrypt(s, Text());
        }
        //
        private byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            if (ms == null) return null;

            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms,
               alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream flushes the final padded block into ms before ToArray reads
            // it.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }
        //
        private byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();

            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms,
                alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }
        //
        private string Encrypt(string clearText, string Password)
        {
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
    new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
            // The key is taken first (32 bytes) and the IV next (16 bytes) from one
            // PasswordDeriveBytes, and Decrypt repeats this same order to get matching values.
            byte[] encryptedData = Encrypt(clearBytes,
                     pdb.GetBytes(32), pdb.GetBytes(16));
            if (encryptedData == null) return "";
            return Convert.ToBase64String(encryptedData);
        }
        //
        private string Decrypt(string cipherText, string Password)
        {
            // FromBase64String throws on malformed input, and a wrong key or damaged data throws
            // when cs.Close checks the padding; neither exception is caught here.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
    new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
            byte[] decryptedData = Decrypt(cipherBytes,
                pdb.GetBytes(32), pdb.GetBytes(16));
            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }

    }
}
