/*
 * Parses JSON text with System.Text.Json into nested dictionaries, lists and boxed primitives via
 * FromElement, and writes it back with ToJson. The typed getters look a key up by its ToString, so
 * strings, enums and numbers all work as keys. They turn a missing key or a failed conversion into
 * the caller's default. The As* helpers and FromElement are internal so that VFJsonArray reads its
 * elements the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LANNEZO.Core
{
	/// <summary>
	/// JSON object as a dictionary of string keys. Enum keys stand for their names. Nested objects
	/// are VFJsonDictionary, nested arrays VFJsonArray, numbers int, long or double.
	/// </summary>
	public class VFJsonDictionary : Dictionary<string, object>
	{
		public VFJsonDictionary()
		{
		}

		/// <summary>
		/// Only the top-level properties are enumerated here, and FromElement recurses into the
		/// rest. A repeated property name keeps its last value because the indexer overwrites.
		/// </summary>
		public VFJsonDictionary(string json)
		{
			using (var document = JsonDocument.Parse(json)) {
				foreach (var property in document.RootElement.EnumerateObject()) {
					this[property.Name] = FromElement(property.Value);
				}
			}
		}

		/// <summary>
		/// A null dictionary gives an empty one instead of the base constructor's
		/// ArgumentNullException.
		/// </summary>
		public VFJsonDictionary(IDictionary<string, object> dictionary) : base(dictionary ?? new Dictionary<string, object>())
		{
		}

		/// <summary>A missing key reads as null.</summary>
		public new object this[string key] {
			get {
				object value;
				TryGetValue(key, out value);
				return value;
			}
			set { base[key] = value; }
		}

		public object this[Enum key] {
			get { return this[key.ToString()]; }
			set { this[key.ToString()] = value; }
		}

		public void Add(Enum key, object value)
		{
			Add(key.ToString(), value);
		}

		public bool ContainsKey(Enum key)
		{
			return ContainsKey(key.ToString());
		}

		public bool Remove(Enum key)
		{
			return Remove(key.ToString());
		}

		/// <summary>
		/// Keys in ascending order, by number when both keys are numbers.
		/// </summary>
		public IList<string> SortedKeys {
			get {
				var list = Keys.ToList();
				list.Sort(CompareKey);
				return list;
			}
		}

		public string Json {
			get { return ToJson(this); }
		}

		public override string ToString()
		{
			return Json;
		}

		#region getters
		public string GetString(object key, string defaultValue = null)
		{
			var value = Find(key);
			return value == null ? defaultValue : AsString(value);
		}

		public int GetInt(object key, int defaultValue = 0)
		{
			// Goes through double, so the string "12.7" reads as 12 after truncation and true
			// reads as 1.
			return Convert(key, defaultValue, (value) => (int)AsDouble(value));
		}

		public long GetLong(object key, long defaultValue = 0)
		{
			// A stored long is unboxed directly, which keeps values above 2^53 exact; a round trip
			// through double would round them.
			return Convert(key, defaultValue, (value) => value is long ? (long)value : (long)AsDouble(value));
		}

		public float GetFloat(object key, float defaultValue = 0f)
		{
			return Convert(key, defaultValue, (value) => (float)AsDouble(value));
		}

		public double GetDouble(object key, double defaultValue = 0d)
		{
			return Convert(key, defaultValue, AsDouble);
		}

		public bool GetBool(object key, bool defaultValue = false)
		{
			return Convert(key, defaultValue, AsBool);
		}

		/// <summary>Returns null when the value is missing or not an object.</summary>
		public VFJsonDictionary GetJsonDic(object key)
		{
			return Find(key) as VFJsonDictionary;
		}

		/// <summary>Returns null when the value is missing or not an array.</summary>
		public VFJsonArray GetJsonArray(object key)
		{
			return Find(key) as VFJsonArray;
		}

		/// <summary>The value as JSON text, or null when it is missing.</summary>
		public string GetJson(object key)
		{
			var value = Find(key);
			return value == null ? null : ToJson(value);
		}
		#endregion

		private object Find(object key)
		{
			object value;
			if (key == null || !TryGetValue(key.ToString(), out value)) {
				return null;
			}
			return value;
		}

		private T Convert<T>(object key, T defaultValue, Func<object, T> convert)
		{
			var value = Find(key);
			if (value == null) {
				return defaultValue;
			}
			// Only conversion failures fall back to the default; any other exception still
			// propagates. For example, GetInt on "abc" gets a FormatException from double.Parse
			// and returns defaultValue.
			try {
				return convert(value);
			} catch (FormatException) {
				return defaultValue;
			} catch (InvalidCastException) {
				return defaultValue;
			} catch (OverflowException) {
				return defaultValue;
			}
		}

		#region conversion shared with VFJsonArray
		internal static string AsString(object value)
		{
			if (value is string) {
				return (string)value;
			}
			if (value is bool) {
				return (bool)value ? "true" : "false";
			}
			if (value is VFJsonDictionary || value is VFJsonArray) {
				return ToJson(value);
			}
			if (value is System.Collections.IList) {
				return string.Join(",", ((System.Collections.IList)value).Cast<object>().Select(AsString));
			}
			// Numbers use the invariant culture, so 1.5 gives "1.5" whatever the device locale.
			if (value is IFormattable) {
				return ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
			}
			return value.ToString();
		}

		internal static double AsDouble(object value)
		{
			if (value is string) {
				return double.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (value is bool) {
				return (bool)value ? 1 : 0;
			}
			// Covers the boxed int, long and double values made by FromElement. A nested
			// dictionary or array is not IConvertible and throws InvalidCastException, which
			// Convert turns into the default.
			return System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static bool AsBool(object value)
		{
			if (value is bool) {
				return (bool)value;
			}
			if (value is string) {
				var text = (string)value;
				// Matches "true" in any letter case first, then passes other text to
				// VFStringUtil.ToBool.
				return text.ToLowerInvariant() == "true" || VFStringUtil.ToBool(text);
			}
			return AsDouble(value) != 0;
		}

		internal static object FromElement(JsonElement element)
		{
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				var dic = new VFJsonDictionary();
				foreach (var property in element.EnumerateObject()) {
					dic[property.Name] = FromElement(property.Value);
				}
				return dic;
			case JsonValueKind.Array:
				var array = new VFJsonArray();
				foreach (var item in element.EnumerateArray()) {
					array.Add(FromElement(item));
				}
				return array;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				int intValue;
				long longValue;
				// Numbers take the narrowest fitting type: 42 becomes int, 3000000000 becomes
				// long, and 1.5 becomes double. This is the int, long or double mix the getters
				// convert from.
				if (element.TryGetInt32(out intValue)) {
					return intValue;
				}
				if (element.TryGetInt64(out longValue)) {
					return longValue;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				// JSON null becomes null, which the getters treat the same as a missing key.
				return null;
			}
		}

		private static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions {
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};

		internal static string ToJson(object value)
		{
			// Serializing with the runtime type writes a VFJsonDictionary as an object and a
			// VFJsonArray as an array, with their nested values written by their own types.
			return JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType(), WriteOptions);
		}
		#endregion

		private static int CompareKey(string x, string y)
		{
			long xNumber, yNumber;
			// Numeric order applies only when both keys parse as long, so "2" sorts before "10".
			// Otherwise ordinal order applies, which puts "10" before "2a".
			if (long.TryParse(x, out xNumber) && long.TryParse(y, out yNumber)) {
				return xNumber.CompareTo(yNumber);
			}
			return string.CompareOrdinal(x, y);
		}
	}
}
