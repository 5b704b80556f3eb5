using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES with a key derived from the password (PBKDF2, a new salt each time). The text is base64 of
/// salt, IV, cipher text and an HMAC of those, so a text changed by hand does not decrypt.
/// </summary>
public class AesEncryption : IEncryption
{
	const int saltSize = 16;
	const int iterations = 1000;
	const int macSize = 32;

	public string Encrypt(string plainText, string password)
	{
		byte[] salt = RandomNumberGenerator.GetBytes(saltSize);
		byte[] keys = DeriveKey(password, salt);
		using (Aes aes = Aes.Create())
		{
			aes.Key = keys.AsSpan(0, 32).ToArray();
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
			byte[] all = new byte[saltSize + aes.IV.Length + cipher.Length + macSize];
			salt.CopyTo(all, 0);
			aes.IV.CopyTo(all, saltSize);
			cipher.CopyTo(all, saltSize + aes.IV.Length);
			HMACSHA256.HashData(keys.AsSpan(32), all.AsSpan(0, all.Length - macSize)).CopyTo(all, all.Length - macSize);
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
				if (all.Length <= saltSize + ivSize + macSize) return false;
				byte[] keys = DeriveKey(password, all.AsSpan(0, saltSize).ToArray());
				int end = all.Length - macSize;
				if (!CryptographicOperations.FixedTimeEquals(HMACSHA256.HashData(keys.AsSpan(32), all.AsSpan(0, end)), all.AsSpan(end))) return false;
				aes.Key = keys.AsSpan(0, 32).ToArray();
				plainText = Encoding.UTF8.GetString(aes.DecryptCbc(all.AsSpan(saltSize + ivSize, end - saltSize - ivSize), all.AsSpan(saltSize, ivSize)));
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
		// The first 32 bytes are the AES key, the last 32 the HMAC key.
		return Rfc2898DeriveBytes.Pbkdf2(password, salt, iterations, HashAlgorithmName.SHA256, 64);
	}
}
