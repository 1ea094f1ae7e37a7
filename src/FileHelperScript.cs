using System.IO;
using JsonFx.Json;
using System.Collections.Generic;

public class FileHelperScript 
{
	/// <summary>
	/// Constructor of the FileHelperScript Class
	/// </summary>
	public FileHelperScript()
	{
		
	}
	
	/// <summary>
	/// Reads the string from a file and convert into a string, using the full path specified by the user. If this retrieval is
	/// not possible, will return a default empty string
	/// </summary>
	/// <returns>
	/// The string from file.
	/// </returns>
	/// <param name='fileName'>
	/// The full file path.
	/// </param>
	public string ReadStringFromFile(string fileName)
	{
		// Any failure, such as a missing file or denied access, returns an empty string instead of
		// throwing.
		try
		{
			using(StreamReader streamReader = new StreamReader(fileName))
			{
				string jsonString = streamReader.ReadToEnd();
				streamReader.Close();
				return jsonString;
			}
		}
		catch
		{
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Writes a string onto a file path. This function is usually called right after initializing a json file with the
	/// initial input. The use of this function is to save the game by overwriting the json file with a new string containing
	/// updated information.
	/// </summary>
	/// <param name='content'>
	/// The string to be saved to json file
	/// </param>
	/// <param name='fileName'>
	/// The full file path
	/// </param>
	public void WriteStringToFile(string content, string fileName)
	{
		// Save failures are swallowed without notice, so a caller cannot tell whether the file was
		// written.
		try
		{
			// A StreamWriter given just a path creates the file or overwrites it entirely.
			using(StreamWriter streamWriter = new StreamWriter(fileName))
			{
				streamWriter.Write(content);
				streamWriter.Flush();
				streamWriter.Close();
			}
		}
		catch
		{
		
		}
	}
	
	/// <summary>
	/// Reads the json file according to its full path, and converts it into a class object list. For instance, a json file
	/// that contains spriteatlas data will correspondingly be converted into a list containing sprite atlas class object
	/// </summary>
	/// <returns>
	/// The json file list object in a list.
	/// </returns>
	/// <param name='fileName'>
	/// The full file path of the Json object.
	/// </param>
	public List<T> ReadJsonFile<T>(string fileName)
	{
		string jsonString = ReadStringFromFile(fileName);
		
		if (jsonString == null)
			jsonString = string.Empty;
		
		// The result is copied into a new list. An empty string deserializes to null, which gives
		// an empty list.
		List<T> jsonObjectList = new List<T>(JsonReader.Deserialize<T[]>(jsonString) ?? new T[0]);
		return jsonObjectList;
	}
	
	/// <summary>
	/// In the case that the json file happens to be singular instead of a list, this method is called to obtain a singular object
	/// of the type <T> specified by the user
	/// </summary>
	/// <returns>
	/// The json file object in a singular variable of the type {T}
	/// </returns>
	/// <param name='fileName'>
	/// The full file path of the Json object.
	/// </param>
	public T ReadJsonFileSO<T>(string fileName)
	{
		string jsonString = ReadStringFromFile(fileName);
		
		if (jsonString == null)
			jsonString = string.Empty;
		
		// Unlike in ReadJsonFile, the deserialized value is handed back as is, with no list to
		// build.
		T jsonObject = JsonReader.Deserialize<T>(jsonString);
		return jsonObject;
	}
	
	/// <summary>
	/// Writes the json file according to the set of objects that reside in the string. The full file path is used to determine where 
	/// to save the contents of the json to. 
	/// </summary>
	/// <param name='fileName'>
	/// The full file path of the Json object.
	/// </param>
	/// <param name='jsonObjectList'>
	/// The json object list which stores the information that is to be saved to a json file
	/// </param>
	public void WriteJsonFile<T>(string fileName, List<T> jsonObjectList)
	{
		// A null list is written as an empty JSON array, so ReadJsonFile later gets an empty list
		// back.
		if (jsonObjectList == null)
			jsonObjectList = new List<T>();
		
		string jsonString = JsonWriter.Serialize(jsonObjectList);
		WriteStringToFile(jsonString, fileName);
	}
	
	/// <summary>
	/// In the case that the json file should be a singular object instead of a list, call this method instead to write a singular,
	/// class object into the json file
	/// </summary>
	/// <param name='fileName'>
	/// The full file path of the Json object.
	/// </param>
	/// <param name='jsonObject'>
	/// The json object which stores the singular information that is to be saved to a json file
	/// </param>
	public void WriteJsonFileSO<T>(string fileName, T jsonObject)
	{
		// There is no null substitution here, unlike WriteJsonFile.
		string jsonString = JsonWriter.Serialize(jsonObject);
		WriteStringToFile(jsonString, fileName);
	}
}
