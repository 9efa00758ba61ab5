/*
 * Scripted runs check the example game's scenes end to end. Each test builds a command string, Run
 * feeds it to Program.Run and returns everything printed, and the assertions then read that text
 * and the PlayerPrefs the run left behind. Reading PlayerPrefs after Run works because the
 * engine's state is static and stays as the last run left it. Shown picks out the lines a `show`
 * printed for one object, InOrder checks that substrings appear in sequence, and Number parses one
 * token of a printed line. A `pref` on an unset key only prints the key, so tests drop such lines
 * between waits as time marks.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the runs take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test types lines of commands into the example's runner, as a player would, and reads what it
/// printed and the PlayerPrefs it left. Every run starts on the splash with empty PlayerPrefs.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Three seconds carry a run past the splash, which test 1 shows opens the menu by 2.1 s.
	/// </summary>
	const string Menu = "wait 3\n";
	/// <summary>
	/// Story mode is chosen on the menu, and one more second lets the LevelSelection scene load.
	/// </summary>
	const string LevelSelect = "wait 3\nclick MainMenuUIController SMode\nwait 1\n";
	/// <summary>
	/// Endless mode is chosen on the menu, and sixty seconds let the ad, the loading bar and the
	/// first endless scene all pass.
	/// </summary>
	const string Endless = "wait 3\nclick MainMenuUIController EMode\nwait 60\n";

	/// <summary>
	/// The flag goes on to the runner; test 1 sets it to get the splash ad that only the Android
	/// run shows.
	/// </summary>
	static string Run(string commands, bool android = false)
	{
		StringWriter output = new StringWriter();
		Program.Run(new StringReader(commands), output, android);
		return output.ToString();
	}

	/// <summary>What each `show` printed for the named object, in order.</summary>
	static string[] Shown(string output, string name)
	{
		// The trailing space stops a name from taking lines of longer names that start with it, so
		// "SceneLock" would not pick up "SceneLock2". A pref line for a key of the same name also
		// matches, as "music = 0" does for "music", so tests index past such lines.
		return output.Split('\n').Where(line => line.StartsWith(name + " ")).ToArray();
	}

	static void InOrder(string output, params string[] parts)
	{
		// Each search starts just past the end of the previous match, so repeated parts need that
		// many separate occurrences. For example, the four "ads: showAd LevelSelection" parts in
		// test 13 need four printings, one before each SceneNumber line.
		int at = 0;
		foreach (string part in parts)
		{
			at = output.IndexOf(part, at);
			Assert.True(at >= 0, "\"" + part + "\" missing or out of order in:\n" + output);
			at += part.Length;
		}
	}

	static float Number(string text)
	{
		// Strips brackets and commas from both ends so a token split out of a printed line still
		// parses. The invariant culture keeps '.' as the decimal point whatever the machine's
		// locale.
		return float.Parse(text.Trim('(', ')', ','), CultureInfo.InvariantCulture);
	}

	// 1
	[Fact]
	public void SplashRequestsAdsAndOpensTheMenuAtTwoSeconds()
	{
		// The pref lines mark 1.4, 1.6 and 1.9 s. The Android run must show the splash ad between
		// the first two marks and load the menu after the last but by 2.1 s.
		string splash = "wait 1.4\npref t1\nwait 0.2\npref t2\nwait 0.3\npref t3\nwait 0.2\n";
		InOrder(Run(splash, android: true), "ads: requestBanner", "ads: initstartApp", "t1 =", "ads: showAd SplashAd", "t2 =", "t3 =", "scene: MainMenu");
		string desktop = Run(splash);
		InOrder(desktop, "ads: requestBanner", "t3 =", "scene: MainMenu");
		// The desktop run still requests the banner but never shows the splash ad.
		Assert.DoesNotContain("SplashAd", desktop);
	}

	// 2
	[Fact]
	public void BackOnTheSplashQuits()
	{
		// The quit must come before the two-second switch, so the menu scene never loads even
		// after three seconds.
		string output = Run("key Escape\nwait 3\n");
		InOrder(output, "ads: StartApp loadAd", "ads: StartApp onBackPressed StartAppBackPlugin", "quit");
		Assert.DoesNotContain("scene: MainMenu", output);
	}

	// 3
	[Fact]
	public void MenuOpensWithAdsCashAndClickSound()
	{
		// GamePlayFirstTime 1 brings the menu ad, and with no saved Cash the menu shows and saves
		// 500. Help plays the button click sound.
		string output = Run("pref GamePlayFirstTime 1\n" + Menu + "show\nclick MainMenuUIController Help\n");
		InOrder(output, "scene: MainMenu", "ads: requestUnity", "ads: requestChartboost", "ads: requestInterstitial", "ads: showAd MainMenu",
			"totalCashText active text \"500\"", "audio: BtnClickSound");
		Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void MenuAdAndStartingCashOnlyOnTheirValues()
	{
		// GamePlayFirstTime 2 gets no menu ad, and a saved Cash of 700 is shown instead of being
		// reset to 500.
		string output = Run("pref GamePlayFirstTime 2\npref Cash 700\n" + Menu + "show\n");
		Assert.DoesNotContain("showAd MainMenu", output);
		Assert.Contains("totalCashText active text \"700\"", output);
	}

	// 4
	[Fact]
	public void StoryModeOpensLevelSelectionOnTheMaps()
	{
		// The story path shows the SceneSelection ad before the load and opens on the map panel,
		// not the level panel.
		InOrder(Run(LevelSelect + "show\n"), "ads: showAd SceneSelection", "scene: LevelSelection", "panels0 active", "panels1 hidden");
		Assert.Equal("SMode", PlayerPrefs.GetString("SceneName"));
	}

	// 5
	[Fact]
	public void EndlessModeShowsAdThenBarThenTheFirstScene()
	{
		// The click comes at 3 s, so the marks fall 1.4 and 1.6 s after it. The ad must come
		// between them, and the loading image must be up by 2.1 s.
		string output = Run("wait 3\nclick MainMenuUIController EMode\nwait 1.4\npref t1\nwait 0.2\npref t2\nwait 0.5\nshow\nwait 60\n");
		InOrder(output, "t1 =", "ads: showAd SceneSelection", "t2 =", "LoadingImage active", "scene: MegaCitySceneWithNewBuildings");
		Assert.Equal("EMode", PlayerPrefs.GetString("SceneName"));
		// Scene 0 is the one loaded, and the saved number has moved on to the next one.
		Assert.Equal(0, PlayerPrefs.GetInt("EMCurrentScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("EMSceneNumber"));
	}

	[Fact]
	public void EndlessCycleWrapsAndOtherNumbersLoadNothing()
	{
		// Number 3 loads Snow Scene and wraps the next number back to 0.
		Assert.Contains("scene: Snow Scene", Run("pref EMSceneNumber 3\n" + Endless));
		Assert.Equal(3, PlayerPrefs.GetInt("EMCurrentScene"));
		Assert.Equal(0, PlayerPrefs.GetInt("EMSceneNumber"));
		// With 7, nothing loads after the menu. The substring starts one character into "scene:
		// MainMenu", so that line itself no longer matches.
		string output = Run("pref EMSceneNumber 7\n" + Endless);
		Assert.DoesNotContain("scene: ", output.Substring(output.IndexOf("scene: MainMenu") + 1));
	}

	[Fact]
	public void MenuLoadingDelayFillsTheBarAndStops()
	{
		// After 20 s the bar reads 4.0, and five seconds later the line is unchanged, so the bar
		// has stopped filling.
		string[] bar = Shown(Run(Menu + "click LoadingDelay\nwait 20\nshow\nwait 5\nshow\n"), "LoadingSlider");
		Assert.StartsWith("LoadingSlider active slider 4.0", bar[0]);
		Assert.Equal(bar[0], bar[1]);
	}

	// 6
	[Fact]
	public void SettingsPanelSavesMusicAndSound()
	{
		// The panel is still hidden 1.4 s after Setting and open by 1.6 s. Toggling music pauses
		// it and saves 0, and toggling it again after Close plays it, which leaves music 1 and
		// sound 0.
		string output = Run(Menu + "show\nclick MainMenuUIController Setting\nwait 1.4\nshow\nwait 0.2\nshow\n" +
			"toggle music\npref music\ntoggle sound\nclick MainMenuUIController Close\nshow\ntoggle music\n");
		Assert.Equal(new[] { "SettingPannel hidden", "SettingPannel hidden", "SettingPannel active", "SettingPannel hidden" }, Shown(output, "SettingPannel"));
		Assert.Equal(new[] { "music active on", "sound active on" }, new[] { Shown(output, "music")[0], Shown(output, "sound")[0] });
		InOrder(output, "audio: Musix play", "audio: Musix pause", "music = 0", "audio: Musix play");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void SavedSoundSettingsAreFollowed()
	{
		// The *_first keys mark the saved values as set, so the menu starts with music stopped and
		// both toggles off. No button plays the click sound, and music is stopped again in the
		// endless scene.
		string off = "pref music_first 1\npref music 0\npref sound_first 1\npref sound 0\n";
		string output = Run(off + Menu + "show\nclick MainMenuUIController Help\nclick MainMenuUIController EMode\nwait 60\n");
		InOrder(output, "audio: Musix stop", "music active off", "sound active off", "scene: MegaCitySceneWithNewBuildings", "audio: Musix stop");
		Assert.DoesNotContain("audio: BtnClickSound", output);
		// With default settings, clicking Nothing still plays the click sound, and that is the
		// last line printed over the next three seconds.
		Assert.EndsWith("audio: BtnClickSound\n", Run(Menu + "click MainMenuUIController Nothing\nwait 3\n"));
	}

	// 7
	[Fact]
	public void HelpShowsOnePageAtATime()
	{
		// Help also opens after a delay, between 1.4 and 1.6 s. HNext then moves from page 0 to
		// page 1 and shows the back button.
		string output = Run(Menu + "click MainMenuUIController Help\nwait 1.4\nshow\nwait 0.2\nclick HelpImageController HNext\nshow\n");
		Assert.Equal(new[] { "HelpPannel hidden", "HelpPannel active" }, Shown(output, "HelpPannel"));
		Assert.Equal("HelpImageSwipe0 hidden", Shown(output, "HelpImageSwipe0")[1]);
		Assert.Equal("HelpImageSwipe1 active", Shown(output, "HelpImageSwipe1")[1]);
		Assert.Equal("HPrevButton active", Shown(output, "HPrevButton")[1]);
	}

	[Fact]
	public void MovesStopAtTheEnds()
	{
		// HPrev on page 0 keeps its button hidden. Three HNext clicks stop on page 2, the last,
		// and hide the next button.
		string help = Run(Menu + "click HelpImageController HPrev\nshow\n" +
			"click HelpImageController HNext\nclick HelpImageController HNext\nclick HelpImageController HNext\nshow\n");
		Assert.Equal(new[] { "HPrevButton hidden", "HPrevButton active" }, Shown(help, "HPrevButton"));
		Assert.Equal(new[] { "HNextButton active", "HNextButton hidden" }, Shown(help, "HNextButton"));
		Assert.Equal(new[] { "HelpImageSwipe2 hidden", "HelpImageSwipe2 active" }, Shown(help, "HelpImageSwipe2"));
		// Prev on map 0 stays there, and Next after jumping to Snow, map 3, stays on map 3.
		string maps = Run("pref StorySceneOne 1\n" + LevelSelect + "click BtnSceneController Prev\nshow\nclick SceneSelectionBtn Snow\nclick BtnSceneController Next\nshow\n");
		Assert.Equal(new[] { "SceneSwipe0 active", "SceneSwipe0 hidden" }, Shown(maps, "SceneSwipe0"));
		Assert.Equal(new[] { "SceneSwipe3 hidden", "SceneSwipe3 active" }, Shown(maps, "SceneSwipe3"));
	}

	// 8
	[Fact]
	public void GunStoreOpensFromMenuAndLevelSelect()
	{
		// From the menu, Store resets Back to 0 and loads GunStore within 0.6 s.
		Assert.Contains("scene: GunStore", Run("pref Back 5\n" + Menu + "click MainMenuUIController Store\nwait 0.6\n"));
		Assert.Equal(0, PlayerPrefs.GetInt("Back"));
		// From level select, Store loads GunStore between 1.9 and 2.1 s after the click and sets
		// Back to 1.
		InOrder(Run(LevelSelect + "click Store\nwait 1.9\npref t1\nwait 0.2\n"), "t1 =", "scene: GunStore");
		Assert.Equal(1, PlayerPrefs.GetInt("Back"));
	}

	// 9
	[Fact]
	public void LinksOpenTheirStorePages()
	{
		string output = Run(Menu + "click MainMenuUIController Rate\nclick MainMenuUIController More\nclick BtnExitYesNo Game1\nclick BtnExitYesNo Game2\n");
		// Rate, More, Game1 and Game2 each open a different Play Store link.
		Assert.Equal(4, output.Split('\n').Where(line => line.StartsWith("url: https://play.google.com/store/apps/")).Distinct().Count());
	}

	// 10
	[Fact]
	public void ExitDialogQuitsAndHomeClearsMainMenuLoading()
	{
		// Escape opens the exit menu, ENo hides it, and Escape opens it again. EYes clears
		// MainMenuLoading and quits, and nothing prints in the second after.
		string output = Run(Menu + "key Escape\nshow\nclick BtnExitYesNo ENo\nshow\nkey Escape\nshow\npref MainMenuLoading 1\nclick BtnExitYesNo EYes\nwait 1\n");
		Assert.Equal(new[] { "ExitMenu active", "ExitMenu hidden", "ExitMenu active" }, Shown(output, "ExitMenu"));
		Assert.EndsWith("quit\n", output);
		Assert.Equal(0, PlayerPrefs.GetInt("MainMenuLoading"));
		// The Home key clears MainMenuLoading on both the menu and level select.
		foreach (string scene in new[] { Menu, LevelSelect })
		{
			Run(scene + "pref MainMenuLoading 1\nkey Home\n");
			Assert.Equal(0, PlayerPrefs.GetInt("MainMenuLoading"));
		}
	}

	// 11
	[Fact]
	public void LevelSelectShowsSavedProgress()
	{
		// Setting SceneLock_2 while the scene runs hides SceneLock2 within 0.1 s, so the scene
		// rereads that key as it runs. 0_LevelLock_1 opens the second level of map one, leaving
		// the third locked. CrossFunction closes the upgrade dialog.
		string output = Run("pref SceneIndex 3\npref SceneNumber 2\npref StorySceneOne 1\npref Cash 1500\npref 0_LevelLock_1 1\n" + LevelSelect +
			"show\npref SceneLock_2 1\nwait 0.1\nshow\nclick CrossFunction\nshow\n");
		Assert.Equal("sceneLockImage_3 active", Shown(output, "sceneLockImage_3")[0]);
		Assert.Equal(new[] { "SceneLock2 active", "SceneLock2 hidden", "SceneLock2 hidden" }, Shown(output, "SceneLock2"));
		Assert.Equal("SceneLock0 hidden", Shown(output, "SceneLock0")[0]);
		Assert.Equal("SceneSwipe2 active", Shown(output, "SceneSwipe2")[0]);
		Assert.Equal(new[] { "LevelLockSOne0 active interactable", "LevelLockSOne1 active interactable", "LevelLockSOne2 active locked", "LevelLockSTwo0 active locked" },
			new[] { "LevelLockSOne0", "LevelLockSOne1", "LevelLockSOne2", "LevelLockSTwo0" }.Select(name => Shown(output, name)[0]));
		Assert.Equal("totalCashText active text \"1500\"", Shown(output, "totalCashText")[0]);
		Assert.Equal(new[] { "UpgradeGunDialogue active", "UpgradeGunDialogue active", "UpgradeGunDialogue hidden" }, Shown(output, "UpgradeGunDialogue"));
	}

	[Fact]
	public void LocksFollowSavedProgressAfterTheFirstOpening()
	{
		// gameplayFirstTime, in lower case, is a separate key from the menu's GamePlayFirstTime.
		// With it set, the locks come from SceneIndex 2 and SceneLock_2.
		string output = Run("pref gameplayFirstTime 1\npref SceneIndex 2\npref SceneLock_2 1\npref StorySceneOne 1\n" + LevelSelect + "show\n");
		Assert.Equal(new[] { "sceneLockImage hidden", "sceneLockImage_2 hidden", "sceneLockImage_3 active", "LevelLockSThree0 active interactable", "LevelLockSThree1 active locked" },
			new[] { "sceneLockImage", "sceneLockImage_2", "sceneLockImage_3", "LevelLockSThree0", "LevelLockSThree1" }.Select(name => Shown(output, name)[0]));
	}

	[Fact]
	public void UpgradeDialogOpensAtTheFirstUnboughtTier()
	{
		// 2500 cash with BuyGun_1 owned opens the dialog, while 900 cash with nothing owned keeps
		// it hidden.
		Assert.Contains("UpgradeGunDialogue active", Run("pref Cash 2500\npref BuyGun_1 1\npref StorySceneOne 1\n" + LevelSelect + "show\n"));
		Assert.Contains("UpgradeGunDialogue hidden", Run("pref Cash 900\npref StorySceneOne 1\n" + LevelSelect + "show\n"));
	}

	// 12
	[Fact]
	public void FirstMapIntroTypesOnceThenLetsPlayCloses()
	{
		// Lets Play stays locked while the first map's intro types and unlocks within 15 s.
		// Clicking it hides the intro and its button and saves StorySceneOne as 1.
		string output = Run(LevelSelect + "show\nwait 15\nshow\nclick LetsPlay\nshow\n");
		Assert.Equal(new[] { "btnLetsPlayS1 active locked", "btnLetsPlayS1 active interactable", "btnLetsPlayS1 hidden interactable" }, Shown(output, "btnLetsPlayS1"));
		Assert.Equal(new[] { "StorySceneOne active", "StorySceneOne active", "StorySceneOne hidden" }, Shown(output, "StorySceneOne"));
		Assert.EndsWith("town!\"", Shown(output, "storySceneOneText")[1]);
		Assert.Contains("audio: Typingsound", output);
		Assert.Equal(1, PlayerPrefs.GetInt("StorySceneOne"));
	}

	[Fact]
	public void LaterIntrosPlayOnceAndOnlyOnOpenMaps()
	{
		// On locked map 2 the intro stays hidden and its key stays unset. After SceneLock_1 opens
		// the map, revisiting starts the intro, and a second revisit after it finishes leaves
		// "base!" in the text only once.
		string output = Run("pref StorySceneOne 1\n" + LevelSelect + "click BtnSceneController Next\nshow\npref StorySceneTwo\n" +
			"pref SceneLock_1 1\nclick BtnSceneController Prev\nclick BtnSceneController Next\nshow\nwait 15\nclick BtnSceneController Prev\nclick BtnSceneController Next\nwait 15\nshow\n");
		Assert.Contains("StorySceneTwo = (none)", output);
		Assert.Equal(new[] { "StorySceneTwo hidden", "StorySceneTwo active", "StorySceneTwo active" }, Shown(output, "StorySceneTwo"));
		Assert.Equal("btnLetsPlayS2 active locked", Shown(output, "btnLetsPlayS2")[1]);
		string text = Shown(output, "storySceneTwoText")[2];
		Assert.Equal(text.IndexOf("base!"), text.LastIndexOf("base!"));
	}

	// 13
	[Fact]
	public void MapButtonsOpenTheLevelPanelOnTheirMap()
	{
		// Each map button shows the LevelSelection ad and sets SceneNumber to its map, 0 to 3.
		// Prev from Snow gives 2. Back swaps the panels back, and Back_1 loads MainMenu within 0.1
		// s.
		string output = Run("pref StorySceneOne 1\npref GamePlayFirstTime 2\n" + LevelSelect +
			"click SceneSelectionBtn City\npref SceneNumber\nclick SceneSelectionBtn Desert\npref SceneNumber\nclick SceneSelectionBtn Forest\npref SceneNumber\n" +
			"click SceneSelectionBtn Snow\npref SceneNumber\nshow\nclick BtnSceneController Prev\npref SceneNumber\nclick Back\nshow\nclick Back_1\nwait 0.1\n");
		InOrder(output, "ads: showAd LevelSelection", "SceneNumber = 0", "ads: showAd LevelSelection", "SceneNumber = 1", "ads: showAd LevelSelection", "SceneNumber = 2",
			"ads: showAd LevelSelection", "SceneNumber = 3", "SceneNumber = 2", "scene: MainMenu");
		Assert.Equal(new[] { "panels1 active", "panels1 hidden" }, Shown(output, "panels1"));
		Assert.Equal(new[] { "panels0 hidden", "panels0 active" }, Shown(output, "panels0"));
		Assert.Equal("SceneSwipe3 active", Shown(output, "SceneSwipe3")[0]);
	}

	// 14
	[Fact]
	public void SelectLevelLoadsTheCurrentMapScene()
	{
		// Right after SelectLevel 2 the loading image is still hidden, and by 2.1 s it is up.
		// Desert Scene loads just once, and LevelNumber is saved as 2.
		string output = Run("pref StorySceneOne 1\n" + LevelSelect + "click SceneSelectionBtn Desert\nclick SelectLevel 2\nshow\nwait 2.1\nshow\nwait 30\n");
		Assert.Equal("levelCash hidden", Shown(output, "levelCash")[0]);
		Assert.Equal(new[] { "LoadingImage hidden", "LoadingImage active" }, Shown(output, "LoadingImage"));
		InOrder(output, "ads: showAd GameStart", "audio: LevelSelectSound", "LoadingImage active", "scene: Desert Scene");
		Assert.Single(output.Split('\n'), line => line == "scene: Desert Scene");
		Assert.Equal(2, PlayerPrefs.GetInt("LevelNumber"));
	}

	// 15
	[Fact]
	public void HurdleTurnsAfterACarsTriggerFarEnoughAndStopsPast180()
	{
		// Field 5 must have reached 480 before the Cars trigger counts. After it, field 5 stops
		// changing and the angle, field 7, settles between 180 and 181, and two more seconds
		// change nothing.
		string[] car = Shown(Run(Endless + "show\ntrigger Cars\nwait 10\nshow\nwait 2\nshow\n"), "Car");
		string[] before = car[0].Split(' '), after = car[1].Split(' ');
		Assert.True(Number(before[5]) >= 480);
		Assert.Equal(Number(before[5]), Number(after[5]));
		Assert.InRange(Number(after[7]), 180, 181);
		Assert.Equal(car[1], car[2]);
	}

	[Fact]
	public void HurdleIgnoresOtherTagsAndEarlyTriggers()
	{
		// A Cars trigger at 20 s, before field 5 reaches 480, and an Other trigger later are both
		// ignored. Field 5 keeps rising by exactly 15 a second and the angle stays 0.
		string[] car = Shown(Run("wait 3\nclick MainMenuUIController EMode\nwait 20\ntrigger Cars\nwait 40\ntrigger Other\nshow\nwait 1\nshow\n"), "Car");
		Assert.True(Number(car[0].Split(' ')[5]) >= 480);
		Assert.Equal(Number(car[0].Split(' ')[5]) + 15, Number(car[1].Split(' ')[5]));
		Assert.All(car, line => Assert.EndsWith("angle 0.0", line));
	}
}
