using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES with a key derived from the password (PBKDF2, a new salt each time). The text is base64 of
/// salt, IV and cipher text.
/// </summary>
public class AesEncryption : IEncryption
{
	const int saltSize = 16;
	const int iterations = 1000;

	public string Encrypt(string plainText, string password)
	{
		byte[] salt = RandomNumberGenerator.GetBytes(saltSize);
		using (Aes aes = Aes.Create())
		{
			aes.Key = DeriveKey(password, salt);
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
			byte[] all = new byte[saltSize + aes.IV.Length + cipher.Length];
			salt.CopyTo(all, 0);
			aes.IV.CopyTo(all, saltSize);
			cipher.CopyTo(all, saltSize + aes.IV.Length);
			return Convert.ToBase64String(all);
		}
	}

	public bool TryDecrypt(string cipherText, string password, out string plainText)
	{
		plainText = null;
		try
		{
			byte[] all = Convert.FromBase64String(cipherText);
			using (Aes aes = Aes.Create())
			{
				int ivSize = aes.BlockSize / 8;
				if (all.Length <= saltSize + ivSize) return false;
				aes.Key = DeriveKey(password, all.AsSpan(0, saltSize).ToArray());
				plainText = Encoding.UTF8.GetString(aes.DecryptCbc(all.AsSpan(saltSize + ivSize), all.AsSpan(saltSize, ivSize)));
				return true;
			}
		}
		catch (FormatException)
		{
			return false;
		}
		catch (CryptographicException)
		{
			return false;
		}
	}

	static byte[] DeriveKey(string password, byte[] salt)
	{
		return Rfc2898DeriveBytes.Pbkdf2(password, salt, iterations, HashAlgorithmName.SHA256, 32);
	}
}
