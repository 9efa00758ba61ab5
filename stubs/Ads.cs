// Stand-ins for the ad services (the game's AdsManager over its ad networks, and StartApp's plug-in).
// No ad network is here: each call prints what was asked, and StartApp never takes Back.
using UnityEngine;

public enum adLocation { SplashAd, MainMenu, SceneSelection, LevelSelection, GameStart }

public class AdsManager
{
	public static AdsManager instance = new AdsManager();

	public void requestBanner() { Engine.Print("ads: requestBanner"); }
	public void initstartApp() { Engine.Print("ads: initstartApp"); }
	public void requestUnity() { Engine.Print("ads: requestUnity"); }
	public void requestChartboost() { Engine.Print("ads: requestChartboost"); }
	public void requestInterstitial() { Engine.Print("ads: requestInterstitial"); }
	public void InitializeAds() { Engine.Print("ads: InitializeAds"); }
	public void showAd(adLocation location) { Engine.Print("ads: showAd " + location); }
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd() { Engine.Print("ads: StartApp loadAd"); }

		public static bool onBackPressed(string gameObjectName)
		{
			Engine.Print("ads: StartApp onBackPressed " + gameObjectName);
			return false;
		}
	}
}
