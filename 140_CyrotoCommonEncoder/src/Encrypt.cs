/*
 * Symmetric encryption with a key string, the format of the platform's encrypted files
 * (cfg\auth\auth.cfg, RemotePass.pss, the SYSConfig and MainConfig stores). The key string is
 * stretched with PBKDF2 (Rfc2898DeriveBytes) into an AES (Rijndael) key and a separate HMAC key.
 * An encrypted blob is:
 *     "CYE1" | 16-byte random IV | AES-CBC ciphertext (PKCS7) | HMAC-SHA256 of all before it
 * DecryptBytes checks the HMAC before it decrypts, so a wrong key, a truncated file or any other
 * bytes throw CryptographicException instead of giving garbage.
 * ComputePassword is the one-way form of a user password that SYS_USERS.PASSWORD holds.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cyroto.Common.Encoder
{
    /// <summary>
    /// 加密解密
    /// </summary>
    public static class Encrypt
    {
        private static readonly byte[] Magic = Encoding.ASCII.GetBytes("CYE1");
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("Cyroto.Common.Encoder.Encrypt");
        private const int Iterations = 1000;
        private const int IvLength = 16;
        private const int MacLength = 32;

        private static void DeriveKeys(string key, out byte[] cipherKey, out byte[] macKey)
        {
            if (key == null) throw new ArgumentNullException("key");
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(key), Salt, Iterations))
            {
                cipherKey = kdf.GetBytes(32);
                macKey = kdf.GetBytes(32);
            }
        }

        private static Rijndael CreateCipher(byte[] cipherKey, byte[] iv)
        {
            Rijndael aes = Rijndael.Create();
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = cipherKey;
            aes.IV = iv;
            return aes;
        }

        /// <summary>
        /// 加密: data encrypted with the key string.
        /// </summary>
        public static byte[] EncryptBytes(byte[] data, string key)
        {
            if (data == null) throw new ArgumentNullException("data");
            byte[] cipherKey, macKey;
            DeriveKeys(key, out cipherKey, out macKey);
            byte[] iv = new byte[IvLength];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(iv);
            }
            byte[] body;
            using (Rijndael aes = CreateCipher(cipherKey, iv))
            using (ICryptoTransform enc = aes.CreateEncryptor())
            {
                body = enc.TransformFinalBlock(data, 0, data.Length);
            }
            byte[] result = new byte[Magic.Length + IvLength + body.Length + MacLength];
            Buffer.BlockCopy(Magic, 0, result, 0, Magic.Length);
            Buffer.BlockCopy(iv, 0, result, Magic.Length, IvLength);
            Buffer.BlockCopy(body, 0, result, Magic.Length + IvLength, body.Length);
            using (HMACSHA256 hmac = new HMACSHA256(macKey))
            {
                byte[] mac = hmac.ComputeHash(result, 0, result.Length - MacLength);
                Buffer.BlockCopy(mac, 0, result, result.Length - MacLength, MacLength);
            }
            return result;
        }

        /// <summary>
        /// 解密: the bytes that EncryptBytes was given with the same key. Throws
        /// CryptographicException for another key or bytes not made by EncryptBytes.
        /// </summary>
        public static byte[] DecryptBytes(byte[] data, string key)
        {
            if (data == null) throw new ArgumentNullException("data");
            int bodyLength = data.Length - Magic.Length - IvLength - MacLength;
            if (bodyLength < 16 || bodyLength % 16 != 0)
                throw new CryptographicException("The data is not in the encrypted format.");
            for (int i = 0; i < Magic.Length; i++)
            {
                if (data[i] != Magic[i]) throw new CryptographicException("The data is not in the encrypted format.");
            }
            byte[] cipherKey, macKey;
            DeriveKeys(key, out cipherKey, out macKey);
            using (HMACSHA256 hmac = new HMACSHA256(macKey))
            {
                byte[] mac = hmac.ComputeHash(data, 0, data.Length - MacLength);
                int diff = 0;
                for (int i = 0; i < MacLength; i++)
                {
                    diff |= mac[i] ^ data[data.Length - MacLength + i];
                }
                if (diff != 0) throw new CryptographicException("Wrong key, or the data has been changed.");
            }
            byte[] iv = new byte[IvLength];
            Buffer.BlockCopy(data, Magic.Length, iv, 0, IvLength);
            using (Rijndael aes = CreateCipher(cipherKey, iv))
            using (ICryptoTransform dec = aes.CreateDecryptor())
            {
                return dec.TransformFinalBlock(data, Magic.Length + IvLength, bodyLength);
            }
        }

        /// <summary>
        /// 计算口令: the stored form of a password, the SHA1 of its UTF-8 bytes in Base64, the form
        /// the server's login check (NorriVia MessageService) compares with SYS_USERS.PASSWORD; an
        /// empty password gives the hash of "".
        /// </summary>
        public static string ComputePassword(string password)
        {
            using (SHA1 sha1 = new SHA1CryptoServiceProvider())
            {
                return System.Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(password ?? "")));
            }
        }
    }
}
