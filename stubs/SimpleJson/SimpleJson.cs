// Replacement for the SimpleJson library: SimpleJson.SimpleJson, JsonObject and JsonArray, handing
// the parsing and writing to System.Text.Json.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json;

namespace SimpleJson
{
	/// <summary>
	/// A parsed JSON object.
	/// </summary>
	public class JsonObject : Dictionary<string, object>
	{
	}

	/// <summary>
	/// A parsed JSON array.
	/// </summary>
	public class JsonArray : List<object>
	{
	}

	public static class SimpleJson
	{
		private static JsonSerializerOptions m_options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// Writes the object's public properties and fields.
		/// </summary>
		public static string SerializeObject (object json)
		{
			return json == null ? "null" : JsonSerializer.Serialize (json, json.GetType (), m_options);
		}

		/// <summary>
		/// Gives a JsonObject, JsonArray, string, long or double, bool or null; text that is not
		/// JSON throws SerializationException.
		/// </summary>
		public static object DeserializeObject (string json)
		{
			try {
				using (JsonDocument document = JsonDocument.Parse (json)) {
					return ToObject (document.RootElement);
				}
			} catch (JsonException e) {
				throw new SerializationException (e.Message, e);
			}
		}

		private static object ToObject (JsonElement element)
		{
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				JsonObject obj = new JsonObject ();
				foreach (JsonProperty property in element.EnumerateObject ()) {
					obj [property.Name] = ToObject (property.Value);
				}
				return obj;
			case JsonValueKind.Array:
				JsonArray array = new JsonArray ();
				foreach (JsonElement item in element.EnumerateArray ()) {
					array.Add (ToObject (item));
				}
				return array;
			case JsonValueKind.String:
				return element.GetString ();
			case JsonValueKind.Number:
				long whole;
				return element.TryGetInt64 (out whole) ? (object)whole : element.GetDouble ();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
