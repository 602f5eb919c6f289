/*
 * Stores strings and ints in PlayerPrefs after AES encryption, with a key computed once from a
 * SHA-256 hash of a constant string. Each stored value is Base64 of a random IV followed by the
 * ciphertext. Loading splits them again and turns any failure into an empty string, which LoadInt
 * reads as 0.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 暗号化して PlayerPrefs に保存する（AES、鍵はゲーム内の文字列から作る）
/// 保存する文字列は Base64(IV + 暗号文)。キーはそのまま
/// </summary>
public static class EncryptedPlayerPrefs
{
	// 鍵の元
	const string KEY_SOURCE = "NekoLight_EncryptedPlayerPrefs_Key";

	// AES-256 の鍵
	static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(KEY_SOURCE));

	/// <summary>
	/// キーがあるか
	/// </summary>
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	/// <summary>
	/// 数値を読む（無い・壊れているときは 0）
	/// </summary>
	public static int LoadInt(string key)
	{
		int value;
		// A failed parse, including the empty string from a missing key, leaves value at 0.
		int.TryParse(LoadString(key), out value);
		return value;
	}

	/// <summary>
	/// 文字列を読む（無い・壊れているときは空）
	/// </summary>
	public static string LoadString(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return string.Empty;
		}
		try
		{
			byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(key));
			using (Aes aes = Aes.Create())
			{
				aes.Key = Key;
				// AES has a 128-bit block, so the first 16 bytes are the IV.
				byte[] iv = new byte[aes.BlockSize / 8];
				Array.Copy(data, iv, iv.Length);
				aes.IV = iv;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError("EncryptedPlayerPrefs: " + key + " が読めません " + e.Message);
			return string.Empty;
		}
	}

	/// <summary>
	/// 数値を保存する
	/// </summary>
	public static void SaveInt(string key, int value)
	{
		SaveString(key, value.ToString());
	}

	/// <summary>
	/// 文字列を保存する
	/// </summary>
	public static void SaveString(string key, string value)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Key;
			// A new IV on each save means saving the same value twice stores different strings.
			aes.GenerateIV();
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				byte[] plain = Encoding.UTF8.GetBytes(value ?? string.Empty);
				byte[] body = encryptor.TransformFinalBlock(plain, 0, plain.Length);
				byte[] data = new byte[aes.IV.Length + body.Length];
				Array.Copy(aes.IV, data, aes.IV.Length);
				Array.Copy(body, 0, data, aes.IV.Length, body.Length);
				PlayerPrefs.SetString(key, Convert.ToBase64String(data));
			}
		}
		// Writes the prefs to disk right away rather than waiting for exit.
		PlayerPrefs.Save();
	}
}
