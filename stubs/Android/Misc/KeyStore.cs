// Stand-in for the Android key store and the Java crypto classes the app calls over it:
// Java.Security (KeyStore, IKey), Javax.Crypto (KeyGenerator, Cipher), Javax.Crypto.Spec
// (GCMParameterSpec) and Android.Security.Keystore (KeyGenParameterSpec, KeyProperties). Keys are
// kept by the device (DataFolder/keystore), apart from the app's preferences; AES/GCM only.
using System;
using System.IO;
using System.Security.Cryptography;
using Android.Runtime;
using StandIn;

namespace Java.Security.Spec
{
    /// <summary>
    /// Parameters of a key or cipher.
    /// </summary>
    public interface IAlgorithmParameterSpec : IJavaObject
    {
    }
}

namespace Java.Security
{
    /// <summary>
    /// A key.
    /// </summary>
    public interface IKey : IJavaObject
    {
    }

    /// <summary>
    /// The device's key store ("AndroidKeyStore"): the keys made for its aliases.
    /// </summary>
    public class KeyStore : Java.Lang.Object
    {
        /// <summary>
        /// Parameters for loading a store (none are needed here).
        /// </summary>
        public interface ILoadStoreParameter : IJavaObject
        {
        }

        public static KeyStore GetInstance(string type) => new KeyStore();

        public void Load(ILoadStoreParameter param)
        {
        }

        public bool ContainsAlias(string alias) => File.Exists(Javax.Crypto.KeyGenerator.KeyFile(alias));

        public IKey GetKey(string alias, char[] password) => ContainsAlias(alias) ? new Javax.Crypto.KeyGenerator.DeviceKey(File.ReadAllBytes(Javax.Crypto.KeyGenerator.KeyFile(alias))) : null;
    }
}

namespace Javax.Crypto
{
    using Android.Security.Keystore;
    using Java.Security;
    using Java.Security.Spec;

    /// <summary>
    /// A secret key.
    /// </summary>
    public interface ISecretKey : IKey
    {
    }

    public enum CipherMode
    {
        EncryptMode = 1,
        DecryptMode = 2,
    }

    /// <summary>
    /// Makes a 256-bit AES key for the alias of its KeyGenParameterSpec and keeps it in the device's store.
    /// </summary>
    public class KeyGenerator : Java.Lang.Object
    {
        private string alias;

        public static KeyGenerator GetInstance(string algorithm, string provider) => new KeyGenerator();

        public void Init(IAlgorithmParameterSpec spec)
        {
            alias = ((KeyGenParameterSpec)spec).Alias;
        }

        public ISecretKey GenerateKey()
        {
            byte[] bytes = RandomNumberGenerator.GetBytes(32);
            Directory.CreateDirectory(Path.GetDirectoryName(KeyFile(alias)));
            File.WriteAllBytes(KeyFile(alias), bytes);
            return new DeviceKey(bytes);
        }

        internal static string KeyFile(string alias) => Path.Combine(Host.DataFolder, "keystore", alias);

        internal class DeviceKey : Java.Lang.Object, ISecretKey
        {
            public DeviceKey(byte[] bytes)
            {
                Bytes = bytes;
            }

            public byte[] Bytes { get; }
        }
    }

    /// <summary>
    /// "AES/GCM/NoPadding": encrypting makes a new 12-byte IV; the output is the cipher text
    /// followed by the 16-byte tag, as Java gives it.
    /// </summary>
    public class Cipher : Java.Lang.Object
    {
        private CipherMode mode;
        private byte[] key;
        private byte[] iv;

        public static Cipher GetInstance(string transformation) => new Cipher();

        public void Init(CipherMode opmode, IKey key)
        {
            Init(opmode, key, new Spec.GCMParameterSpec(128, RandomNumberGenerator.GetBytes(12)));
        }

        public void Init(CipherMode opmode, IKey key, IAlgorithmParameterSpec spec)
        {
            mode = opmode;
            this.key = ((KeyGenerator.DeviceKey)key).Bytes;
            iv = ((Spec.GCMParameterSpec)spec).GetIV();
        }

        public byte[] GetIV() => (byte[])iv.Clone();

        public byte[] DoFinal(byte[] input) => DoFinal(input, 0, input.Length);

        public byte[] DoFinal(byte[] input, int inputOffset, int inputLen)
        {
            using (AesGcm aes = new AesGcm(key, 16))
            {
                if (mode == CipherMode.EncryptMode)
                {
                    byte[] output = new byte[inputLen + 16];
                    aes.Encrypt(iv, input.AsSpan(inputOffset, inputLen), output.AsSpan(0, inputLen), output.AsSpan(inputLen));
                    return output;
                }
                byte[] plain = new byte[inputLen - 16];
                aes.Decrypt(iv, input.AsSpan(inputOffset, inputLen - 16), input.AsSpan(inputOffset + inputLen - 16, 16), plain);
                return plain;
            }
        }
    }
}

namespace Javax.Crypto.Spec
{
    using Java.Security.Spec;

    /// <summary>
    /// A GCM tag length and IV.
    /// </summary>
    public class GCMParameterSpec : Java.Lang.Object, IAlgorithmParameterSpec
    {
        private readonly byte[] iv;

        public GCMParameterSpec(int tLen, byte[] src)
            : this(tLen, src, 0, src.Length)
        {
        }

        public GCMParameterSpec(int tLen, byte[] src, int offset, int len)
        {
            iv = new byte[len];
            Array.Copy(src, offset, iv, 0, len);
        }

        public byte[] GetIV() => (byte[])iv.Clone();
    }
}

namespace Android.Security.Keystore
{
    using Java.Security.Spec;

    [Flags]
    public enum KeyStorePurpose
    {
        Encrypt = 1,
        Decrypt = 2,
    }

    public static class KeyProperties
    {
        public const string KeyAlgorithmAes = "AES";
        public const string BlockModeGcm = "GCM";
        public const string EncryptionPaddingNone = "NoPadding";
    }

    /// <summary>
    /// What a key is made for; only its alias is used.
    /// </summary>
    public class KeyGenParameterSpec : Java.Lang.Object, IAlgorithmParameterSpec
    {
        internal string Alias { get; private set; }

        public class Builder : Java.Lang.Object
        {
            private readonly string alias;

            public Builder(string keystoreAlias, KeyStorePurpose purposes)
            {
                alias = keystoreAlias;
            }

            public Builder SetBlockModes(params string[] blockModes) => this;

            public Builder SetEncryptionPaddings(params string[] paddings) => this;

            public KeyGenParameterSpec Build() => new KeyGenParameterSpec { Alias = alias };
        }
    }
}
