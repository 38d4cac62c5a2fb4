using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using SimpleJson;

/// <summary>
/// Json serializable.
/// </summary>
public abstract class JsonSerializable{
	/// <summary>
	/// Converts to json.
	/// </summary>
	/// <returns>The json.</returns>
	public virtual string ToJson(){
		// Virtual so subclasses can write their own layout.
		return SimpleJson.SimpleJson.SerializeObject(this);
	}

	/// <summary>
	/// Parses the json.
	/// </summary>
	/// <returns>The json.</returns>
	/// <param name="text">Text.</param>
	public static object ParseJson(string text){
		try {
			// Returns the raw parsed value (JsonObject, JsonArray or a primitive); only
			// SerializationException is caught, other errors propagate.
			return SimpleJson.SimpleJson.DeserializeObject(text);
		} catch (SerializationException) {
			Debug.LogError("Parse Json Error: " + text);
			return null;
		}
	}

	/// <summary>
	/// Froms the json.
	/// </summary>
	/// <returns><c>true</c>, if json was fromed, <c>false</c> otherwise.</returns>
	/// <param name="text">Text.</param>
	public abstract bool FromJson(string text);

	/// <summary>
	/// Saves the file.
	/// </summary>
	/// <returns><c>true</c>, if file was saved, <c>false</c> otherwise.</returns>
	/// <param name="fileName">File name.</param>
	public bool SaveFile(string fileName){
		string text = ToJson ();
		FileUtils.WriteTextFile (fileName, text);
		// Always true; a failed write throws instead of returning false.
		return true;
	}

	/// <summary>
	/// Loads the file.
	/// </summary>
	/// <returns><c>true</c>, if file was loaded, <c>false</c> otherwise.</returns>
	/// <param name="fileName">File name.</param>
	public bool LoadFile(string fileName){
		// A missing or unreadable file gives an empty string, so FromJson must cope with empty
		// text.
		string text = FileUtils.ReadWritableTextFile (fileName);
		return FromJson (text);
	}

	/// <summary>
	/// Converts object to int.
	/// </summary>
	/// <returns>The int.</returns>
	/// <param name="x">The object.</param>
	/// <param name="defaultValue">Default value.</param>
	public static int AsInt(object x, int defaultValue){
		// Containers are never converted; the default is returned after the debug break.
		if (x is JsonArray || x is JsonObject) {
			Debug.DebugBreak();
			return defaultValue;
		}
		if (x == null) {
			return defaultValue;
		}
		// Non-strings go through ToString, so any number that prints as a whole value in int range
		// parses; anything else gives the default.
		string s = (x is string) ? (string)x : x.ToString();
		int ret = defaultValue;
		if (int.TryParse (s, out ret)) {
			return ret;
		} else {
			return defaultValue;
		}
	}

	/// <summary>
	/// Converts object to bool.
	/// </summary>
	/// <returns>The bool.</returns>
	/// <param name="x">The object.</param>
	/// <param name="defaultValue">Default value.</param>
	public static bool AsBool(object x, bool defaultValue){
		if (x is JsonArray || x is JsonObject) {
			Debug.DebugBreak();
			return defaultValue;
		}
		if (x == null) {
			return defaultValue;
		}
		if (x is bool) {
			return (bool)x;
		}
		// Other numeric types fall through to text parsing, where "1" is not a bool and gives the
		// default.
		if (x is int) {
			return ((int)x) != 0;
		}
		string s = (x is string) ? (string)x : x.ToString();
		bool ret = defaultValue;
		// Accepts "true" or "false" in any case, with surrounding spaces.
		if (bool.TryParse (s, out ret)) {
			return ret;
		} else {
			return defaultValue;
		}
	}

	/// <summary>
	/// Converts object AsInt, with defaultValue = 0
	/// </summary>
	/// <returns>The int.</returns>
	/// <param name="x">The object.</param>
	public static int AsInt(object x){
		return AsInt (x, 0);
	}

	/// <summary>
	/// Converts object to double.
	/// </summary>
	/// <returns>As double.</returns>
	/// <param name="x">The object.</param>
	/// <param name="defaultValue">Default value.</param>
	public static double AsDouble(object x, double defaultValue){
		if (x is JsonArray || x is JsonObject) {
			Debug.DebugBreak();
			return defaultValue;
		}
		if (x == null) {
			return defaultValue;
		}
		string s = (x is string) ? (string)x : x.ToString();
		double ret = defaultValue;
		// Parsing follows the current culture.
		if (double.TryParse (s, out ret)) {
			return ret;
		} else {
			return defaultValue;
		}
	}

	/// <summary>
	/// Converts object AsDouble, with defaultValue = 0
	/// </summary>
	/// <returns>The double.</returns>
	/// <param name="x">The object.</param>
	public static double AsDouble(object x){
		return AsDouble (x, 0.0);
	}

	/// <summary>
	/// Converts object to string.
	/// </summary>
	/// <returns>The string.</returns>
	/// <param name="x">The object.</param>
	/// <param name="defaultValue">Default value.</param>
	public static string AsString(object x, string defaultValue){
		if (x is JsonArray || x is JsonObject) {
			Debug.DebugBreak();
			return defaultValue;
		}
		if (x == null) {
			return defaultValue;
		}
		// Non-strings use ToString; e.g. true becomes "True".
		return (x is string) ? (string)x : x.ToString();
	}

	/// <summary>
	/// Converts object AsString, with defaultValue = String.Empty
	/// </summary>
	/// <returns>As string.</returns>
	/// <param name="x">The object.</param>
	public static string AsString(object x){
		return AsString (x, string.Empty);
	}

	/// <summary>
	/// Converts object to float.
	/// </summary>
	/// <returns>The float.</returns>
	/// <param name="x">The object.</param>
	/// <param name="defaultValue">Default value.</param>
	public static float AsFloat(object x, float defaultValue){
		// Goes through double, so values beyond float range become infinity.
		return (float)AsDouble (x, defaultValue);
	}

	/// <summary>
	/// Converts object as float, with defaultValue = 0.0f
	/// </summary>
	/// <returns>As float.</returns>
	/// <param name="x">The x coordinate.</param>
	public static float AsFloat(object x){
		return AsFloat (x, 0.0f);
	}

	/// <summary>
	/// Converts object to datetime.
	/// </summary>
	/// <returns>The date time.</returns>
	/// <param name="x">The object.</param>
	/// <param name="defaultValue">Default value.</param>
	public static DateTime AsDateTime(object x, DateTime defaultValue){
		DateTime ret;
		// Null fails to parse and gives the default.
		if (DateTime.TryParse (AsString (x), out ret)) {
			return ret;
		} else {
			return defaultValue;
		}
	}
	
	/// <summary>
	/// Gets the member object by the key.
	/// </summary>
	/// <returns>The member.</returns>
	/// <param name="x">The object.</param>
	/// <param name="key">Key.</param>
	public static object ObjMember(object x, string key){
		if (x is JsonObject) {
			JsonObject obj = x as JsonObject;
			// A missing key and a JSON null both give null, so callers cannot tell them apart.
			return obj.ContainsKey (key) ? obj [key] : null;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Iter the json object.
	/// </summary>
	/// <param name="x">The object.</param>
	/// <param name="callback">Callback.</param>
	public static void ObjForEach(object x, ObjectCallback callback){
		// Non-objects, including null, run no callback.
		if (x is JsonObject) {
			JsonObject obj = x as JsonObject;
			foreach(KeyValuePair<string,object> kv in obj){
				callback(kv.Key, kv.Value);
			}
		}
	}

	/// <summary>
	/// Gets the count of array object.
	/// </summary>
	/// <returns>The count.</returns>
	/// <param name="x">The object.</param>
	public static object ArrayCount(object x, int index){
		// The count comes back boxed, or null for a non-array, so callers cast before comparing.
		if (x is JsonArray) {
			JsonArray arr = x as JsonArray;
			return arr.Count;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Gets the array member object by the index.
	/// </summary>
	/// <returns>The member.</returns>
	/// <param name="x">The object.</param>
	/// <param name="index">Index.</param>
	public static object ArrayMember(object x, int index){
		if (x is JsonArray) {
			JsonArray arr = x as JsonArray;
			// Negative or out-of-range indices give null, like a missing key.
			return index >= 0 && index < arr.Count ? arr[index] : null;
		} else {
			return null;
		}
	}
	/// <summary>
	/// Allows for each in a json array.
	/// </summary>
	/// <param name="x">The object.</param>
	/// <param name="callback">Callback.</param>
	public static void ArrayForEach(object x, ArrayCallback callback){
		if (x is JsonArray) {
			JsonArray arr = x as JsonArray;
			// The callback must not change the array while it is walked.
			foreach(object o in arr){
				callback(o);
			}
		}
	}

	public delegate void ObjectCallback(string key, object value);
	public delegate void ArrayCallback(object value);
}
