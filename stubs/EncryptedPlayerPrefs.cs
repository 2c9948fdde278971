// Replacement for the EncryptedPlayerPrefs plug-in: ints by key, saved as plain "key=value" lines to the file that PREFS_FILE names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class EncryptedPlayerPrefs {
	public static string path = Environment.GetEnvironmentVariable("PREFS_FILE") ?? "prefs.txt";
	static Dictionary<string, int> values;

	static Dictionary<string, int> Values {
		get {
			if (values == null) {
				values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return values;
		}
	}

	public static int GetInt(string key, int defaultValue = 0) {
		return Values.TryGetValue(key, out int value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value) {
		Values[key] = value;
	}

	public static bool HasKey(string key) {
		return Values.ContainsKey(key);
	}

	public static void Save() {
		File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
	}
}
