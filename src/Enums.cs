/// <summary>Unity SystemLanguage names of the countries that celebrate Orthodox Easter.</summary>
public enum OrthoboxCountriesNames { Russian, Ukrainian, Belarusian, Bulgarian, Greek, Romanian, SerboCroatian }

/// <summary>Languages that have their own ready-made assets; others fall back to "en".</summary>
public enum ReadyLanguages { en, ru, ja, fr, es, it, pt, de, zh, ko, tr }

/// <summary>The events Total_AnalyticsFirstLaunchEvent can send.</summary>
public enum EventVariants
{
	TimeBetweenFirstLaunchAndFirstMiniGame,
	FirstLaunchMiniGame,
	FirstMiniGameAfterPurchase,
	TimeBetweenInstallAndPurchase,
	PlayingTimeBeforePurchase,
	GameStagesBeforePurchase
}

public enum UAnalParameters { gameName }

public enum IAPAction { Close }

public interface IAdMobController { }
