/*
 * Save and Load build a PlayerPrefs key from the enum, turn the value into text with
 * VFJsonDictionary.AsString, and store it. On the way back, LoadText rebuilds the value according
 * to T. Both directions update Cache. DeleteAllPrefs empties PlayerPrefs and the cache together,
 * so CacheArray never shows stale entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Base of the *Prefs classes: typed values kept in PlayerPrefs as text under
	/// "EnumType.Member" (with "_number" for the WithNumber variants), so equal member names of
	/// different key enums stay apart. Every value read or written this run is also in the cache
	/// that CacheArray shows.
	/// </summary>
	public abstract class AbstractVFPrefs
	{
		private static readonly Dictionary<string, string> Cache = new Dictionary<string, string>();

		public static KeyValuePair<string, string>[] CacheArray {
			get { return Cache.ToArray(); }
		}

		protected static T Load<T>(Enum key, T defaultValue)
		{
			return LoadText(KeyName(key), defaultValue);
		}

		protected static void Save<T>(Enum key, T value)
		{
			SaveText(KeyName(key), value);
		}

		protected static T LoadWithNumber<T>(Enum key, int number, T defaultValue)
		{
			return LoadText(KeyName(key) + "_" + number, defaultValue);
		}

		protected static void SaveWithNumber<T>(Enum key, int number, T value)
		{
			SaveText(KeyName(key) + "_" + number, value);
		}

		public static void DeleteAllPrefs()
		{
			PlayerPrefs.DeleteAll();
			Cache.Clear();
		}

		private static string KeyName(Enum key)
		{
			// For a member Volume of an enum named Sound, this gives "Sound.Volume";
			// SaveWithNumber with number 3 then uses "Sound.Volume_3".
			return key.GetType().Name + "." + key;
		}

		private static void SaveText<T>(string name, T value)
		{
			// A null value is stored as an empty string. On load, that empty string gives back
			// defaultValue for every type except string, which gets the empty string itself.
			var text = value == null ? string.Empty : VFJsonDictionary.AsString(value);
			PlayerPrefs.SetString(name, text);
			Cache[name] = text;
		}

		private static T LoadText<T>(string name, T defaultValue)
		{
			// A missing key returns defaultValue and leaves the cache unchanged.
			if (!PlayerPrefs.HasKey(name)) {
				return defaultValue;
			}
			var text = PlayerPrefs.GetString(name);
			Cache[name] = text;

			object value;
			if (typeof(T) == typeof(string)) {
				value = text;
			} else if (text.Length == 0) {
				return defaultValue;
			} else if (typeof(T) == typeof(VFJsonDictionary)) {
				value = new VFJsonDictionary(text);
			} else if (typeof(T) == typeof(VFJsonArray)) {
				value = new VFJsonArray(text);
			} else {
				// Bools and numbers are parsed by putting the text into a one-entry dictionary, so
				// the GetBool, GetInt, GetLong and GetFloat readers, with their defaults, do the
				// conversion.
				var holder = new VFJsonDictionary();
				holder["value"] = text;
				if (typeof(T) == typeof(bool)) {
					value = holder.GetBool("value", (bool)(object)defaultValue);
				} else if (typeof(T) == typeof(int)) {
					value = holder.GetInt("value", (int)(object)defaultValue);
				} else if (typeof(T) == typeof(long)) {
					value = holder.GetLong("value", (long)(object)defaultValue);
				} else if (typeof(T) == typeof(float)) {
					value = holder.GetFloat("value", (float)(object)defaultValue);
				} else {
					// Other types only throw here, once a non-empty value is stored.
					throw new VFUnsupportedException("Prefs value of " + typeof(T).Name);
				}
			}
			return (T)value;
		}
	}
}
