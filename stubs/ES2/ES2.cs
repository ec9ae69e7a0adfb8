// Stand-in for Easy Save 2's ES2 class (own code, written from the game's calls).
// Keys are "name.txt?tag=x&savelocation=file|playerprefs" (parts in any order, default location file).
// An entry is one JSON object of tags: in PlayerPrefs under "name.txt", or in the file
// Application.persistentDataPath/name.txt. A Texture2D is stored by its name.
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES2
{
	public static bool Exists(string key)
	{
		ES2Key k = ES2Key.Parse(key);
		JObject entry = k.Read();
		return entry != null && (k.tag == null || entry[k.tag] != null);
	}

	public static void Save<T>(T value, string key) { SaveToken(ToToken(value), key); }

	public static void Save<T>(T[] value, string key)
	{
		JArray array = new JArray();
		foreach (T item in value) array.Add(ToToken(item));
		SaveToken(array, key);
	}

	public static void Save<T>(T[,] value, string key)
	{
		JArray rows = new JArray();
		for (int i = 0; i < value.GetLength(0); i++) {
			JArray row = new JArray();
			for (int j = 0; j < value.GetLength(1); j++) row.Add(ToToken(value[i, j]));
			rows.Add(row);
		}
		SaveToken(rows, key);
	}

	public static void Save<T>(List<T> value, string key) { Save(value.ToArray(), key); }

	/// The bytes (UTF-8 JSON in this format) become the whole entry.
	public static void SaveRaw(byte[] bytes, string key)
	{
		ES2Key k = ES2Key.Parse(key);
		k.Write(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
	}

	public static T Load<T>(string key) { return FromToken<T>(LoadToken(key)); }

	public static T[] LoadArray<T>(string key)
	{
		JArray array = (JArray)LoadToken(key);
		T[] result = new T[array.Count];
		for (int i = 0; i < array.Count; i++) result[i] = FromToken<T>(array[i]);
		return result;
	}

	public static T[,] Load2DArray<T>(string key)
	{
		JArray rows = (JArray)LoadToken(key);
		int width = rows.Count == 0 ? 0 : ((JArray)rows[0]).Count;
		T[,] result = new T[rows.Count, width];
		for (int i = 0; i < rows.Count; i++)
			for (int j = 0; j < width; j++) result[i, j] = FromToken<T>(rows[i][j]);
		return result;
	}

	public static List<T> LoadList<T>(string key) { return new List<T>(LoadArray<T>(key)); }

	/// With a tag, removes that tag from the entry; without, removes the whole entry.
	public static void Delete(string key)
	{
		ES2Key k = ES2Key.Parse(key);
		if (k.tag == null) { k.Remove(); return; }
		JObject entry = k.Read();
		if (entry != null && entry.Remove(k.tag)) k.Write(entry.ToString(Formatting.None));
	}

	static void SaveToken(JToken token, string key)
	{
		ES2Key k = ES2Key.Parse(key);
		JObject entry = k.Read() ?? new JObject();
		entry[k.NeedTag()] = token;
		k.Write(entry.ToString(Formatting.None));
	}

	static JToken LoadToken(string key)
	{
		ES2Key k = ES2Key.Parse(key);
		JObject entry = k.Read();
		if (entry == null)
			throw new FileNotFoundException("ES2: no entry '" + k.name + "' (savelocation=" + k.location + ")");
		JToken token = entry[k.NeedTag()];
		if (token == null)
			throw new KeyNotFoundException("ES2: entry '" + k.name + "' has no tag '" + k.tag + "'");
		return token;
	}

	static JToken ToToken(object value)
	{
		if (value == null) return JValue.CreateNull();
		if (value is Texture2D) return new JValue(((Texture2D)value).name);
		return JToken.FromObject(value);
	}

	static T FromToken<T>(JToken token)
	{
		if (typeof(T) == typeof(Texture2D)) {
			if (token.Type == JTokenType.Null) return default(T);
			Texture2D texture = new Texture2D(1, 1);
			texture.name = (string)token;
			return (T)(object)texture;
		}
		return token.ToObject<T>();
	}
}
