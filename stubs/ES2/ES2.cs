// Stands in for Easy Save 2 (Moodkie): ES2.Exists, ES2Writer and ES2Reader over a save file at a full path.
// The file is plain text, one "tag<TAB>type<TAB>value" line per tagged value (bool, int, float or string).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class ES2
{
	public static bool Exists(string path)
	{
		return File.Exists(path);
	}
}

// Collects tagged values; Save() writes them all to the file (creating its folder), keeping other tags already in it.
public class ES2Writer : IDisposable
{
	readonly string path;
	readonly Dictionary<string, string> lines = new Dictionary<string, string>();
	readonly List<string> order = new List<string>();

	ES2Writer(string path)
	{
		this.path = path;
	}

	public static ES2Writer Create(string path)
	{
		return new ES2Writer(path);
	}

	public void Write<T>(T value, string tag)
	{
		string type;
		string text;
		object v = value;
		if (v is bool) { type = "bool"; text = (bool)v ? "True" : "False"; }
		else if (v is int) { type = "int"; text = ((int)v).ToString(CultureInfo.InvariantCulture); }
		else if (v is float) { type = "float"; text = ((float)v).ToString("R", CultureInfo.InvariantCulture); }
		else if (v is string || v == null) { type = "string"; text = v == null ? "" : UnityEngine.PlayerPrefs.Escape((string)v); }
		else throw new NotSupportedException("ES2Writer.Write: type " + typeof(T).Name + " is not supported (tag " + tag + ")");
		if (!lines.ContainsKey(tag)) order.Add(tag);
		lines[tag] = UnityEngine.PlayerPrefs.Escape(tag) + "\t" + type + "\t" + text;
	}

	public void Save()
	{
		List<string> output = new List<string>();
		if (File.Exists(path))
			foreach (string line in File.ReadAllLines(path))
			{
				string tag = UnityEngine.PlayerPrefs.Unescape(line.Split('\t')[0]);
				if (line.Length > 0 && !lines.ContainsKey(tag)) output.Add(line);
			}
		foreach (string tag in order) output.Add(lines[tag]);
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
		File.WriteAllLines(path, output);
	}

	public void Dispose()
	{
	}
}

// Reads the file once; Read<T>(tag) returns the tagged value (an exception when the tag is not in the file, as ES2 does).
public class ES2Reader : IDisposable
{
	readonly string path;
	readonly Dictionary<string, string[]> values = new Dictionary<string, string[]>();

	ES2Reader(string path)
	{
		this.path = path;
		foreach (string line in File.ReadAllLines(path))
		{
			string[] cells = line.Split('\t');
			if (cells.Length < 3) continue;
			values[UnityEngine.PlayerPrefs.Unescape(cells[0])] = cells;
		}
	}

	public static ES2Reader Create(string path)
	{
		return new ES2Reader(path);
	}

	public T Read<T>(string tag)
	{
		string[] cells;
		if (!values.TryGetValue(tag, out cells))
			throw new KeyNotFoundException("ES2Reader.Read: tag " + tag + " is not in " + path);
		string text = cells[2];
		object result;
		if (typeof(T) == typeof(bool)) result = text == "True";
		else if (typeof(T) == typeof(int)) result = int.Parse(text, CultureInfo.InvariantCulture);
		else if (typeof(T) == typeof(float)) result = float.Parse(text, CultureInfo.InvariantCulture);
		else if (typeof(T) == typeof(string)) result = UnityEngine.PlayerPrefs.Unescape(text);
		else throw new NotSupportedException("ES2Reader.Read: type " + typeof(T).Name + " is not supported (tag " + tag + ")");
		return (T)result;
	}

	public void Dispose()
	{
	}
}
