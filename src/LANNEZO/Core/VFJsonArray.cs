/*
 * Holds a parsed JSON array as plain objects converted by VFJsonDictionary.FromElement, and reads
 * them back with that class's shared helpers. The numeric and bool getters wrap the element in a
 * one-entry dictionary, so they share its conversions and fallbacks.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace LANNEZO.Core
{
	/// <summary>
	/// JSON array as a list, read by index with the same conversions as VFJsonDictionary.
	/// </summary>
	public class VFJsonArray : List<object>
	{
		public VFJsonArray()
		{
		}

		public VFJsonArray(string json)
		{
			// Values are converted to objects inside the using block because JsonElement values
			// cannot be read after the document is disposed. A root that is not an array throws
			// from EnumerateArray.
			using (var document = JsonDocument.Parse(json)) {
				foreach (var item in document.RootElement.EnumerateArray()) {
					Add(VFJsonDictionary.FromElement(item));
				}
			}
		}

		public string Json {
			get { return VFJsonDictionary.ToJson(this); }
		}

		public override string ToString()
		{
			return Json;
		}

		public string GetString(int index, string defaultValue = null)
		{
			var value = Find(index);
			return value == null ? defaultValue : VFJsonDictionary.AsString(value);
		}

		public int GetInt(int index, int defaultValue = 0)
		{
			var dic = Wrap(index);
			return dic.GetInt(0, defaultValue);
		}

		public long GetLong(int index, long defaultValue = 0)
		{
			return Wrap(index).GetLong(0, defaultValue);
		}

		public float GetFloat(int index, float defaultValue = 0f)
		{
			return Wrap(index).GetFloat(0, defaultValue);
		}

		public bool GetBool(int index, bool defaultValue = false)
		{
			return Wrap(index).GetBool(0, defaultValue);
		}

		public VFJsonDictionary GetJsonDic(int index)
		{
			return Find(index) as VFJsonDictionary;
		}

		public VFJsonArray GetJsonArray(int index)
		{
			return Find(index) as VFJsonArray;
		}

		private object Find(int index)
		{
			// An index outside 0..Count-1 reads as missing instead of throwing, so every getter
			// falls back to its default. For example, GetInt(5, -1) on a three-element array
			// returns -1.
			if (index < 0 || index >= Count) {
				return null;
			}
			return this[index];
		}

		/// <summary>Puts the element under key "0" so the dictionary's conversions apply.</summary>
		private VFJsonDictionary Wrap(int index)
		{
			var dic = new VFJsonDictionary();
			var value = Find(index);
			if (value != null) {
				dic["0"] = value;
			}
			return dic;
		}
	}
}
