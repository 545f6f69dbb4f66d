// A plain stand-in for the Unity engine: Time, Input, Application, Debug, device settings, PlayerPrefs and JsonUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	/// Every frame is EngineHost.FrameTime long.
	public static class Time
	{
		public static float deltaTime => EngineHost.FrameTime;
		public static float time => (float)Engine.time;
	}

	public enum KeyCode { Escape = 27 }

	/// Keys come from EngineHost.PressKey: released (GetKeyUp) in the next frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static void Press(KeyCode k) => pressed.Add(k);
		internal static void Advance()
		{
			up.Clear(); up.UnionWith(pressed);
			pressed.Clear();
		}
		internal static void Reset() { pressed.Clear(); up.Clear(); }
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { English, French, German, Hungarian, Italian, Polish, Portuguese, Spanish }

	public static class Application
	{
		/// <summary>
		/// Always true in this stub; in Unity it is false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying => true;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability => EngineHost.Reachability;
		/// The device's language: the machine's (its UI culture), English where the enum has none.
		public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
		{
			"fr" => SystemLanguage.French, "de" => SystemLanguage.German, "hu" => SystemLanguage.Hungarian, "it" => SystemLanguage.Italian,
			"pl" => SystemLanguage.Polish, "pt" => SystemLanguage.Portuguese, "es" => SystemLanguage.Spanish, _ => SystemLanguage.English,
		};
		internal static void ResetSettings() => targetFrameRate = -1;
		/// OnApplicationQuit goes to every live behaviour, then the host's loop ends (EngineHost.QuitRequested).
		public static void Quit()
		{
			if (EngineHost.QuitRequested) return;
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (!mb.destroyed && mb.awoken) Engine.Send(mb, "OnApplicationQuit");
			EngineHost.QuitRequested = true;
		}
		/// <summary>
		/// Only prints the URL tagged "[url]", where Unity opens it; the settings test looks for
		/// that line.
		/// </summary>
		public static void OpenURL(string url) => EngineHost.Print("[url] " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => EngineHost.Print(message == null ? "Null" : message.ToString());
	}

	public static class SystemInfo
	{
		/// The machine's memory in MB
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed portrait size and density, unlike Unity, where Screen reports the device's
		/// display.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
		public static float dpi => 420f;
	}

	/// Nothing is drawn: the settings are taken and have no effect.
	public static class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
		public static float shadowDistance { get; set; }
		public static int vSyncCount { get; set; }
	}

	/// Kept in a JSON file at EngineHost.PlayerPrefsPath (memory only when null), written through on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		internal static void Forget() { values = null; loadedFrom = null; }
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null && loadedFrom == EngineHost.PlayerPrefsPath) return values;
				values = new Dictionary<string, object>();
				loadedFrom = EngineHost.PlayerPrefsPath;
				if (loadedFrom != null && File.Exists(loadedFrom))
				{
					JsonNode root = JsonNode.Parse(File.ReadAllText(loadedFrom));
					foreach (var kind in new[] { "int", "string" })
						if (root?[kind] is JsonObject o)
							foreach (var kv in o)
								values[kv.Key] = kind == "int" ? kv.Value.GetValue<int>() : (object)kv.Value.GetValue<string>();
				}
				return values;
			}
		}
		static void Write()
		{
			if (EngineHost.PlayerPrefsPath == null) return;
			var root = new JsonObject { ["int"] = new JsonObject(), ["string"] = new JsonObject() };
			foreach (var kv in Values)
				if (kv.Value is int i) root["int"][kv.Key] = i;
				else root["string"][kv.Key] = (string)kv.Value;
			string dir = Path.GetDirectoryName(Path.GetFullPath(EngineHost.PlayerPrefsPath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(EngineHost.PlayerPrefsPath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
		static void Set(string key, object v) { Values[key] = v; Write(); }

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
	}

	/// Fields as Unity's serializer sees them (public, no properties), over System.Text.Json.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
		};

		static void FieldsOnly(JsonTypeInfo ti)
		{
			if (ti.Kind != JsonTypeInfoKind.Object) return;
			ti.Properties.Clear();
			foreach (FieldInfo f in Fields(ti.Type))
			{
				JsonPropertyInfo p = ti.CreateJsonPropertyInfo(f.FieldType, f.Name);
				p.Get = o => f.GetValue(o);
				p.Set = (o, v) => f.SetValue(o, v);
				ti.Properties.Add(p);
			}
		}
		static IEnumerable<FieldInfo> Fields(Type t)
		{
			foreach (FieldInfo f in Engine.SerializedFields(t))
			{
				Type ft = f.FieldType, et = ft.IsArray || Engine.IsList(ft) ? Engine.ElementType(ft) : ft;
				if (!typeof(Object).IsAssignableFrom(et)) yield return f;   // Unity writes object references as ids; left out here
			}
		}

		public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, options);
	}
}
