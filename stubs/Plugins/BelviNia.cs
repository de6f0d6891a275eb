// Stand-in for the maker's data tools in namespace BelviNia: TJPlayerPrefs (strings kept in
// PlayerPrefs under the same key) and Base64 (UTF-8 text to and from base 64).
using System;
using System.Text;
using UnityEngine;

namespace BelviNia
{
	public static class TJPlayerPrefs
	{
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static string GetString(string key) { return PlayerPrefs.GetString(key); }
	}

	public static class Base64
	{
		public static string base64encode(string text) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)); }
		public static string base64decode(string text) { return Encoding.UTF8.GetString(Convert.FromBase64String(text)); }
	}
}
