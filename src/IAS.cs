/// <summary>
/// Encryption service: text in, cipher bytes or Base64 out, and the reverse, which reports failure
/// instead of throwing.
/// </summary>
public interface IAS
{
    byte[] Encrypt(string data);
    bool TryDecrypt(byte[] cipherBytes, out string outputText);
    string EncryptS(string data);
    bool TryDecryptS(string cipherText, out string outputText);
}
