using System;
using System.Text;
using Android.Security.Keystore;
using Java.Security;
using Javax.Crypto;
using Javax.Crypto.Spec;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Encrypts the passwords the app keeps in its preferences with an AES key that the Android key
    /// store holds, so the preferences file never has them in plain text.
    /// </summary>
    public static class PasswordCipher
    {
        private const string KeyStoreName = "AndroidKeyStore";
        private const string KeyAlias = "FenlaNexPreferences";
        private const string Transformation = "AES/GCM/NoPadding";
        private const int IvLength = 12;

        /// <summary>
        /// The password encrypted, as Base64 of the IV followed by the cipher text; an empty
        /// password stays empty.
        /// </summary>
        public static string Encrypt(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }
            Cipher cipher = Cipher.GetInstance(Transformation);
            cipher.Init(CipherMode.EncryptMode, GetKey());
            byte[] iv = cipher.GetIV();
            byte[] encrypted = cipher.DoFinal(Encoding.UTF8.GetBytes(password));
            byte[] value = new byte[iv.Length + encrypted.Length];
            iv.CopyTo(value, 0);
            encrypted.CopyTo(value, iv.Length);
            return Convert.ToBase64String(value);
        }

        /// <summary>
        /// The password that Encrypt gave the value for; an empty string for an empty value or one
        /// that does not decrypt with the key.
        /// </summary>
        public static string Decrypt(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return string.Empty;
                }
                byte[] bytes = Convert.FromBase64String(value);
                Cipher cipher = Cipher.GetInstance(Transformation);
                cipher.Init(CipherMode.DecryptMode, GetKey(), new GCMParameterSpec(128, bytes, 0, IvLength));
                return Encoding.UTF8.GetString(cipher.DoFinal(bytes, IvLength, bytes.Length - IvLength));
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
                return string.Empty;
            }
        }

        private static IKey GetKey()
        {
            KeyStore keyStore = KeyStore.GetInstance(KeyStoreName);
            keyStore.Load(null);
            if (keyStore.ContainsAlias(KeyAlias))
            {
                return keyStore.GetKey(KeyAlias, null);
            }
            KeyGenerator keyGenerator = KeyGenerator.GetInstance(KeyProperties.KeyAlgorithmAes, KeyStoreName);
            keyGenerator.Init(new KeyGenParameterSpec.Builder(KeyAlias, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                .SetBlockModes(KeyProperties.BlockModeGcm)
                .SetEncryptionPaddings(KeyProperties.EncryptionPaddingNone)
                .Build());
            return keyGenerator.GenerateKey();
        }
    }
}
