/*
 * Exercises the JSON helpers of JsonSerializable, the Setting class built on them and the
 * FileUtils text-file calls. Values are read back only through the static accessors, which the
 * tests expect to give null or a default for a missing, null or wrongly typed value instead of
 * throwing. Tests that touch settings.txt or saved files first call Play.Launch, which points
 * Application.persistentDataPath at a new temporary folder with its own settings file, so no test
 * sees another's files.
 */
using System.Collections.Generic;
using System.IO;
using SimpleJson;
using UnityEngine;
using Xunit;

public class JsonFileTests
{
	/// <summary>
	/// FromJson keeps the parsed tree in Parsed so the load test can read it back, and reports
	/// failure when parsing gives null.
	/// </summary>
	class Record : JsonSerializable
	{
		public string Name = "disc";
		public int Count { get; set; } = 3;
		public List<int> Sizes = new List<int> { 1, 2 };
		public object Parsed;

		public override bool FromJson (string text)
		{
			Parsed = ParseJson (text);
			return Parsed != null;
		}
	}

	[Fact]
	public void Json_WritesParsesWalksSavesAndLoads ()
	{
		Play.Launch ();
		Record record = new Record ();
		object json = JsonSerializable.ParseJson (record.ToJson ());
		Assert.Equal ("disc", JsonSerializable.AsString (JsonSerializable.ObjMember (json, "Name")));
		Assert.Equal (3, JsonSerializable.AsInt (JsonSerializable.ObjMember (json, "Count")));
		object sizes = JsonSerializable.ObjMember (json, "Sizes");
		Assert.Equal (2, JsonSerializable.ArrayCount (sizes, 0));
		Assert.Equal (2, JsonSerializable.AsInt (JsonSerializable.ArrayMember (sizes, 1)));
		List<string> keys = new List<string> ();
		JsonSerializable.ObjForEach (json, (key, value) => keys.Add (key));
		// Keys are expected with the property Count first, then the fields in order, and Parsed,
		// still null here, is written as a key too.
		Assert.Equal (new[] { "Count", "Name", "Sizes", "Parsed" }, keys);
		int sum = 0;
		// Sizes holds 1 and 2, so visiting each element once gives 1 + 2 = 3.
		JsonSerializable.ArrayForEach (sizes, value => sum += JsonSerializable.AsInt (value));
		Assert.Equal (3, sum);

		Assert.True (record.SaveFile ("record.txt"));
		Record loaded = new Record ();
		// Only FromJson sets Parsed, so reading Name from it shows that LoadFile parsed what
		// SaveFile wrote.
		Assert.True (loaded.LoadFile ("record.txt"));
		Assert.Equal ("disc", JsonSerializable.AsString (JsonSerializable.ObjMember (loaded.Parsed, "Name")));
	}

	[Fact]
	public void Json_ConversionsTakeTheirBranches ()
	{
		JsonObject obj = new JsonObject ();
		JsonArray arr = new JsonArray ();
		// Containers and null give the default.
		Assert.Equal (7, JsonSerializable.AsInt (obj, 7));
		Assert.Equal (7, JsonSerializable.AsInt (null, 7));
		Assert.True (JsonSerializable.AsBool (arr, true));
		Assert.False (JsonSerializable.AsBool (null, false));
		Assert.Equal (1.5, JsonSerializable.AsDouble (obj, 1.5));
		Assert.Equal ("d", JsonSerializable.AsString (arr, "d"));
		Assert.Equal ("", JsonSerializable.AsString (null));
		Assert.Equal (0f, JsonSerializable.AsFloat (obj));
		// Strings and other values.
		Assert.Equal (42, JsonSerializable.AsInt ("42"));
		Assert.Equal (5, JsonSerializable.AsInt (5L));
		// A string with a fraction is not taken as an int and falls to the default 0, while
		// AsDouble below parses "2.5".
		Assert.Equal (0, JsonSerializable.AsInt ("4.5"));
		// Bool text is expected to ignore case and surrounding spaces, and a nonzero number counts
		// as true.
		Assert.True (JsonSerializable.AsBool (" TRUE ", false));
		Assert.True (JsonSerializable.AsBool (1, false));
		Assert.False (JsonSerializable.AsBool (0, true));
		Assert.True (JsonSerializable.AsBool ("1", true));
		Assert.True (JsonSerializable.AsBool (true, false));
		Assert.Equal (2.5, JsonSerializable.AsDouble ("2.5"));
		Assert.Equal (-1.0, JsonSerializable.AsDouble ("x", -1.0));
		Assert.Equal (0.25f, JsonSerializable.AsFloat (0.25));
		Assert.Equal ("True", JsonSerializable.AsString (true));
		Assert.Equal (new System.DateTime (1985, 1, 1), JsonSerializable.AsDateTime ("1985-01-01", System.DateTime.MinValue));
		Assert.Equal (System.DateTime.MinValue, JsonSerializable.AsDateTime (null, System.DateTime.MinValue));
	}

	[Fact]
	public void Json_MembersOutOfRangeAndBadTextGiveNull ()
	{
		// A JSON null comes back from ObjMember just like a missing key, so the two can't be told
		// apart through it.
		object json = JsonSerializable.ParseJson ("{\"a\":[1,null],\"b\":null}");
		Assert.Null (JsonSerializable.ObjMember (json, "missing"));
		Assert.Null (JsonSerializable.ObjMember (json, "b"));
		Assert.Null (JsonSerializable.ObjMember ("text", "a"));
		object arr = JsonSerializable.ObjMember (json, "a");
		// -1 and 2 both lie outside the two-element array; indexing an object instead of an array
		// gives null too.
		Assert.Null (JsonSerializable.ArrayMember (arr, -1));
		Assert.Null (JsonSerializable.ArrayMember (arr, 2));
		Assert.Null (JsonSerializable.ArrayMember (json, 0));
		// ArrayCount of a non-array gives null rather than the default 0 passed in.
		Assert.Null (JsonSerializable.ArrayCount (json, 0));
		int calls = 0;
		JsonSerializable.ObjForEach (arr, (key, value) => calls++);
		JsonSerializable.ArrayForEach (json, value => calls++);
		Assert.Equal (0, calls);
		Assert.Null (JsonSerializable.ParseJson ("{not json"));
		Assert.Null (JsonSerializable.ParseJson (""));
	}

	[Fact]
	public void Setting_SavedToSettingsFileAndLoadedBack ()
	{
		string dataPath = Play.Launch ();
		Setting setting = new Setting ();
		setting.SoundEnabled = false;
		// The file already holds the new value right after the property is set, with no save call.
		Assert.Contains ("\"SoundEnabled\":false", File.ReadAllText (Path.Combine (dataPath, "settings.txt")));
		Setting loaded = new Setting ();
		Assert.True (loaded.Load ());
		Assert.False (loaded.SoundEnabled);
		Assert.True (loaded.MusicEnabled);
	}

	[Fact]
	public void Files_WriteReadDeleteAndTextAssets ()
	{
		string dataPath = Path.Combine (Path.GetTempPath (), "game-files-" + System.Guid.NewGuid ().ToString ("N"));
		// No Launch here: assigning persistentDataPath is expected to create the folder.
		Application.persistentDataPath = dataPath;
		Assert.True (Directory.Exists (Application.persistentDataPath));
		FileUtils.WriteTextFile ("note.txt", "first");
		FileUtils.WriteTextFile ("note.txt", "second");
		Assert.Equal ("second", FileUtils.ReadWritableTextFile ("note.txt"));
		string path = Path.Combine (dataPath, "note.txt");
		Assert.Equal ("second", FileUtils.ReadTextFile (path));
		Assert.True (FileUtils.DeleteFile (path));
		Assert.False (File.Exists (path));
		// Reading a deleted or missing file gives an empty string instead of throwing.
		Assert.Equal ("", FileUtils.ReadTextFile (path));
		Assert.Equal ("", FileUtils.ReadWritableTextFile ("missing.txt"));

		string assets = Path.Combine (System.AppContext.BaseDirectory, "Resources", "texts");
		Directory.CreateDirectory (assets);
		File.WriteAllText (Path.Combine (assets, "hello.txt"), "hello asset");
		// Text assets are found under Resources beside the test binary, by a path without the .txt
		// extension.
		Assert.Equal ("hello asset", FileUtils.ReadTextAsset ("texts/hello"));
	}
}
