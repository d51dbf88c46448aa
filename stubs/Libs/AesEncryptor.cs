// Stand-in for AvoEx.AesEncryptor (AvoEx encryption plugin, not rebuilt): AES-256-CBC with PKCS7 padding
// (System.Security.Cryptography) under a fixed key of this stand-in; the caller supplies the IV.
using System;
using System.Security.Cryptography;

namespace AvoEx
{
    public static class AesEncryptor
    {
        private static readonly byte[] key =
        {
            0x3a, 0x91, 0x5c, 0x07, 0xe2, 0x48, 0xbd, 0x16, 0x7f, 0xc3, 0x29, 0x84, 0x0d, 0xf6, 0x5b, 0xa0,
            0x62, 0x1e, 0xd9, 0x43, 0xb7, 0x08, 0x95, 0x2c, 0xee, 0x71, 0x3f, 0xca, 0x56, 0x9b, 0x04, 0xd8
        };

        /// <summary>Encrypts data with the given 16-byte IV (the data server stand-in stores files so).</summary>
        public static byte[] EncryptIV(byte[] data, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return aes.EncryptCbc(data, iv, PaddingMode.PKCS7);
            }
        }

        /// <summary>Decrypts data with the given 16-byte IV; null when data or iv is missing or decryption fails.</summary>
        public static byte[] DecryptIV(byte[] data, byte[] iv)
        {
            if (data == null || iv == null)
            {
                return null;
            }
            try
            {
                using (Aes aes = Aes.Create())
                {
                    aes.Key = key;
                    return aes.DecryptCbc(data, iv, PaddingMode.PKCS7);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
