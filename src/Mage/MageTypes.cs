/*
 * Shared enums and stateless static helpers for app settings. They map the running platform to
 * MageAppPlatform and name per-platform assets from it. Loading from Resources throws instead of
 * returning null. Version strings become Version objects and packed integer codes, and there are
 * small dictionary and log-line helpers. Only platform reads the engine, through
 * Application.platform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MageAppType { free, freemium, paid }

/// <summary>The UI languages; UISettings.langCount must equal their number.</summary>
public enum MageAppUILang { en, ru, ja, fr, es, it, pt, de, zh, ko, tr, id, msMY, zh_tw, ar, nl, pl, sv, th }

public enum MageAppUIViewMode { InAppView, BuyFullVersionView }

public enum MageAppPlatform { Unknown, Android, iOS }

/// <summary>Store countries that change which languages the menu offers.</summary>
public enum MageAppCountryCode { none, CN, TW }

namespace Mage.Effects
{
	[Serializable]
	public class FadingParams { }

	[Serializable]
	public class BackScreenParams { }
}

namespace Mage
{
	public static class PrjSettings
	{
		[Serializable]
		public class PrjPlatformSettings { }

		/// <summary>"AppSettings" gives "AppSettingsAndroid" on Android.</summary>
		public static string GetAssetNameToActivePlatform(string name)
		{
			// Any platform other than Android and iPhone appends "Unknown", so "AppSettings" gives
			// "AppSettingsUnknown".
			return name + MgUnityHelper.platform.ConvertToString();
		}
	}

	public static class MgUnityHelper
	{
		public static MageAppPlatform platform
		{
			get
			{
				switch (Application.platform)
				{
					case RuntimePlatform.Android: return MageAppPlatform.Android;
					case RuntimePlatform.IPhonePlayer: return MageAppPlatform.iOS;
					default: return MageAppPlatform.Unknown;
				}
			}
		}

		/// <summary>Loads subPath + name from Resources and throws when there is no such asset.</summary>
		public static T CreateFromResources<T>(string subPath, string name, string ext) where T : UnityEngine.Object
		{
			// Resources.Load takes a path without an extension, so ext only shows up in the error
			// message.
			T asset = Resources.Load<T>(subPath + name);
			if (asset == null)
				throw new InvalidOperationException("Resources has no " + subPath + name + ext);
			return asset;
		}
	}

	public static class MgCommonUtils
	{
		/// <summary>Four parts, the missing ones 0: "2.1" gives 2.1.0.0.</summary>
		public static Version GetAppVersion(string ver)
		{
			int[] parts = new int[4];
			string[] given = ver.Split('.');
			for (int i = 0; i < given.Length && i < 4; i++)
				parts[i] = int.Parse(given[i]);
			return new Version(parts[0], parts[1], parts[2], parts[3]);
		}

		public static int GetAppBundleCode(Version version)
		{
			return version.Major * 1000000 + version.Minor * 10000 + version.Build * 100 + version.Revision;
		}

		public static int GetAssetBundleCode(Version version)
		{
			return version.Major * 10000 + version.Minor * 100 + version.Build;
		}

		public static string GetAppStoreUriWithoutRef(string appId)
		{
			return "market://details?id=" + appId;
		}
	}

	public static class MgUnityExtension
	{
		/// <summary>Prefixes the clock time, as "[12:30:05] text".</summary>
		public static string AddTime(string text)
		{
			return "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + text;
		}

		public static TValue SafeGet<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue defValue)
		{
			TValue value;
			// A missing key gives defValue and adds nothing to the dictionary.
			return dict.TryGetValue(key, out value) ? value : defValue;
		}

		public static void SafeSet<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
		{
			// Unlike Add, an existing key is overwritten instead of throwing.
			dict[key] = value;
		}

		/// <summary>Gives every value of the key enum an entry; existing ones change only with overwrite.</summary>
		public static Dictionary<TKey, TValue> DefValueForEnumKey<TKey, TValue>(this Dictionary<TKey, TValue> dict, TValue value, bool overwrite) where TKey : struct, Enum
		{
			// Returns the same dictionary so calls can chain; with overwrite false, a key already
			// present keeps its value.
			foreach (TKey key in Enum.GetValues(typeof(TKey)))
				if (overwrite || !dict.ContainsKey(key))
					dict[key] = value;
			return dict;
		}

		public static string ConvertToString(this Enum value)
		{
			return value.ToString();
		}
	}
}
