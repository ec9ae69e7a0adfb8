// Stand-in for Easy Save 2's key syntax and storage (own code): one parsed key and the entry it names.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

class ES2Key
{
	public string name;
	public string tag;
	public string location = "file";

	public static ES2Key Parse(string key)
	{
		ES2Key k = new ES2Key();
		int q = key.IndexOf('?');
		k.name = q < 0 ? key : key.Substring(0, q);
		if (q >= 0) {
			foreach (string part in key.Substring(q + 1).Split('&')) {
				int eq = part.IndexOf('=');
				if (eq < 0) continue;
				string field = part.Substring(0, eq), value = part.Substring(eq + 1);
				if (field == "tag") k.tag = value;
				else if (field == "savelocation") k.location = value;
			}
		}
		return k;
	}

	public string NeedTag()
	{
		if (tag == null) throw new ArgumentException("ES2: key '" + name + "' has no tag");
		return tag;
	}

	/// <summary>
	/// Memory and resources locations are files here, unlike in Easy Save.
	/// </summary>
	bool InPrefs { get { return location == "playerprefs"; } }

	string FilePath { get { return Path.Combine(Application.persistentDataPath, name); } }

	/// The entry's JSON object, or null when there is no entry.
	public JObject Read()
	{
		string text = null;
		if (InPrefs) {
			if (PlayerPrefs.HasKey(name)) text = PlayerPrefs.GetString(name);
		} else if (File.Exists(FilePath)) {
			text = File.ReadAllText(FilePath);
		}
		return text == null ? null : JObject.Parse(text);
	}

	public void Write(string json)
	{
		if (InPrefs) {
			PlayerPrefs.SetString(name, json);
		} else {
			string folder = Path.GetDirectoryName(FilePath);
			if (folder != "") Directory.CreateDirectory(folder);
			File.WriteAllText(FilePath, json);
		}
	}

	public void Remove()
	{
		if (InPrefs) PlayerPrefs.DeleteKey(name);
		else if (File.Exists(FilePath)) File.Delete(FilePath);
	}
}
