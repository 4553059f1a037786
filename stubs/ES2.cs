// Replacement for the Easy Save 2 plug-in: every value is a "key=value" line of one plain text
// file, so a person can write a save by hand. The host and the tests choose the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public static class ES2 {
	public static string file = "save.txt";

	private static Dictionary<string, string> Read() {
		Dictionary<string, string> values = new Dictionary<string, string>();
		if(File.Exists(file)) {
			foreach(string line in File.ReadAllLines(file)) {
				int split = line.IndexOf('=');
				if(split > 0) values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
			}
		}
		return values;
	}

	public static void Save<T>(T value, string key) {
		Dictionary<string, string> values = Read();
		values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
		File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
	}

	public static T Load<T>(string key) {
		return (T)Convert.ChangeType(Read()[key], typeof(T), CultureInfo.InvariantCulture);
	}

	public static bool Exists(string key) {
		return Read().ContainsKey(key);
	}
}
