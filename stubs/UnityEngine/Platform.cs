// Stand-in for Unity's platform services (UnityEngine): Application on an Android device,
// PlayerPrefs in memory, Resources and AssetBundles read from files beside the assembly,
// Debug to the console, Unity Analytics and Remote Settings kept in memory, and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, OSXEditor, IPhonePlayer, Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian,
		Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		static string Beside(string folder) { return Path.Combine(AppContext.BaseDirectory, folder); }

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>The current UI culture's English language name, as "Russian" for ru-RU;
		/// SerboCroatian for Serbian, Croatian and Bosnian.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				if (new[] { "sr", "hr", "bs" }.Contains(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName))
					return SystemLanguage.SerboCroatian;
				string language = CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0];
				return Enum.TryParse(language, out SystemLanguage value) ? value : SystemLanguage.Unknown;
			}
		}

		/// <summary>Set by the host, as the device's network would be.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string streamingAssetsPath { get { return Beside("StreamingAssets"); } }
		internal static string resourcesPath { get { return Beside("Resources"); } }

		/// <summary>The addresses opened, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}
	}

	/// <summary>Kept in memory for the run; DeleteAll gives the host a fresh device.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Reads the Resources folder beside the assembly: a .prefab file is a blank
	/// GameObject asset, a .asset file the JSON of a ScriptableObject.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(Application.resourcesPath, path);
			if (typeof(T) == typeof(GameObject) && File.Exists(file + ".prefab"))
				return new GameObject(Path.GetFileName(path), false) as T;
			if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && File.Exists(file + ".asset"))
			{
				T asset = (T)JsonConvert.DeserializeObject(File.ReadAllText(file + ".asset"), typeof(T), UnitySerialization.settings);
				asset.name = Path.GetFileName(path);
				return asset;
			}
			return null;
		}
	}

	/// <summary>Unity's field rules: public fields and [SerializeField] private ones, no properties.</summary>
	class UnitySerialization : DefaultContractResolver
	{
		internal static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new UnitySerialization(),
			Converters = { new StringEnumConverter() },
		};

		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			List<MemberInfo> members = new List<MemberInfo>();
			for (Type t = objectType; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))));
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			property.Readable = property.Writable = true;
			return property;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	/// <summary>A bundle file is a zip archive whose entry paths are its asset names.</summary>
	public class AssetBundle : Object
	{
		string[] assetNames;

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			AssetBundleCreateRequest request = new AssetBundleCreateRequest { isDone = true };
			if (!File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return request;
			}
			using (ZipArchive zip = ZipFile.OpenRead(path))
				request.assetBundle = new AssetBundle { name = Path.GetFileName(path), assetNames = zip.Entries.Select(e => e.FullName).ToArray() };
			return request;
		}

		public string[] GetAllAssetNames() { return assetNames.ToArray(); }

		public T LoadAsset<T>(string name) where T : Object, new()
		{
			if (!assetNames.Contains(name)) return null;
			return new T { name = Path.GetFileNameWithoutExtension(name) };
		}
	}

	/// <summary>Remote Settings: the values the host put there.</summary>
	public static class RemoteSettings
	{
		public static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out string v) ? v : defaultValue;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	/// <summary>Records each custom event with its data, in order, and logs it.</summary>
	public static class Analytics
	{
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> sentEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
		{
			sentEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
			Debug.Log("Analytics: " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
			return AnalyticsResult.Ok;
		}
	}
}
