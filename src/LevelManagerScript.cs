/*
 * Runs the level-selection menu. On start it reads saved progress from PlayerPrefs to set the area
 * lock images, enable level buttons, show a one-time story panel and possibly a gun-upgrade
 * prompt. Next/Prev and the area buttons change sceneIndexer, which picks the visible SceneSwipe
 * page and is saved to "SceneNumber" every frame. Picking a level runs a chain of coroutines: a
 * delay and an ad, then a loading bar that restarts itself until the slider is full, then a wait
 * before the Unity scene for the saved SceneNumber loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class LevelManagerScript : MonoBehaviour
{


    /// <summary>
    /// One page per area, indexed by sceneIndexer. Index i lines up with SceneLock[i] and the
    /// "SceneLock_i" key, and after Start or a Next/Prev step only the page at sceneIndexer is
    /// active.
    /// </summary>
    public GameObject[] SceneSwipe;
    /// <summary>
    /// Lock overlays per area, hidden in Update while "SceneLock_i" is 1 and shown otherwise, so
    /// the array must not be longer than the set of areas that have such keys.
    /// </summary>
    public GameObject[] SceneLock;
    public GameObject LoadingImage;
    public GameObject NextButton;
    public GameObject PrevButton;

    public GameObject StorySceneOne;
    public GameObject StorySceneTwo;
    public GameObject StorySceneThree;
    public GameObject StorySceneFour;
    public GameObject UpgradeGunDialogue;

    /// <summary>
    /// Button i in each array is interactable only when its key equals 1: "0_LevelLock_i" for this
    /// array, with prefixes 1, 2 and 3 for the next three. The check runs once, in Start.
    /// </summary>
    public Button[] LevelLockSOne;
    public Button[] LevelLockSTwo;
    public Button[] LevelLockSThree;
    public Button[] LevelLockSFour;

    /// <summary>
    /// Shown only together with a new story panel. Txtdelay disables all four, and
    /// TypeTextStoryPanel re-enables the current area's button when its text has finished typing.
    /// </summary>
    public Button btnLetsPlayS1;
    public Button btnLetsPlayS2;
    public Button btnLetsPlayS3;
    public Button btnLetsPlayS4;

    public Text totalCashText;

    public Text storySceneOneText;
    public Text storySceneOneTextPtwo;
    public Text storySceneTwoText;
    public Text storySceneThreeText;
    public Text storySceneFourText;

    /// <summary>
    /// Start overwrites the four area strings with fixed text, so values set in the inspector do
    /// not reach the story panels.
    /// </summary>
    public string storySceneOneStrng;
    public string storySceneOneStrngPtwo;
    public string storySceneTwoStrng;
    public string storySceneThreeStrng;
    public string storySceneFourStrng;

    /// <summary>
    /// Filled by EnumLoadingDelay; reaching maxValue is what starts the scene load.
    /// </summary>
    public Slider LoadingSlider;
    /// <summary>
    /// True from LevelLoadEnum until the load is started; EnumLoadingDelay does nothing while it is
    /// false.
    /// </summary>
    public bool Loading;
    /// <summary>
    /// Area index, 0 to 3 in this code. It chooses the page, the story text and the scene that
    /// LevelLoading loads, through "SceneNumber".
    /// </summary>
    public int sceneIndexer;
    /// <summary>
    /// Holds the chosen level between LevelLoadEnum and the load that follows once the bar is full.
    /// </summary>
    int curLevelNum;
    public int checkSceneLoad;

    public AudioSource Typingsound;
    public AudioSource BtnClickSound;
    public AudioSource LevelSelectSound;

    /// <summary>
    /// SceneSelectionBtn hides panels[0] and shows panels[1], and Back does the reverse, so the two
    /// are used as area picker and level page.
    /// </summary>
    public GameObject[] panels;
    /// <summary>
    /// Shown until "SceneIndex" reaches 1, 2 and 3 respectively.
    /// </summary>
    public GameObject sceneLockImage;
    public GameObject sceneLockImage_2;
    public GameObject sceneLockImage_3;
    public GameObject levelCash;

    GunStore_manage GunStore;

    bool show;


    // Use this for initialization
    void Start()
    {
        // Cash display is shown on entry; SelectLevel hides it once a level is picked.
        levelCash.SetActive(true);

        // When the static flag is set, the menu opens on panels[0] with panels[1] hidden.
        if (MainMenuUIManagerScript.isscene == true)
        {
            panels[0].SetActive(true);
            panels[1].SetActive(false);


        }

        Debug.Log("bbbbbbbbbbbbbbbbbbbbb______________________" + PlayerPrefs.GetInt("gameplayFirstTime"));
        // GetInt returns 0 for a missing key, so on a fresh install this resets "SceneIndex" to 0
        // and sets the flag so the reset happens only once.
        if (PlayerPrefs.GetInt("gameplayFirstTime") == 0)
        {
            PlayerPrefs.SetInt("SceneIndex", 0);
            PlayerPrefs.SetInt("gameplayFirstTime", 1);




        }
        Debug.Log("cccccccccccccccccccccccccccc______________________" + PlayerPrefs.GetInt("gameplayFirstTime"));


        Debug.Log("aaaaaaaaaaaaaa_______" + GameManagerScript.isScene);
        // Each image hides once "SceneIndex" reaches its threshold. For example, a value of 2
        // hides the first two images and keeps the third.
        if (PlayerPrefs.GetInt("SceneIndex") >= 1)
        {
            
            sceneLockImage.SetActive(false);
        }
        else
        {
            
            sceneLockImage.SetActive(true);
        }
        if (PlayerPrefs.GetInt("SceneIndex") >= 2)
        {
           
            sceneLockImage_2.SetActive(false);
        }
        else
        {
            
            sceneLockImage_2.SetActive(true);
        }
        if (PlayerPrefs.GetInt("SceneIndex") >= 3)
        {
           
            sceneLockImage_3.SetActive(false);
        }
        else
        {
            
            sceneLockImage_3.SetActive(true);
        }




        // Ads are initialized here, before SceneSelectionBtn or LevelLoadEnum can call showAd.
        AdsManager.instance.InitializeAds();

        show = false;


        // All Let's Play buttons start hidden; only the story branches below and in
        // BtnSceneController show one.
        btnLetsPlayS1.gameObject.SetActive(false);
        btnLetsPlayS2.gameObject.SetActive(false);
        btnLetsPlayS3.gameObject.SetActive(false);
        btnLetsPlayS4.gameObject.SetActive(false);
        Loading = false;
        // Loading was just set to false, so the loading image is always hidden at start.
        if (!Loading)
        {
            LoadingImage.SetActive(false);
        }
        PrevButton.SetActive(false);
        totalCashText.text = PlayerPrefs.GetInt("Cash").ToString();
        // The first area is unlocked on every start by forcing its key to 1.
        PlayerPrefs.SetInt("SceneLock_0", 1);
        // Restores the last viewed page. A saved value outside 0 to SceneSwipe.Length-1 leaves
        // every page hidden.
        sceneIndexer = PlayerPrefs.GetInt("SceneNumber");
        for (int i = 0; i <= SceneSwipe.Length - 1; i++)
        {
            if (i == sceneIndexer)
            {
                SceneSwipe[i].SetActive(true);
            }
            else
            {
                SceneSwipe[i].SetActive(false);
            }
        }
        // The strings are assigned before the story check below, because TypeTextStoryPanel reads
        // them when Txtdelay starts it.
        storySceneOneStrng = "Your Hometown is occupied by enemy\nforces. They're patrolling city streets\nbut luckily, unaware of your presence.\nTake the advantage and vacate your\ntown!";
        storySceneTwoStrng = "After getting repelled  from your town,\ncivil fighters now intend to take control\nover military base.\nTake your position and defend your\n base!";
        storySceneThreeStrng = "Getting the idea of your ultimate\nstrength after being defeated by\nyour defensive strategy. They have\nnow decided to infiltrate  your desert\nbase considering it a weak link in your\ndefensive chain.\nGet there and prove them wrong!";
        storySceneFourStrng = "Enough is Enough!\nNow is the time to attack the enemy\nterritory and take their roots out\nfor good.\nBlast their tiny lives into even tiny bits!";
        // The first story is shown once ever: the flag is saved at once, while the text is still
        // typing. Txtdelay types the text for the current sceneIndexer, restored above from
        // "SceneNumber".
        if (PlayerPrefs.GetInt("StorySceneOne") == 0)
        {
            StorySceneOne.SetActive(true);
            btnLetsPlayS1.gameObject.SetActive(true);
            PlayerPrefs.SetInt("StorySceneOne", 1);
            Txtdelay();
        }
        // The first level of each area mirrors its area's lock key: an unlocked area gets its
        // level 0 button enabled, and a locked one has that key forced back to 0. Keys for later
        // levels are not touched here.
        if (PlayerPrefs.GetInt("SceneLock_0") == 1)
        {
            PlayerPrefs.SetInt("0_LevelLock_0", 1);
        }
        else
        {
            PlayerPrefs.SetInt("0_LevelLock_0", 0);
        }
        if (PlayerPrefs.GetInt("SceneLock_1") == 1)
        {
            PlayerPrefs.SetInt("1_LevelLock_0", 1);
        }
        else
        {
            PlayerPrefs.SetInt("1_LevelLock_0", 0);
        }
        if (PlayerPrefs.GetInt("SceneLock_2") == 1)
        {
            PlayerPrefs.SetInt("2_LevelLock_0", 1);
        }
        else
        {
            PlayerPrefs.SetInt("2_LevelLock_0", 0);
        }
        if (PlayerPrefs.GetInt("SceneLock_3") == 1)
        {
            PlayerPrefs.SetInt("3_LevelLock_0", 1);
        }
        else
        {
            PlayerPrefs.SetInt("3_LevelLock_0", 0);
        }
        // Button states are set only here, so level keys changed while this scene is open show
        // after the next Start.
        for (int i = 0; i <= LevelLockSOne.Length - 1; i++)
        {
            if (PlayerPrefs.GetInt("0_LevelLock_" + i) == 1)
            {
                LevelLockSOne[i].interactable = true;
            }
            else
            {
                LevelLockSOne[i].interactable = false;
            }
        }
        for (int i = 0; i <= LevelLockSTwo.Length - 1; i++)
        {
            if (PlayerPrefs.GetInt("1_LevelLock_" + i) == 1)
            {
                LevelLockSTwo[i].interactable = true;
            }
            else
            {
                LevelLockSTwo[i].interactable = false;
            }
        }
        for (int i = 0; i <= LevelLockSThree.Length - 1; i++)
        {
            if (PlayerPrefs.GetInt("2_LevelLock_" + i) == 1)
            {
                LevelLockSThree[i].interactable = true;
            }
            else
            {
                LevelLockSThree[i].interactable = false;
            }
        }
        for (int i = 0; i <= LevelLockSFour.Length - 1; i++)
        {
            if (PlayerPrefs.GetInt("3_LevelLock_" + i) == 1)
            {
                LevelLockSFour[i].interactable = true;
            }
            else
            {
                LevelLockSFour[i].interactable = false;
            }
        }
        // Tiers are checked in order and only the first match counts. For example, Cash 2200 with
        // BuyGun_1 = 1 and BuyGun_2 = 0 fails the first test and opens the dialogue on the second.
        // Cash of 1000 or less never opens it.
        if (PlayerPrefs.GetInt("Cash") > 1000 && PlayerPrefs.GetInt("BuyGun_1") == 0)
        {
            UpgradeGunDialogue.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Cash") > 2000 && PlayerPrefs.GetInt("BuyGun_2") == 0)
        {
            UpgradeGunDialogue.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Cash") > 2500 && PlayerPrefs.GetInt("BuyGun_3") == 0)
        {
            UpgradeGunDialogue.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Cash") > 3200 && PlayerPrefs.GetInt("BuyGun_4") == 0)
        {
            UpgradeGunDialogue.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Cash") > 3900 && PlayerPrefs.GetInt("BuyGun_5") == 0)
        {
            UpgradeGunDialogue.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Cash") > 5000 && PlayerPrefs.GetInt("BuyGun_6") == 0)
        {
            UpgradeGunDialogue.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Cash") > 5800 && PlayerPrefs.GetInt("BuyGun_7") == 0)
        {
            UpgradeGunDialogue.SetActive(true);
        }

    }

    /// <summary>
    /// Yields one frame at a time until Advertisement.IsReady() returns true, then finishes.
    /// </summary>
    IEnumerator ShowAdWhenReady()
    {
        while (!Advertisement.IsReady())
        {
            yield return null;
        }
    }


    void Update()
    {
        // Saving every frame keeps "SceneNumber" in step with sceneIndexer even after
        // SceneSelectionBtn, which changes the index without saving it, so LevelLoading reads the
        // page currently shown.
        PlayerPrefs.SetInt("SceneNumber", sceneIndexer);
        // Overlays are refreshed every frame from the "SceneLock_i" keys, so an unlock written
        // while this scene is open shows on the next frame.
        for (int i = 0; i <= SceneLock.Length - 1; i++)
        {
            if (PlayerPrefs.GetInt("SceneLock_" + i) == 1)
            {
                Debug.Log("scene1");
                SceneLock[i].SetActive(false);
            }
            else
            {
                SceneLock[i].SetActive(true);
            }
        }




        // While Home is held, OnApplicationQuit runs every frame and resets "MainMenuLoading".
        if (Input.GetKey(KeyCode.Home))
        {
            
            OnApplicationQuit();
        }
    }

    /// <summary>
    /// "Next" and "Prev" move sceneIndexer by one within 0 to SceneSwipe.Length-1; at either end
    /// only the click sound plays. The new page is shown and the rest hidden. If the area is
    /// unlocked, its overlay is hidden and its story panel opens the first time. Example: at index
    /// 0 with SceneLock_1 = 1 and StorySceneTwo = 0, Next moves to 1, opens StorySceneTwo, types
    /// its text and saves the flag.
    /// </summary>
    public void BtnSceneController(string name)
    {
        if (name == "Next")
        {
            BtnSoundControl();
            if (sceneIndexer < SceneSwipe.Length - 1)
            {
                sceneIndexer++;
                PlayerPrefs.SetInt("SceneNumber", sceneIndexer);
                for (int i = 0; i <= SceneSwipe.Length - 1; i++)
                {
                    if (i == sceneIndexer)
                    {
                        SceneSwipe[i].SetActive(true);
                        // A locked area keeps its overlay and never opens its story, so the story
                        // waits until the area is reached while unlocked.
                        if (PlayerPrefs.GetInt("SceneLock_" + sceneIndexer) == 1)
                        {
                            SceneLock[sceneIndexer].SetActive(false);
                            if (sceneIndexer == 1 && PlayerPrefs.GetInt("StorySceneTwo") == 0)
                            {
                                StorySceneTwo.SetActive(true);
                                btnLetsPlayS2.gameObject.SetActive(true);
                                // Typing reads sceneIndexer, which already holds the new area, so
                                // the matching text is typed.
                                Txtdelay();
                              
                                PlayerPrefs.SetInt("StorySceneTwo", 1);
                            }
                            if (sceneIndexer == 2 && PlayerPrefs.GetInt("StorySceneThree") == 0)
                            {
                                StorySceneThree.SetActive(true);
                                btnLetsPlayS3.gameObject.SetActive(true);
                                Txtdelay();
                                PlayerPrefs.SetInt("StorySceneThree", 1);


                            }
                            if (sceneIndexer == 3 && PlayerPrefs.GetInt("StorySceneFour") == 0)
                            {
                                StorySceneFour.SetActive(true);
                                btnLetsPlayS4.gameObject.SetActive(true);
                                Txtdelay();
                                PlayerPrefs.SetInt("StorySceneFour", 1);

                            }
                        }
                        else
                        {
                            // Locked branch: the overlay stays up and no story flag changes.
                            SceneLock[sceneIndexer].SetActive(true);
                        }
                    }
                    else
                    {
                        SceneSwipe[i].SetActive(false);
                    }
                }
            }
        }
        // Mirrors the Next branch, stepping down instead; index 0 has no story check here because
        // its story is handled in Start.
        if (name == "Prev")
        {
            BtnSoundControl();
            if (sceneIndexer > 0)
            {
                sceneIndexer--;
                PlayerPrefs.SetInt("SceneNumber", sceneIndexer);
                for (int i = 0; i <= SceneSwipe.Length - 1; i++)
                {
                    if (i == sceneIndexer)
                    {
                        SceneSwipe[i].SetActive(true);
                        if (PlayerPrefs.GetInt("SceneLock_" + sceneIndexer) == 1)
                        {
                            SceneLock[sceneIndexer].SetActive(false);
                            if (sceneIndexer == 1 && PlayerPrefs.GetInt("StorySceneTwo") == 0)
                            {
                                StorySceneTwo.SetActive(true);
                                btnLetsPlayS2.gameObject.SetActive(true);
                               
                                Txtdelay();
                                PlayerPrefs.SetInt("StorySceneTwo", 1);
                            }
                            if (sceneIndexer == 2 && PlayerPrefs.GetInt("StorySceneThree") == 0)
                            {
                                StorySceneThree.SetActive(true);
                                btnLetsPlayS3.gameObject.SetActive(true);
                                Txtdelay();
                               
                                PlayerPrefs.SetInt("StorySceneThree", 1);
                            }
                            if (sceneIndexer == 3 && PlayerPrefs.GetInt("StorySceneFour") == 0)
                            {
                                StorySceneFour.SetActive(true);
                                btnLetsPlayS4.gameObject.SetActive(true);
                                Txtdelay();
                                PlayerPrefs.SetInt("StorySceneFour", 1);
                            }
                        }
                        else
                        {
                            SceneLock[sceneIndexer].SetActive(true);
                        }
                    }
                    else
                    {

                        SceneSwipe[i].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry point for the level buttons. The level number is only stored later, after
    /// LevelLoadEnum's waits.
    /// </summary>
    public void SelectLevel(int LevelNum)
    {
        levelCash.SetActive(false);
        StartCoroutine(LevelLoadEnum(LevelNum));
    }
    /// <summary>
    /// Called by EnumLoadingDelay once the slider is full.
    /// </summary>
    public void IsLevelLoad(int LevelNum)
    {
        StartCoroutine(LevelLoading(LevelNum));
    }
    /// <summary>
    /// After 2 seconds, saves LevelNum under "LevelNumber" and loads the scene for the saved
    /// "SceneNumber" 0 to 3. Any other value loads nothing.
    /// </summary>
    public IEnumerator LevelLoading(int LevelNum)
    {
        yield return new WaitForSeconds(2f);
        if (PlayerPrefs.GetInt("SceneNumber") == 0)
        {
            
            PlayerPrefs.SetInt("LevelNumber", LevelNum);
            Application.LoadLevel("MegaCitySceneWithNewBuildings");
            yield break;
        }
        if (PlayerPrefs.GetInt("SceneNumber") == 1)
        {
           
            PlayerPrefs.SetInt("LevelNumber", LevelNum);
            Debug.Log("Desrt Scene_________________________________");
            Application.LoadLevel("Desert Scene");
            yield break;
        }
        if (PlayerPrefs.GetInt("SceneNumber") == 2)
        {
            
            PlayerPrefs.SetInt("LevelNumber", LevelNum);
            Application.LoadLevel("Forest Scene");
            yield break;
        }
        if (PlayerPrefs.GetInt("SceneNumber") == 3)
        {
           
            PlayerPrefs.SetInt("LevelNumber", LevelNum);
            Application.LoadLevel("Snow Scene");
        }
    }
    /// <summary>
    /// Each call starts a new EnumLoadingDelay coroutine; the bar advances through a chain of these
    /// passes.
    /// </summary>
    public void LoadingDelay()
    {
        StartCoroutine(EnumLoadingDelay());
    }
    /// <summary>
    /// Each pass waits 0.01 s, adds Time.deltaTime to the slider, and pauses 1 s more if the value
    /// lands within 0.05 above a random whole number from 1 to 3 (Random.Range excludes the upper
    /// bound). For example, with about 0.016 added per pass and a roll of 2, a pass ending between
    /// 2.0 and 2.05 adds a one-second stall.
    /// </summary>
    public IEnumerator EnumLoadingDelay()
    {
        if (Loading)
        {
            if (LoadingSlider.value < LoadingSlider.maxValue)
            {
                int rand = Random.Range(1, 4);
                yield return new WaitForSeconds(0.01f);
                LoadingSlider.value += Time.deltaTime;
                if (LoadingSlider.value >= rand && LoadingSlider.value <= rand + 0.05f)
                {
                    yield return new WaitForSeconds(1f);
                }
                // StartCoroutine returns at once, so this pass goes straight on to the full-slider
                // check below. The chain ends when a pass finds the slider full.
                LoadingDelay();
            }
            // Loading is cleared after the load starts, so later re-armed calls, and this pass
            // once its nested call has loaded, start no second load.
            if (LoadingSlider.value >= LoadingSlider.maxValue && !Application.isLoadingLevel && Loading)
            {
                IsLevelLoad(curLevelNum);
                Loading = false;
            }
        }
    }
    /// <summary>
    /// Waits 1.5 s, shows the GameStart ad, waits 0.5 s, then stores the level and sets Loading
    /// before LoadingDelay, since EnumLoadingDelay exits while Loading is false and later loads
    /// curLevelNum.
    /// </summary>
    public IEnumerator LevelLoadEnum(int LevelNum)
    {
        yield return new WaitForSeconds(1.5f);
        AdsManager.instance.showAd(adLocation.GameStart);
        yield return new WaitForSeconds(.5f);

        LevelSelectSoundControl();
        curLevelNum = LevelNum;
        Loading = true;
        LoadingDelay();
        // If the slider was already full, the first pass starts the load and clears Loading before
        // returning, and the image stays hidden.
        if (Loading)
        {
            LoadingImage.SetActive(true);
        }
    }
    /// <summary>
    /// Disables all four Let's Play buttons so the panel cannot be closed mid-typing.
    /// TypeTextStoryPanel re-enables only the current area's button.
    /// </summary>
    public void Txtdelay()
    {
        StartCoroutine(TypeTextStoryPanel());
        btnLetsPlayS1.interactable = false;
        btnLetsPlayS2.interactable = false;
        btnLetsPlayS3.interactable = false;
        btnLetsPlayS4.interactable = false;
    }
    /// <summary>
    /// Appends one character every 0.08 s with a typing sound, so a 100-character text takes about
    /// 8 seconds. The text is added after whatever the Text field already holds.
    /// </summary>
    public IEnumerator TypeTextStoryPanel()
    {
        if (sceneIndexer == 0)
        {
            foreach (char letter in storySceneOneStrng.ToCharArray())
            {
                storySceneOneText.text += letter;
                TypingSoundControl();
                yield return new WaitForSeconds(0.08f);
            }

            btnLetsPlayS1.interactable = true;
        }
        if (sceneIndexer == 1)
        {
            foreach (char letter in storySceneTwoStrng.ToCharArray())
            {
                storySceneTwoText.text += letter;
                TypingSoundControl();
                yield return new WaitForSeconds(0.08f);
            }
            btnLetsPlayS2.interactable = true;
        }
        if (sceneIndexer == 2)
        {
            foreach (char letter in storySceneThreeStrng.ToCharArray())
            {
                storySceneThreeText.text += letter;
                TypingSoundControl();
                yield return new WaitForSeconds(0.08f);
            }
            btnLetsPlayS3.interactable = true;
        }
        if (sceneIndexer == 3)
        {
            foreach (char letter in storySceneFourStrng.ToCharArray())
            {
                storySceneFourText.text += letter;
                TypingSoundControl();
                yield return new WaitForSeconds(0.08f);
            }
            btnLetsPlayS4.interactable = true;
        }

    }
    /// <summary>
    /// Closes the gun-upgrade prompt opened in Start.
    /// </summary>
    public void CrossFunction()
    {
        UpgradeGunDialogue.SetActive(false);
    }
    /// <summary>
    /// Returns from the level page to the area picker within this scene.
    /// </summary>
    public void Back()
    {
        BtnSoundControl();
        panels[1].SetActive(false);
        panels[0].SetActive(true);
    }

    /// <summary>
    /// Leaves for the MainMenu scene after the click sound.
    /// </summary>
    public void Back_1()
    {
        BtnSoundControl();
        Application.LoadLevel("MainMenu");
    }
    public void Store()
    {

        StartCoroutine(StoreEnum());
    }

    /// <summary>
    /// Waits 2 seconds in total, then saves "Back" = 1 before loading the GunStore scene.
    /// </summary>
    public IEnumerator StoreEnum()
    {
        yield return new WaitForSeconds(1.5f);

        yield return new WaitForSeconds(.5f);
        BtnSoundControl();
        PlayerPrefs.SetInt("Back", 1);
        Application.LoadLevel("GunStore");


    }

    /// <summary>
    /// Hides every story panel and Let's Play button, whichever one was open.
    /// </summary>
    public void LetsPlay()
    {

        BtnSoundControl();
        StorySceneOne.SetActive(false);
        StorySceneTwo.SetActive(false);
        StorySceneThree.SetActive(false);
        StorySceneFour.SetActive(false);
        btnLetsPlayS1.gameObject.SetActive(false);
        btnLetsPlayS2.gameObject.SetActive(false);
        btnLetsPlayS3.gameObject.SetActive(false);
        btnLetsPlayS4.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity also calls this on quit. It sets "MainMenuLoading" to 0.
    /// </summary>
    public void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("MainMenuLoading", 0);
    }
    /// <summary>
    /// Sound plays only when "sound" is 1. The clip is played on this object's own AudioSource, so
    /// the referenced sources only supply clips.
    /// </summary>
    public void BtnSoundControl()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(BtnClickSound.clip);

        }
    }
    public void LevelSelectSoundControl()
    {

        if (PlayerPrefs.GetInt("sound") == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(LevelSelectSound.clip);

        }
    }
    public void TypingSoundControl()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(Typingsound.clip);
        }
    }
    /// <summary>
    /// Opens the level page for the named area and sets sceneIndexer to 0 to 3. It indexes
    /// SceneSwipe[0] to [3] directly, so four pages are needed. Lock state and story panels are not
    /// checked here, and "SceneNumber" is saved by Update on the next frame.
    /// </summary>
    public void SceneSelectionBtn(string name)
    {
        if (name == "City")
        {
            // The level-selection ad is shown only when "GamePlayFirstTime" is exactly 2.
            if (PlayerPrefs.GetInt("GamePlayFirstTime") == 2)
            {

                AdsManager.instance.showAd(adLocation.LevelSelection);
            }
            panels[1].SetActive(true);
            panels[0].SetActive(false);
            sceneIndexer = 0;
            Debug.Log("scene index number" + sceneIndexer);
            SceneSwipe[0].SetActive(true);
            SceneSwipe[1].SetActive(false);
            SceneSwipe[2].SetActive(false);
            SceneSwipe[3].SetActive(false);
        }

        if (name == "Desert")
        {
            if (PlayerPrefs.GetInt("GamePlayFirstTime") == 2)
            {

                AdsManager.instance.showAd(adLocation.LevelSelection);
            }
            panels[1].SetActive(true);
            panels[0].SetActive(false);
            SceneSwipe[0].SetActive(false);
            SceneSwipe[1].SetActive(true);
            SceneSwipe[2].SetActive(false);
            SceneSwipe[3].SetActive(false);
            sceneIndexer = 1;
            Debug.Log("scene index number" + sceneIndexer);
            SceneSwipe[1].SetActive(true);
        }


        if (name == "Forest")
        {
            if (PlayerPrefs.GetInt("GamePlayFirstTime") == 2)
            {

                AdsManager.instance.showAd(adLocation.LevelSelection);
            }
            panels[1].SetActive(true);
            panels[0].SetActive(false);
            sceneIndexer = 2;
            SceneSwipe[0].SetActive(false);
            SceneSwipe[1].SetActive(false);
            SceneSwipe[2].SetActive(true);
            SceneSwipe[3].SetActive(false);
            Debug.Log("scene index number" + sceneIndexer);

        }


        if (name == "Snow")
        {
            if (PlayerPrefs.GetInt("GamePlayFirstTime") == 2)
            {
                AdsManager.instance.showAd(adLocation.LevelSelection);
            }
            panels[1].SetActive(true);
            panels[0].SetActive(false);
            sceneIndexer = 3;
            SceneSwipe[0].SetActive(false);
            SceneSwipe[1].SetActive(false);
            SceneSwipe[2].SetActive(false);
            SceneSwipe[3].SetActive(true);
            Debug.Log("scene index number" + sceneIndexer);

        }
    }
}
