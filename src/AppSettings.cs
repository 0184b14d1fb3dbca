/*
 * Holds the app-wide configuration as one FullInspector-serialized ScriptableObject. It is loaded
 * lazily as a singleton from Resources under a platform-specific asset name, and an empty
 * in-memory instance is created if loading throws. The nested AppInformation keeps most
 * per-edition data (product name, bundle version, short bundle ids, prefixes, Google keys, split
 * binary) in dictionaries keyed by MageAppType. Its properties read and write only the entry for
 * the active edition, and bundle identifiers are built from a prefix plus a short id. The other
 * nested classes group scene indices, analytics keys, IAP view modes and prefab maps, UI language
 * and resource paths, and effect defaults, while the capitalized obsolete properties return the
 * lowercase fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using FullInspector;

using Mage;
using Mage.Effects;

/// <summary>
/// InspectorCategory groups the members and their fractional InspectorOrder values sort them, so
/// sections interleave; for example fireBaseSettings (21.211) is shown before appMetrikaSettings
/// (21.2112).
/// </summary>
public class AppSettings : BaseScriptableObject<FullSerializerSerializer>
{
	#region Private Fields: Text Assets / App Settings
	[ShowInInspector, InspectorHeader("Параметры Application"),
		InspectorOrder( 1f),
		InspectorMargin(16), InspectorCategory("App Info")
	]
	public AppInformation appInfo;

	private const string appConfigFolderPath = "Assets/AppConfig/";
	private const string assetName = "AppSettings";
	private const string subPath = "Settings/";

	static private string assetNameSuffix { get { return PrjSettings.GetAssetNameToActivePlatform(string.Empty); } }
	/// <summary>
	/// The resource name is computed from "AppSettings" by PrjSettings for the active platform, and
	/// instance loads exactly this name, so each platform can resolve its own asset.
	/// </summary>
	static public string assetFullName { get { return PrjSettings.GetAssetNameToActivePlatform(assetName); } }

	/// <summary>
	/// Matches a whole string made only of digits and dots: "1.2.3" matches, while "1.2-beta" and
	/// an empty string do not.
	/// </summary>
	const string bundleVersionPattern = @"^([\d\.]+)$";

	#endregion

	#region Active Platform Settings
	static private AppSettings _instance = null;
	static public AppSettings instance
	{
		get
		{
			// The first access loads the asset and later accesses return the cached object, so
			// changes made through one reference are seen by all callers in the session.
			if (_instance == null)
			{
				try {
					_instance = MgUnityHelper.CreateFromResources<AppSettings>(subPath, assetFullName, ".asset");
				}
				catch {
					// Any exception from loading is swallowed, and a fresh instance with the field
					// initializers' defaults is used instead; CreateInstance only builds it in
					// memory and does not write an asset.
					_instance = ScriptableObject.CreateInstance<AppSettings>();
				}
			}
			
			return _instance;
		}
	}

	private PrjSettings.PrjPlatformSettings _prjActivePlatformSettings;
    #endregion

    #region Views
    [InspectorOrder( 49), InspectorCategory( "Services"), InspectorCategory( "App Info"),
    InspectorHeader("Active Runtime Platform")]
	[ShowInInspector, InspectorDivider, InspectorMargin(12), NotSerialized]
	public MageAppPlatform activePlatform
	{
		get
		{
			return MgUnityHelper.platform;
		}
	}

	#region Obsolete Properties
	[InspectorTooltip("Параметры конфигурации сцен"), InspectorDivider,
		ShowInInspector, InspectorHeader("Конфигурация сцен"), InspectorOrder( 50f),
		InspectorCategory( "Scene"), InspectorMargin(20)]
	public SceneSettings scene;

	/// <summary>
	/// Each obsolete capitalized property returns the same object as its lowercase field, so reads
	/// through either name see the same settings.
	/// </summary>
	[Obsolete("use field: scene")]
	[InspectorHidePrimary]
	public SceneSettings Scene { get { return scene; } }

	[ShowInInspector, InspectorMargin(20), InspectorOrder(21.2112)
		, InspectorHeader( "AppMetrika" ), InspectorCategory( "Services"
	)]
	public AppMetrikaSettings appMetrikaSettings;

	[ShowInInspector, InspectorMargin(20), InspectorOrder(21.211),
		InspectorHeader( "FireBase" ), InspectorCategory( "Services"
	)]
	public FireBaseSettings fireBaseSettings;

	[ShowInInspector, InspectorMargin(20), InspectorName("IAP"),
		InspectorHeader( "IAP: in-app purchases" ), InspectorCategory( "Services"
	), InspectorOrder( 10.2 )]
	public IAPSettings iap;

	[Obsolete("use field: iap")]
	[InspectorHidePrimary]
	public IAPSettings IAP { get { return iap; } }

	[InspectorHeader("Параметры UI: язык, Resources, UIView"),
		InspectorOrder( 30f),
		ShowInInspector, InspectorMargin(20), InspectorName( "UI"), InspectorCategory( "UI"
	)]
	public UISettings ui;

	[Obsolete("use field: ui")]
	[InspectorHidePrimary]
	public UISettings UI { get { return ui; } }

	[InspectorHeader("Параметры Effects: fading"),
		InspectorOrder( 30.1),	ShowInInspector, InspectorMargin(20),
		InspectorCategory( "UI"
	)]
	public EffectSettings effect;

	[Obsolete("use field: effect")]
	[InspectorHidePrimary]
	public EffectSettings Effect { get { return effect; } }

	#endregion
	#endregion

	#region Nested
	/// <summary>
	/// Most values are stored per edition in dictionaries keyed by MageAppType, and the public
	/// properties pick the entry for _activeAppType, so switching the active edition switches every
	/// such value at once.
	/// </summary>
	[Serializable]
	public class AppInformation
	{
		[SerializeField, InspectorHidePrimary, InspectorOrder(1.2)]
		private MageAppType _activeAppType = MageAppType.paid;

		[SerializeField, InspectorHidePrimary, InspectorOrder(1.1)]
		private Dictionary<MageAppType, string> _productNames;

		[ShowInInspector, InspectorOrder(1.1)]
		public string companyName { get { return "Publisher Ltd."; } }
		[ShowInInspector, InspectorOrder(1.11)]
		public string productName
		{
			get
			{
				// The dictionary is created on demand so that an asset deserialized without it
				// still works; a missing entry reads as "dummy" through SafeGet and is not added.
				if (_productNames == null)
					_productNames = new Dictionary<MageAppType, string>();

				return _productNames.SafeGet(_activeAppType, "dummy");
			}
			set
			{
				if (_productNames == null)
					_productNames = new Dictionary<MageAppType, string>();

				// Only the active edition's name is written; the names of the other editions are
				// left untouched.
				_productNames.SafeSet(_activeAppType, value);
			}
		}

		[ShowInInspector, InspectorMargin(12), InspectorOrder(1.21)]
		public MageAppType activeAppType
		{
			get { return _activeAppType; }
			private set
			{
				_activeAppType = value;
			}
		}

		[SerializeField, InspectorHidePrimary, InspectorOrder(1.3)]
		private Dictionary<MageAppType, string> _bundleVersions;


		private Version GetVersion(string ver)
		{
			return MgCommonUtils.GetAppVersion(ver);
		}

		private int GetBundleCode(Version version)
		{
			return MgCommonUtils.GetAppBundleCode(version);
		}

		public int assetBundleCode
		{
			get
			{
				if (_bundleVersions == null)
					_bundleVersions = new Dictionary<MageAppType, string>();

				var version = MgCommonUtils.GetAssetBundleCode(
							  GetVersion(_bundleVersions.SafeGet(_activeAppType, "1.0.0.0"))
				);

				return version;
			}
		}

		[ShowInInspector, InspectorOrder(1.31)]
		public string bundleVersion
		{
			get
			{
				if (_bundleVersions == null)
					_bundleVersions = new Dictionary<MageAppType, string>();

				return _bundleVersions.SafeGet(_activeAppType, "1.0.0.0");
			}
			private set
			{
				if (_bundleVersions == null)
					_bundleVersions = new Dictionary<MageAppType, string>();

				// The value is parsed and rebuilt as Major.Minor.Build.Revision, so the stored
				// string always has four dot-separated parts in whatever form GetAppVersion
				// produced.
				var version = GetVersion(value);
				var newValue = version.Major + "." + version.Minor + "." + version.Build + "." + version.Revision;
				_bundleVersions.SafeSet(_activeAppType, newValue);
			}
		}

		public void UpdateBuildVersion(string  newVersion, bool updatePlayerSetings = true)
		{
			// Routes through the private setter so that the four-part normalization applies to the
			// value passed in.
			this.bundleVersion = newVersion;
		}

		[SerializeField, InspectorHidePrimary, InspectorOrder(2.1)]
		private bool _prerenderedIcon = true;

		[ShowInInspector, InspectorMargin(12), InspectorDivider, InspectorOrder(2.11)]
		public bool prerenderedIcon
		{
			get { return _prerenderedIcon; }
			private set
			{
				_prerenderedIcon = value;
			}
		}

		[SerializeField, InspectorHidePrimary, InspectorOrder(2.3)]
		private Dictionary<MageAppType, string> _shortBundleIds;
		/// <summary>
		/// Replaces the dictionary with one default entry per edition (freemium, paid, free), each
		/// made of the same fixed prefix followed by the edition's ConvertToString text.
		/// </summary>
		private void __InitShortBundlesId()
		{
            _shortBundleIds = new Dictionary<MageAppType, string>
            {
                { MageAppType.freemium, "dummy" + MageAppType.freemium.ConvertToString() },
				{ MageAppType.paid, "dummy" + MageAppType.paid.ConvertToString() },
				{ MageAppType.free, "dummy" + MageAppType.free.ConvertToString() },
			};
        }

		[InspectorDivider, InspectorMargin(8), ShowInInspector, InspectorOrder(2.31)]
		public string shortBundleId
		{
			get
			{
				return _shortBundleIds[_activeAppType];
			}
			private set
			{
				_shortBundleIds[_activeAppType] = value;
			}
		}

		[SerializeField, InspectorHidePrimary, InspectorOrder(2.35)]
		private Dictionary<MageAppType, string> _prefixBundleId;

		[ShowInInspector, InspectorOrder(2.36)]
		public string prefixBundleId
		{
			get
			{
				return _prefixBundleId[activeAppType];
			}
			private set
			{
				_prefixBundleId[activeAppType] = value;
			}
		}

		public string GetPrefixBundleId(MageAppType appType)
		{
			return _prefixBundleId[appType];
		}

		public string GetLowerInvariantPrefixBundleId()
		{
			return _prefixBundleId[activeAppType].ToLowerInvariant();
		}

		[InspectorIndent, InspectorDivider, InspectorMargin(12), NotSerialized
		, InspectorTooltip("!C BundleIdentifier = prefixBundleId + shortBundleId")
		, InspectorHeader("Application Bundle Identifier:"), InspectorOrder(2.4),
		 ShowInInspector]
		public string bundleIdentifier
		{
			// Example: prefix "com.x" with short id "game" gives "com.x.game", and with an empty
			// or null short id gives the wildcard "com.x.*".
			get
			{
				string idStr = shortBundleId;
				idStr = string.IsNullOrEmpty(idStr) ? prefixBundleId + ".*" : prefixBundleId + "." + idStr;
				return idStr;
			}
		}

		[SerializeField, InspectorHidePrimary, InspectorOrder(2.42)]
		private string _appTag;

		[InspectorIndent, NotSerialized, InspectorHeader("Application tag")
		, InspectorOrder(2.425), ShowInInspector]
		public string appTag
		{
			get { return _appTag; }
			private set
			{
				_appTag = value;
			}
		}

		/// <summary>
		/// The tag is set at most once: empty input is ignored, and once _appTag holds a non-empty
		/// value, later calls leave it as it is.
		/// </summary>
		public void UpdateAppTag(string tag)
		{
			if (string.IsNullOrEmpty(tag))
				return;

			if (!string.IsNullOrEmpty(_appTag))
				return;

			_appTag = tag;
		}

		/// <summary>
		/// Builds the identifier for any edition without looking at the active one; a null map, a
		/// missing key or an empty short id all produce the prefix followed by ".*".
		/// </summary>
		public string GetBundleIdentifier(MageAppType appType)
		{
			if (_shortBundleIds == null)
				return GetPrefixBundleId(appType) + ".*";

			string idStr = _shortBundleIds.SafeGet(appType, string.Empty);
			return string.IsNullOrEmpty(idStr) ? GetPrefixBundleId(appType) + ".*" : GetPrefixBundleId(appType) + "." + idStr;
		}

		[InspectorIndent, InspectorDivider, InspectorMargin(12), ShowInInspector
		, InspectorTooltip("App ID приложения используется при поиске в AppStore, etc.")
		, InspectorHeader("Application ID:"), InspectorOrder(3.11)]
		public string appId
		{
			// appId, and appUrlScheme below, both return bundleIdentifier; the empty setter
			// discards any assigned value.
			get { return bundleIdentifier; }
			private set { }
		}

		[SerializeField, InspectorHidePrimary, InspectorOrder(3.1)]
		private Dictionary<MageAppType, string> _appIds;

		private string _activeAppTypeStr;
		public string appUrlScheme { get { return appId; } }

		public string activeAppTypeStr
		{
			get
			{
				// The string is cached on first read, so it reflects the edition that was active
				// at that moment.
				if (_activeAppTypeStr == null)
					_activeAppTypeStr = _activeAppType.ConvertToString();

				return _activeAppTypeStr;
			}
		}

		[SerializeField, InspectorHidePrimary, InspectorOrder(3.15)]
		private bool _usingLiteFullModel = true;
		[ShowInInspector, InspectorIndent, InspectorMargin(12), InspectorDivider
		, InspectorOrder(3.16), InspectorName("Using Lite-Full Model")]
		public bool usingLiteFullModel
		{
			get { return _usingLiteFullModel; }
			private set { _usingLiteFullModel = value; }
		}

		[SerializeField, InspectorHidePrimary, InspectorOrder(3.17)]
		private bool _trackFullVersion;
		[ShowInInspector, InspectorHeader("Отслеживать наличие полной врсии на устройстве")
		, InspectorOrder(3.18), InspectorIndent, InspectorMargin(12), InspectorShowIf("usingLiteFullModel")]
		public bool trackFullVersion
		{
			// Returns true only when the stored flag is set, the lite-full model is on and the
			// edition is not paid; for a paid edition it reads false whatever was stored, and the
			// setter applies the same mask.
			get { return _trackFullVersion && _usingLiteFullModel && _activeAppType != MageAppType.paid; }
			private set
			{
				_trackFullVersion = value && _usingLiteFullModel && _activeAppType != MageAppType.paid;
			}
		}

		[InspectorOrder(3.2), ShowInInspector, InspectorIndent, InspectorMargin(12)
		, InspectorShowIf("usingLiteFullModel")
		, InspectorTooltip("Используется в Lite версии: GetFullVersion, etc.!"), InspectorComment(CommentType.Warning, "App ID полной версии приложения!")]
		public string fullVersionAppId
		{
			get {
				// As fullVersionShortBundleId: in the lite-full model a freemium build is its own full
				// version; otherwise the paid edition is.
				return !usingLiteFullModel || activeAppType != MageAppType.freemium ? GetBundleIdentifier(MageAppType.paid) : GetBundleIdentifier(MageAppType.freemium);
			}
			private set { }
		}

		[ShowInInspector, InspectorOrder(3.21), InspectorIndent, InspectorMargin(12), InspectorShowIf("usingLiteFullModel"), InspectorComment(CommentType.Warning, "App ID лайт версии приложения!")]
		public string liteVersionAppId
		{
			// A freemium edition returns its own identifier; every other edition, paid included,
			// returns the free edition's identifier.
			get { return activeAppType != MageAppType.freemium ? GetBundleIdentifier(MageAppType.free) : GetBundleIdentifier(MageAppType.freemium); }
			private set { }
		}

		public string GetFullVersionUri()
		{
			// Always uses the paid edition's identifier, whereas fullVersionAppId may pick the
			// freemium one.
			string fullAppBundleId = GetBundleIdentifier(MageAppType.paid);
			return MgCommonUtils.GetAppStoreUriWithoutRef(fullAppBundleId);
		}

		[System.NonSerialized]
		private string _fullVersionAppUrlScheme = string.Empty;
		[NotSerialized]
		public string fullVersionAppUrlScheme
		{
			get {
				// The value is copied from fullVersionAppId only while the cache is empty; being
				// NonSerialized, the cache starts empty again after each load.
				if (string.IsNullOrEmpty(_fullVersionAppUrlScheme))
				{
					_fullVersionAppUrlScheme = fullVersionAppId;
				}
				return _fullVersionAppUrlScheme;
			}
		}
		public string GetFullVersionAppUrl()
		{
			return fullVersionAppUrlScheme;
		}

		public string fullVersionShortBundleId
		{
			get {
				if (_shortBundleIds == null)
				{
					__InitShortBundlesId();
				}

				// The same choice as fullVersionAppId, but returning only the short id: freemium
				// under the lite-full model, and paid otherwise.
				return _usingLiteFullModel && _activeAppType == MageAppType.freemium ? _shortBundleIds[MageAppType.freemium] : _shortBundleIds[MageAppType.paid];
			}
		}

		public string liteVersionShortBundleId
		{
			get {
				if (_shortBundleIds == null)
				{
					__InitShortBundlesId();
				}

				return _shortBundleIds[MageAppType.free];
			}
		}

		private string GetShortBundleId(MageAppType appType)
		{
			if (_shortBundleIds == null)
			{
				__InitShortBundlesId();
			}

			return _shortBundleIds[appType];
		}

		/// <summary>
		/// True when the argument equals the short id of the free, freemium or paid edition
		/// (ordinal string equality); it is false for null unless a stored id is also null.
		/// </summary>
		public bool IsCurrentAppProduct(string shortBundleId)
		{
			if (_shortBundleIds == null)
			{
				__InitShortBundlesId();
			}

			string tempShortBundleId = _shortBundleIds[MageAppType.free];
			if(tempShortBundleId == shortBundleId)
				return true;
			tempShortBundleId = _shortBundleIds[MageAppType.freemium];
			if (tempShortBundleId == shortBundleId)
				return true;
			tempShortBundleId =  _shortBundleIds[MageAppType.paid];
			if (tempShortBundleId == shortBundleId)
				return true;

			return false;
		}

		[NotSerialized]
		public bool isAndroid { get { return true; } }

		[SerializeField]
		[InspectorHidePrimary]
		private Dictionary<MageAppType, string> _googleProjectNumber;

		[InspectorDivider, InspectorDisabled]
		[InspectorTooltip("Project number from the Google cloud service")]
		[InspectorShowIf("isAndroid")]
		[InspectorOrder(7.1)]
		[InspectorMargin(12)][ShowInInspector]
		public string googleProjectNumber
		{
			get
			{
				return _googleProjectNumber[_activeAppType];
			}
			private set
			{
				_googleProjectNumber[_activeAppType] = value;
			}
		}

		[SerializeField]
		[InspectorHidePrimary]
		private Dictionary<MageAppType, string> _googlePublicKey;

		[InspectorShowIf("isAndroid")]
		[InspectorOrder(7.2)]
		[InspectorTooltip("public key from the Android developer portal")]
		[InspectorDisabled][ShowInInspector]
		public string googlePublicKey
		{
			get { return _googlePublicKey[_activeAppType]; }
			private set { _googlePublicKey[_activeAppType] = value; }
		}

		[SerializeField]
		[InspectorHidePrimary]
		private Dictionary<MageAppType, bool> _splitBinary;
		[InspectorShowIf("isAndroid")]
		[InspectorOrder(7.5)]
		[InspectorMargin(10)]
		[InspectorHeader("APK Expansion")]
		[ShowInInspector]
		public bool splitBinary
		{
			get {
				if (_splitBinary == null)
				{
					// An absent map is rebuilt through DefValueForEnumKey, and the lookup passes
					// false as its fallback, so an edition with no entry reads as not split.
					_splitBinary = new Dictionary<MageAppType, bool>().DefValueForEnumKey(false, false);
				}

				var value = _splitBinary.SafeGet(_activeAppType, false);
				return value;
			}
			private set
			{
				if (_splitBinary == null)
				{
					_splitBinary = new Dictionary<MageAppType, bool>().DefValueForEnumKey(false, false);
				}

				_splitBinary.SafeSet(_activeAppType, value);
			}
		}
	}

	/// <summary>
	/// logoIndex is fixed at 0, mainIndex defaults to 1 and bannerIndex to -1; bannerIndex's setter
	/// is empty, so it only changes through the serialized field.
	/// </summary>
	[Serializable]
	public class SceneSettings
	{
		[SerializeField, InspectorHidePrimary]
		private int _mainIndex = 1;

		[SerializeField, InspectorHidePrimary]
		private int _bannerIndex = -1;

		[ShowInInspector]
		public int logoIndex { get { return 0; } }

		[ShowInInspector]
		public int mainIndex { get { return _mainIndex; } set { _mainIndex = value; } }

		[InspectorMargin(16), ShowInInspector
		, InspectorHeader("It is index for scene with banner to Push-Cross Service")]
		public int bannerIndex { get { return _bannerIndex; } private set { } }
	}

	/// <summary>
	/// Simple Mobile Analytics - https://appmetrica.yandex.com
	/// Is part of the Yandex.Mobile system, and used in mobile applications.
	/// </summary>
	[Serializable]
	public class AppMetrikaSettings
	{
		[InspectorComment(CommentType.None, "Application KEY")] [InspectorOrder(1)]
		public string key = string.Empty;
	}

	[Serializable]
	public class FireBaseSettings
	{
		[InspectorComment(CommentType.None, "Домен для DynamicLinks")] [InspectorOrder(1)]
		public string dynamicLinksDomain = string.Empty;

		[InspectorComment(CommentType.None, "ProviderToken для DynamicLinks")] [InspectorOrder(2)]
		public string ProviderToken = string.Empty;
	}

	/// <summary>
	/// The enabled flag decides which group the inspector shows: uiViewMode and uriPrefabs when it
	/// is on, and the get-full-version mode and prefabs when it is off. Both groups remain
	/// serialized either way.
	/// </summary>
	[Serializable]
	public class IAPSettings
	{
		[InspectorOrder(1)]
		public bool enabled = false;

		[InspectorOrder(2), InspectorName("UIView Mode"), InspectorShowIf("enabled")]
		public MageAppUIViewMode uiViewMode = MageAppUIViewMode.InAppView;

		[InspectorOrder(2.05), InspectorHideIf("enabled")]
		public MageAppUIViewMode getFullVersionViewMode = MageAppUIViewMode.BuyFullVersionView;

		[InspectorOrder(2.1), InspectorName("Broadcast PlayMaker Events")]
		public bool broadcastPMEvents = true;

		[SerializeField, InspectorOrder(3), InspectorHidePrimary]
		private Dictionary<MageAppUILang, string> _uriPrefabs;
		
		[InspectorOrder(3.05), InspectorHidePrimary]
		[SerializeField]
		private Dictionary<MageAppUILang, string> _uriGfVPrefabs;

		[InspectorOrder(3.1), InspectorShowIf("enabled"), ShowInInspector]
		public Dictionary<MageAppUILang, string> uriPrefabs
		{
			get { return _uriPrefabs; }
			private set { _uriPrefabs = value; }
		}

		[InspectorOrder(3.15), InspectorHideIf("enabled"), ShowInInspector]
		public Dictionary<MageAppUILang, string> getFullVersionUriPrefabs
		{
			get { return _uriGfVPrefabs; }
			private set { _uriGfVPrefabs = value; }
		}

		/// <summary>
		/// InspectorRange limits only the inspector slider to 0.2 to 2.5 seconds; the field itself
		/// is not clamped in this code.
		/// </summary>
		[InspectorOrder(4.1), InspectorRange(.2f, 2.5f, float.NaN)
		, InspectorTooltip("Задержка перед закрытием UIView InApp/GetFullVersion для создания эффектов")]
		public float timeWaitBeforeClose = .2f;
	}

	[Serializable]
	public class UISettings
	{
		[UnityEngine.SerializeField, InspectorHidePrimary]
		private Dictionary<MageAppUILang, bool> _supportedLang;

		[UnityEngine.SerializeField, InspectorHidePrimary]
		private bool _isMultiLang = true;

		[UnityEngine.SerializeField, InspectorHidePrimary]
		private MageAppUILang _defaultLang = MageAppUILang.en;
		private string _defaultLangStr = string.Empty;

		[ShowInInspector, InspectorComment(FullInspector.CommentType.None, "!R")]
		public bool isMultiLang
		{
			get { return _isMultiLang; }
			private set
			{
				// Turning multi-language on resets the default to en and clears the cached string,
				// so defaultLangStr is rebuilt on its next read.
				_isMultiLang = value;

				if (_isMultiLang)
				{
					_defaultLang = MageAppUILang.en;
					_defaultLangStr = string.Empty;
				}
			}
		}

		[ShowInInspector, InspectorComment(FullInspector.CommentType.None, "!R")]
		public MageAppUILang defaultLang
		{
			get { return _defaultLang; }
			private set
			{
				// In multi-language mode, when en is marked supported only en is accepted;
				// otherwise only a supported non-en language is. A rejected value logs an error
				// and keeps the old one, and in single-language mode any value other than en is
				// taken.
				_defaultLangStr = string.Empty;
				if (_isMultiLang)
				{
					if (supportedLang[MageAppUILang.en])
					{
						if (value == MageAppUILang.en)
						{
							_defaultLang = value;
						}
						else
						{
							UnityEngine.Debug.LogError(MgUnityExtension.AddTime("AppSettings:DefaultLang: '") + value + "' no suppoerted value!");
						}
					}
					else
						if (value != MageAppUILang.en && supportedLang[value])
					{
						_defaultLang = value;
					}
					else
					{
						UnityEngine.Debug.LogError(MgUnityExtension.AddTime("AppSettings:DefaultLang: '") + value + "' is not suppoerted lang!");
					}
				}
				else
				{
					if (value != MageAppUILang.en)
						_defaultLang = value;
				}
			}
		}

		public string defaultLangStr
		{
			get
			{
				// The cache is rebuilt whenever it is empty, and both language setters empty it,
				// so it follows the current defaultLang.
				if (string.IsNullOrEmpty(_defaultLangStr))
				{
					_defaultLangStr = defaultLang.ConvertToString();
				}
				return _defaultLangStr;
			}
		}

		[ShowInInspector, InspectorShowIf("_isMultiLang")]
		public Dictionary<MageAppUILang, bool> supportedLang
		{
			get
			{
				// Whenever the map is null or holds fewer than langCount entries, every missing
				// enum value is added as false and en is forced to true; for example, a map with 5
				// entries gains 14 false entries. A map that already holds langCount entries or
				// more is returned as it is.
				if (_supportedLang == null || _supportedLang.Count < langCount)
				{
					if(_supportedLang == null)
						_supportedLang = new Dictionary<MageAppUILang, bool>();

					var langs = Enum.GetValues(typeof(MageAppUILang));

					foreach (MageAppUILang lang in langs)
					{
						if (!_supportedLang.ContainsKey(lang))
						{
							_supportedLang.Add(lang, false);
						}
					}

					_supportedLang[MageAppUILang.en] = true;
				}

				return _supportedLang;
			}
			private set
			{
				// Only a non-null map with exactly langCount entries replaces the stored one;
				// anything else is silently ignored.
				if (value != null && value.Count == langCount)
				{
					_supportedLang = value;
				}
			}
		}

		/// <summary>
		/// The top-up check in supportedLang and its setter both compare against this count.
		/// </summary>
		private const int langCount = 19;

		/// <summary>
		/// Screen SleepTimeout.NeverSleep = -1 or SleepTimeout.SystemSetting = -2
		/// </summary>
		[InspectorComment(FullInspector.CommentType.None, "Screen SleepTimeout.NeverSleep = -1 or SleepTimeout.SystemSetting = -2"), InspectorRange(-2f, 300f, float.NaN)
		]
		public int sleepTimeout = (int)SleepTimeout.NeverSleep;

		[ShowInInspector, InspectorComment(FullInspector.CommentType.None, "Сайт: домашняя страница"), InspectorMargin(12)]
		public string uriHome { get { return "http://publisher.example"; } }

		[Obsolete("AppSettings.UI.Nested.cs - use property uriHome")]
		public string UrlHome { get { return uriHome; } }

		[ShowInInspector, InspectorComment(FullInspector.CommentType.None, "Путь к текстовым assets в Resources")]
		public string uriTexts { get { return "UI/Texts/"; } }

		[Obsolete("AppSettings.UI.Nested.cs - use property uriTexts")]
		public string UriTexts { get { return uriTexts; } }

		[ShowInInspector, InspectorComment(FullInspector.CommentType.None, "Путь к текстурам в Resources")]
		public string uriTextures { get { return "UI/Textures/"; } }

		[Obsolete("AppSettings.UI.Nested.cs - use property uriTextures")]
		public string UriTextures { get { return uriTextures; } }

		[ShowInInspector, InspectorComment(FullInspector.CommentType.None, "Путь к звуковым эффектам в Resources")]
		public string uriSounds { get { return "UI/Sounds/"; } }

		[Obsolete("AppSettings.UI.Nested.cs - use property uriSounds")]
		public string UriSounds { get { return uriSounds; } }

		[System.NonSerialized]
		private string _clickName = "SingleClick";

		[ShowInInspector, InspectorComment(FullInspector.CommentType.None, "Имя аудиофайла клика")]
		public string clickName
		{
			get { return _clickName; }
			private set
			{
				// A null or empty name falls back to "SingleClick", so uriClick always ends in a
				// non-empty file name.
				if (!string.IsNullOrEmpty(value))
				{
					_clickName = value;
				}
				else
				{
					_clickName = "SingleClick";
				}
			}
		}

		[ShowInInspector]
		public string uriClick
		{
			get
			{
				// Example: with the defaults this yields "UI/Sounds/SingleClick".
				return uriSounds + clickName;
			}
		}
	}

	/// <summary>
	/// Bundles the default fading parameters and the two back-screen parameter sets, one for the
	/// parental gate and one for the cross-promotion banner.
	/// </summary>
	[Serializable]
	public class EffectSettings
	{
		[InspectorTooltip("Параметры по умолчанию для ScreenFading")]
		public FadingParams fading;

		[InspectorTooltip("Параметры по умолчанию для фона затемнения Parental Gate")]
		public BackScreenParams parentalGateBackScreen;

        [InspectorTooltip("Параметры по умолчанию для фона затемнения банера Cross Promotion")]
        public BackScreenParams crossPromoBannerBackScreen;
    }
    #endregion
}
