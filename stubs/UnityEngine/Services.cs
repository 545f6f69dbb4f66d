// A plain stand-in for the Unity engine: Time, Input, Application, Debug, device settings, PlayerPrefs and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => Engine.deltaTime;
		public static float unscaledDeltaTime => Engine.unscaledDeltaTime;
		public static float time => (float)Engine.time;
		public static float realtimeSinceStartup => (float)Engine.unscaledTime;
		public static int frameCount => Engine.frameCount;
		public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = Math.Max(0f, value); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
	}

	/// Keys come from EngineHost.PressKey: down (and held) in the next frame, up in the frame after.
	public static class Input
	{
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static void Press(KeyCode k) => queued.Add(k);
		internal static void Advance()
		{
			up.Clear(); up.UnionWith(down);
			down.Clear(); down.UnionWith(queued);
			queued.Clear();
		}
		internal static void Reset() { queued.Clear(); down.Clear(); up.Clear(); }
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKey(KeyCode k) => down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
	}

	public static class Application
	{
		public static bool isPlaying => true;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability => EngineHost.Reachability;
		public static SystemLanguage systemLanguage => EngineHost.Language;
		internal static void ResetSettings()
		{
			runInBackground = false; targetFrameRate = -1;
			QualitySettings.Reset();
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
		/// OnApplicationQuit goes to every live behaviour, then the host's loop ends (EngineHost.QuitRequested).
		public static void Quit()
		{
			if (EngineHost.QuitRequested) return;
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (!mb.destroyed && mb.awoken) Engine.Send(mb, "OnApplicationQuit");
			EngineHost.QuitRequested = true;
		}
		public static void OpenURL(string url) => EngineHost.Print("[url] " + url);
	}

	public static class Debug
	{
		static string Text(object m) => m == null ? "Null" : m.ToString();
		public static void Log(object message) => EngineHost.Print(Text(message));
		public static void LogWarning(object message) => EngineHost.Print(Text(message));
		public static void LogError(object message) => EngineHost.Print(Text(message));
	}

	public static class SystemInfo
	{
		/// MB
		public static int systemMemorySize => 4096;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
		public static float dpi => 420f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
		public static int GetQualityLevel() => level;
		public static float shadowDistance { get; set; } = 40f;
		public static int vSyncCount { get; set; } = 1;
		internal static void Reset() { level = 2; shadowDistance = 40f; vSyncCount = 1; }
	}

	/// Kept in a JSON file at EngineHost.PlayerPrefsPath (memory only when null), written through on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		internal static void Forget() { values = null; loadedFrom = null; }
		static Dictionary<string, object> V
		{
			get
			{
				if (values != null && loadedFrom == EngineHost.PlayerPrefsPath) return values;
				values = new Dictionary<string, object>();
				loadedFrom = EngineHost.PlayerPrefsPath;
				if (loadedFrom != null && File.Exists(loadedFrom))
				{
					JsonNode root = JsonNode.Parse(File.ReadAllText(loadedFrom));
					foreach (var kind in new[] { "int", "float", "string" })
						if (root?[kind] is JsonObject o)
							foreach (var kv in o)
								values[kv.Key] = kind == "int" ? kv.Value.GetValue<int>() : kind == "float" ? kv.Value.GetValue<float>() : (object)kv.Value.GetValue<string>();
				}
				return values;
			}
		}
		static void Write()
		{
			if (EngineHost.PlayerPrefsPath == null) return;
			var root = new JsonObject { ["int"] = new JsonObject(), ["float"] = new JsonObject(), ["string"] = new JsonObject() };
			foreach (var kv in V)
				switch (kv.Value)
				{
					case int i: root["int"][kv.Key] = i; break;
					case float f: root["float"][kv.Key] = f; break;
					default: root["string"][kv.Key] = (string)kv.Value; break;
				}
			string dir = Path.GetDirectoryName(Path.GetFullPath(EngineHost.PlayerPrefsPath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(EngineHost.PlayerPrefsPath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
		static void Set(string key, object v) { V[key] = v; Write(); }

		public static int GetInt(string key, int defaultValue = 0) => V.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => V.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => V.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) => V.ContainsKey(key);
		public static void DeleteKey(string key) { if (V.Remove(key)) Write(); }
		public static void DeleteAll() { V.Clear(); Write(); }
		public static void Save() => Write();
	}

	/// Fields as Unity's serializer sees them (public or [SerializeField], no properties), over System.Text.Json.
	public static class JsonUtility
	{
		static JsonSerializerOptions Options(bool pretty) => new JsonSerializerOptions
		{
			IncludeFields = true,
			WriteIndented = pretty,
			IndentSize = 4,
			Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
		};
		static readonly JsonSerializerOptions compact = Options(false), pretty = Options(true);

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

		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : compact);
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			return JsonSerializer.Deserialize(json, type, compact);
		}
		/// Sets only the fields the JSON names.
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
			using JsonDocument doc = JsonDocument.Parse(json);
			var byName = new Dictionary<string, FieldInfo>();
			foreach (FieldInfo f in Fields(objectToOverwrite.GetType())) byName[f.Name] = f;
			foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				if (byName.TryGetValue(p.Name, out FieldInfo f))
					f.SetValue(objectToOverwrite, p.Value.Deserialize(f.FieldType, compact));
		}
	}
}
