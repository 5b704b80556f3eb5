/// <summary>
/// Contract for password-based string encryption, where decryption returns success as a bool.
/// </summary>
public interface IEncryption
{
    string Encrypt(string plainText, string password);
    bool TryDecrypt(string cipherText, string password, out string plainText);
}
