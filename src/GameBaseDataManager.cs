/*
 * Stores each value as PlayerPrefs text under the key's decimal form, so key 3 is "3". Both
 * readers check IsExistData first, so a key that was never set gives null or default(T) instead of
 * reading the prefs.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

// Saved data in PlayerPrefs keyed by number: numbers as text, other values as XML.
public static class GameBaseDataManager
{
	public static bool IsExistData(int key)
	{
		return PlayerPrefs.HasKey(key.ToString());
	}

	public static string GetData(int key)
	{
		if(!IsExistData(key))
			return null;
		return PlayerPrefs.GetString(key.ToString());
	}

	/// <summary>
	/// With an int argument, C# picks this non-generic overload over SetData&lt;T&gt;, so
	/// SetData(3, 250) stores the text "250" under "3".
	/// </summary>
	public static void SetData(int key, int value)
	{
		PlayerPrefs.SetString(key.ToString(), value.ToString());
	}

	public static void SetData<T>(int key, T value)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using(StringWriter writer = new StringWriter())
		{
			serializer.Serialize(writer, value);
			PlayerPrefs.SetString(key.ToString(), writer.ToString());
		}
	}

	public static T GetData<T>(int key)
	{
		if(!IsExistData(key))
			return default(T);
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using(StringReader reader = new StringReader(PlayerPrefs.GetString(key.ToString())))
		{
			return (T)serializer.Deserialize(reader);
		}
	}
}
