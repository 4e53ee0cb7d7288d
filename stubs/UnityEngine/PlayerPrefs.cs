// Stand-in for UnityEngine.PlayerPrefs (Unity can't run here): key/value storage kept in one file,
// PlayerPrefs.txt in Host.PrefsFolder (by default a folder under the user's local application data),
// written through at every change so it outlives the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static string folder;
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(folder, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					Load(Path.Combine(string.IsNullOrEmpty(root) ? Path.GetTempPath() : root, "PlayerPrefsStandIn"));
				}
				return values;
			}
		}

		internal static void Load(string newFolder)
		{
			folder = newFolder;
			values = new Dictionary<string, string>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 2) values[Unescape(parts[0])] = Unescape(parts[1]);
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(folder);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in values)
				sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			// Every change rewrites the whole file at once, whereas Unity keeps changes in memory
			// until PlayerPrefs.Save is called or the application quits.
			Save();
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}
	}
}
