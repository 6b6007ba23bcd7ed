/*
 * Encrypts strings with AES using a password. Each message gets a random IV, a 128-bit key is
 * derived from the password with PBKDF2 using that IV as salt, and the IV is stored in front of
 * the CBC ciphertext. Encrypt and TryDecrypt work on byte arrays, while EncryptS and TryDecryptS
 * wrap them in Base64 so the result can be kept as text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// crytography
/// 加密解密
/// </summary>
public class ISec : IAS
{
    /// <summary>
    /// PBKDF2 iteration count. Encrypt and TryDecrypt must use the same value, or stored data no
    /// longer decrypts.
    /// </summary>
    private const int Iterations = 1000;

    private AesManaged mAes;
    private string mPassword;
    private readonly string salt = "00000000-0000-0000-0000-000000000000";

    /// <param name="password">密码 32位</param>
    public ISec(string password)
    {
        // The instance is set to 128-bit blocks and keys in CBC mode. The key passed to
        // CreateEncryptor or CreateDecryptor is used in place of the instance's own key.
        mAes = new AesManaged();
        mAes.BlockSize = 128;
        mAes.KeySize = 128;
        mAes.Mode = CipherMode.CBC;

        StringBuilder sb = new StringBuilder();
        sb.Append(password.Substring(0, 3));
        sb.Append(salt.Substring(2, 2));
        sb.Append(password.Substring(4, 6));
        sb.Append(salt.Substring(8, 3));
        this.mPassword = password;
    }
    /// <summary>
    /// 加密
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public byte[] Encrypt(string data)
    {
        if (data == null)
            throw new ArgumentNullException("data");

        mAes.GenerateIV();
        // The salt is the fresh IV, so every message gets a different key; the 16 bytes match the
        // 128-bit key size.
        byte[] key = new Rfc2898DeriveBytes(mPassword, mAes.IV, Iterations).GetBytes(16);

        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, mAes.CreateEncryptor(key, mAes.IV), CryptoStreamMode.Write))
            {
                // The IV is written straight to the memory stream before any data passes through
                // the CryptoStream, so the output is the 16 IV bytes followed by the ciphertext.
                // For example, a 5-byte UTF-8 text pads to one block, giving 32 bytes in total.
                ms.Write(mAes.IV, 0, mAes.IV.Length);
                var d = Encoding.UTF8.GetBytes(data);
                cs.Write(d, 0, d.Length);
                // Writes the last padded block; reading the buffer before this would drop that
                // block.
                cs.FlushFinalBlock();
                return ms.ToArray();////UTF8 Without BOM
            }
        }
    }

    /// <summary>
    /// 解密
    /// </summary>
    public bool TryDecrypt(byte[] cipherBytes, out string outputText)
    {
        if (cipherBytes == null)
        {
            outputText = string.Empty;
            return false;
        }

        try
        {
            using (MemoryStream ms = new MemoryStream(cipherBytes))
            {
                byte[] iv = new byte[16];
                // Takes the 16-byte IV prefix, so the CryptoStream starts at offset 16 of the same
                // stream and decrypts only the ciphertext.
                ms.Read(iv, 0, iv.Length);

                byte[] key = new Rfc2898DeriveBytes(mPassword, iv, Iterations).GetBytes(16);
                using (CryptoStream cs = new CryptoStream(ms, mAes.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    using (StreamReader reader = new StreamReader(cs))
                    {
                        outputText = reader.ReadToEnd();
                        return true;
                    }
                }
            }
        }
        catch (Exception e)
        {
            // A wrong password or corrupted or truncated data shows up as an exception while
            // reading, such as bad padding. It is turned into false with empty output.
            Console.WriteLine("TryDecrypt Fail: " + e.Message);
            outputText = "";
            return false;
        }
    }

    /// <summary>
    /// 加密
    /// </summary>
    public string EncryptS(string data)
    {
        if (data == null)
            throw new ArgumentNullException("data");

        return Convert.ToBase64String(Encrypt(data));
    }

    /// <summary>
    /// 解密
    /// </summary>
    public bool TryDecryptS(string cipherText, out string outputText)
    {
        // Null or empty text returns false without decoding. Malformed Base64 throws
        // FormatException, which the catch below also turns into false.
        if (string.IsNullOrEmpty(cipherText))
        {
            outputText = string.Empty;
            return false;
        }

        try
        {
            var cipherBytes = Convert.FromBase64String(cipherText);
            return TryDecrypt(cipherBytes, out outputText);
        }
        catch (Exception e)
        {
            Console.WriteLine("TryDecryptS Fail: " + e.Message);
            outputText = "";
            return false;
        }
    }
}
