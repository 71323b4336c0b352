// Replacement for the EncryptedPlayerPrefs helper: an int is kept in PlayerPrefs under a hashed key,
// beside a checksum of key and value, so that a missing or hand-edited value reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	static string Hash(string a_text) { return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("prefs:" + a_text))); }

	public static void SetInt(string a_key, int a_value)
	{
		PlayerPrefs.SetString(Hash(a_key), a_value + ":" + Hash(a_key + "=" + a_value));
	}

	public static int GetInt(string a_key, int a_default = 0)
	{
		string[] stored = PlayerPrefs.GetString(Hash(a_key)).Split(':');
		return stored.Length == 2 && stored[1] == Hash(a_key + "=" + stored[0]) ? int.Parse(stored[0]) : a_default;
	}
}
