/*
 * Static helpers for reading and writing text. ReadWritableTextFile and WriteTextFile look up
 * names under the persistent data folder, while ReadTextFile and DeleteFile use the path exactly
 * as given.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FileUtils : MonoBehaviour
{
    public FileUtils() 
	{}

	#region File

	static public string ReadTextFile(string FileName) 
	{

		// FileNotFoundException and DirectoryNotFoundException both derive from IOException, so a
		// missing file is logged and returns an empty string.
		try
		{
			StreamReader sr = new StreamReader(FileName);
			string text = sr.ReadToEnd();
			sr.Close();
			return text;
		}
		catch (IOException e)
		{
			Debug.LogError("error reading file: " + FileName);
			Debug.LogError(e.Message);
			return string.Empty;
		}
	}

	static public string ReadTextAsset(string FileName) 
	{
		TextAsset textRes = Resources.Load<TextAsset>(FileName);
		return textRes.text;
	}

	static public string ReadWritableTextFile(string FileName)
	{
		string path = Application.persistentDataPath + "/" + FileName;
		return ReadTextFile(path);
	}
	/// <summary>
	/// Writes the text file.
	/// </summary>
	static public void WriteTextFile(string FileName, string text) 
	{

		// The writer replaces any existing file content rather than appending to it.
		string path = Application.persistentDataPath + "/" + FileName;
		// Write some text to the writable data file

		StreamWriter sw = new StreamWriter(path);
		sw.Write(text);
		sw.Close();
	}

	static public bool DeleteFile(string FileName)
	{
	
		try {
			// Deleting a file that does not exist raises no error, so this still returns true.
			File.Delete (FileName);
			return true;
		} catch (IOException e) {
			Debug.LogError(e.Message);
			return false;
		}
	}
	#endregion

}
