using UnityEngine;

/// <summary>
/// Keeps ints in PlayerPrefs encrypted, so the saved file does not show them. A value that is
/// missing, or that does not decrypt, reads 0.
/// </summary>
public static class SecurePlayerPrefs
{
	const string password = "Tw1st3rs&C01ns";

	static IEncryption encryption = new AesEncryption();

	public static int GetInt(string key)
	{
		string plainText;
		int value;
		if (encryption.TryDecrypt(PlayerPrefs.GetString(key), password, out plainText) && int.TryParse(plainText, out value))
		{
			return value;
		}
		return 0;
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetString(key, encryption.Encrypt(value.ToString(), password));
	}
}
