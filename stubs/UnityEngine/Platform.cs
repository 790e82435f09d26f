// Stand-in for UnityEngine (plain, no rendering): Resources, PlayerPrefs, Application, Screen, Debug, WWWForm,
// the Android bridge, the touch-screen keyboard, SystemInfo, QualitySettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Platform services are reduced to files and console output: resources load from a folder
	/// beside the program, PlayerPrefs persist as JSON, and browser, Android and log calls print
	/// lines instead of acting.
	/// </summary>
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// A file under root: .xml/.txt → TextAsset, .mat → Material (blank, named after the file), .png → Texture2D.
		public static Object Load(string path)
		{
			string key = Path.Combine(root, path);
			if (loaded.TryGetValue(key, out Object had) && had) return had;
			foreach (string ext in new[] { ".xml", ".txt", ".mat", ".png" })
			{
				string file = Existing(key + ext);
				if (file == null) continue;
				string name = Path.GetFileName(path);
				Object asset;
				if (ext == ".mat") asset = new Material(name);
				else if (ext == ".png")
				{
					var tex = new Texture2D(2, 2);
					if (!tex.LoadImage(File.ReadAllBytes(file))) continue;
					asset = tex;
				}
				else asset = new TextAsset(File.ReadAllText(file));
				asset.name = name;
				loaded[key] = asset;
				return asset;
			}
			return null;
		}

		// Unity's resource paths ignore case.
		static string Existing(string file)
		{
			if (File.Exists(file)) return file;
			string dir = Path.GetDirectoryName(file);
			if (!Directory.Exists(dir)) return null;
			return Directory.EnumerateFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), Path.GetFileName(file), StringComparison.OrdinalIgnoreCase));
		}
	}

	// Kept in <persistentDataPath>/PlayerPrefs.json, written at each change.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string storePath;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Prefs
		{
			get
			{
				if (store == null || storePath != FilePath)
				{
					storePath = FilePath;
					store = File.Exists(storePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(storePath)) : new Store();
				}
				return store;
			}
		}

		static void Forget(string key)
		{
			Prefs.ints.Remove(key); Prefs.strings.Remove(key);
		}

		public static bool HasKey(string key) { return Prefs.ints.ContainsKey(key) || Prefs.strings.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Forget(key); Prefs.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { Forget(key); Prefs.strings[key] = value; Save(); }
		public static void DeleteKey(string key) { Forget(key); Save(); }

		public static void Save()
		{
			Store s = Prefs;
			Directory.CreateDirectory(Path.GetDirectoryName(storePath));
			File.WriteAllText(storePath, JsonSerializer.Serialize(s, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	public class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "NailDesignData"), madePath;

		// Settable by the host (--data DIR); the folder exists, as on a device.
		public static string persistentDataPath
		{
			get
			{
				if (madePath != dataPath) { Directory.CreateDirectory(dataPath); madePath = dataPath; }
				return dataPath;
			}
			set { dataPath = value; }
		}
		internal static int pendingLevel = -1;

		/// <summary>
		/// Only prints the URL; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		// The level loads at the end of the frame (Player.Frame).
		public static AsyncOperation LoadLevelAsync(int index)
		{
			pendingLevel = index;
			return new AsyncOperation();
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize = 4096;
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Errors print exactly like Log messages here, with no separate error level as Unity's
		/// console has.
		/// </summary>
		public static void LogError(object message) { Log(message); }
	}

	public class WWWForm
	{
		public readonly Dictionary<string, byte[]> binaryData = new Dictionary<string, byte[]>();

		/// <summary>
		/// The field is dropped: this stub keeps only binary data, while Unity's form sends text
		/// fields too.
		/// </summary>
		public void AddField(string fieldName, string value) { }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { binaryData[fieldName] = contents; }
	}

	// The Android side: a call is printed as `Android: <method> <args>`.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine(string.Join(" ", new[] { "Android:", methodName }.Concat(args.Select(a => a == null ? "null" : a.ToString()))));
		}

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(fieldName);
			// Any other type gives its default value, whereas Unity reads the Java static field.
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	// The one on-screen keyboard; the host types into `current`.
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public string text;
		public bool done;
		bool _active;

		public bool active
		{
			get { return _active; }
			set { _active = value; if (!value && current == this) current = null; }
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
			bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			current = new TouchScreenKeyboard { text = text, _active = true };
			return current;
		}
	}
}
