/*
 * Runs the main menu scene. On start it requests ads, shows a menu ad when the saved
 * GamePlayFirstTime flag is 1, gives 500 cash on the first run and shows the balance. UI buttons
 * pass a string name to the handlers, which branch to load scenes, open panels after short delays,
 * open store pages or page through the help images. Endless mode chains coroutines: a delay and an
 * ad, then a loading image whose slider is filled by coroutines that restart themselves, then a
 * scene chosen from a saved counter that cycles through four scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUIManagerScript : MonoBehaviour
{
	public GameObject[] HelpImageSwipe;
	public GameObject MainMenuPanel;
	public GameObject LoadingImage;
	public GameObject SettingPannel;
	public GameObject HelpPannel;
	public GameObject HNextButton;
	public GameObject HPrevButton;
	public GameObject ExitMenu;
	public Button BtnExitYes;
	public Button BtnExitNo;
	/// <summary>
	/// Index of the one help image that is active. HelpImageController keeps it within 0 to
	/// HelpImageSwipe.Length-1.
	/// </summary>
	public int HelpIndexer = 0;
	public Slider LoadingSlider;
	/// <summary>
	/// Gates the slider coroutines. Once it is false, a new run does nothing, so the chain stops.
	/// </summary>
	public bool Loading=false;
	/// <summary>
	/// Keeps Update from reopening the exit menu while Escape is held. Only the "ENo" button clears
	/// it.
	/// </summary>
	public bool isExit=false;
	LevelManagerScript LevelManager;
	public Text totalCashText;
	/// <summary>
	/// Static, so other scenes can read it. It is reset here and set only by the "SMode" button.
	/// </summary>
	public static bool isscene;
	public AudioSource BtnClickSound;

	void Start()
	{
		isscene = false;
		AdsManager.instance.requestUnity ();
		AdsManager.instance.requestChartboost ();
		AdsManager.instance.requestInterstitial ();
		Loading = true;
		if (PlayerPrefs.GetInt ("GamePlayFirstTime") == 1) {
			AdsManager.instance.showAd (adLocation.MainMenu);
		}

		isExit = false;
		GameManagerScript.UpgradeGunClick = false;
		// The help pages start on the first image, so there is nothing to go back to.
		HPrevButton.SetActive(false);
		// Only a first run, with no balance saved yet, starts with 500; a spent balance of 0 stays.
		if(!PlayerPrefs.HasKey("Cash")){PlayerPrefs.SetInt("Cash",500);}
		totalCashText.text=PlayerPrefs.GetInt("Cash").ToString();
		
	}
	// Update is called once per frame
	void Update()
	{
	// GetKey is true on every frame the key is held. The isExit check makes the menu open only
	// once until it is dismissed.
	if(Input.GetKey(KeyCode.Escape)&&isExit==false)
		{
			ExitMenu.SetActive(true);
			isExit=true;
		}

		if (Input.GetKey (KeyCode.Home))
		{
			OnApplicationQuit();
		}



	}
	/// <summary>
	/// Every call plays the click sound first. A name that matches no branch does nothing more.
	/// </summary>
	public void MainMenuUIController(string btnName)
	{
		BtnSoundControl();
		if(btnName=="SMode")
		{
			AdsManager.instance.showAd (adLocation.SceneSelection);
			PlayerPrefs.SetString("SceneName","SMode");
			Application.LoadLevel("LevelSelection");
			isscene = true;
		}
		else if(btnName=="EMode")
		{
			PlayerPrefs.SetString("SceneName","EMode");
			// The scene name is saved now and again at the end of EndlessModeEnum.
			StartCoroutine(EndlessModeEnum());
		}
		else if(btnName=="Setting")
		{
			StartCoroutine(SettingEnum());
		}
		else if(btnName=="Store")
		{
			StartCoroutine(GunstoreEnum());
		}
		else if(btnName=="Help")
		{
			StartCoroutine(HelpEnum());
		}
		else if(btnName=="Rate"){Application.OpenURL("https://play.google.com/store/apps/details?id=com.oreogames.mountain.Sniper.combat.shooting.criminal.attack");}

		else if (btnName == "More") 
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Lantezo+Studio+-+Best+Shooting+Games+For+Free");
		}
		
		else if(btnName=="Close")
		{
			// Close hides both panels, whichever one is open.
			SettingPannel.SetActive(false);
			HelpPannel.SetActive(false);
		}

	}
	public void HelpImageController(string name)
	{
		BtnSoundControl();
		if(name=="HNext")
		{
			// At the last image a "HNext" press changes nothing, but the button visibility below
			// is still refreshed.
			if (HelpIndexer < HelpImageSwipe.Length-1) 
			{
				HelpIndexer+=1;
				// Turns on only the image at the new index and turns off all the others.
				for(int i=0;i<=HelpImageSwipe.Length-1;i++)
				{
					if(i==HelpIndexer)
						HelpImageSwipe[i].SetActive(true);
					else	
						HelpImageSwipe[i].SetActive(false);
				}
			}
		}
		if(name=="HPrev")
		{
			if (HelpIndexer>0) 
			{
				HelpIndexer-=1;
				for(int i=0;i<=HelpImageSwipe.Length-1;i++)
				{
					if(i==HelpIndexer)
						HelpImageSwipe[i].SetActive(true);
					else
						HelpImageSwipe[i].SetActive(false);
				}
			}
		}
		// Recomputed on every call. With 3 images and index 2, Next is hidden and Prev is shown.
		if (HelpIndexer == HelpImageSwipe.Length-1) 
		{
			HNextButton.SetActive (false);
	
		} else 
		{
			HNextButton.SetActive(true);
		}
		if(HelpIndexer==0)
		{
			HPrevButton.SetActive(false);
		}else{HPrevButton.SetActive(true);}


	}


	




	public IEnumerator GunstoreEnum()
	{
		yield return new WaitForSeconds (0.5f);
		PlayerPrefs.SetInt("Back",0);
		Application.LoadLevel("GunStore");
	}

	/// <summary>
	/// The two waits add up to a 1.5 second delay before the panel appears.
	/// </summary>
	public IEnumerator HelpEnum()
	{
		yield return new WaitForSeconds (1f);
		yield return new WaitForSeconds (0.5f);
		HelpPannel.SetActive (true);
	}
	public IEnumerator SettingEnum()
	{
		yield return new WaitForSeconds (1f);
		yield return new WaitForSeconds (0.5f);
		SettingPannel.SetActive (true);
	}



	
	/// <summary>
	/// Waits 1.5 s, shows the ad, waits 0.5 s more, then shows the loading image and starts the
	/// endless-mode slider.
	/// </summary>
	public IEnumerator EndlessModeEnum()
	{
		yield return new WaitForSeconds (1.5f);
		AdsManager.instance.showAd (adLocation.SceneSelection);
		yield return new WaitForSeconds (0.5f);
		Debug.Log ("sndless mode number before loading");
		Debug.Log ("sndless mode number after loading");


		LoadingImage.SetActive(true);
		LoadingDelayEM();
		PlayerPrefs.SetString("SceneName","EMode");
		Debug.Log ("bbbbbbbbbbbbbbbb_____");
		Debug.Log ("sndless mode number before loading");
	}

	public void LoadingDelay()
	{
		StartCoroutine (EnumLoadingDelay());

	}
	/// <summary>
	/// Each run waits 0.02 s, adds the frame's deltaTime to the slider, then starts the next run
	/// through LoadingDelay. The image is hidden only once the slider reaches maxValue.
	/// </summary>
	public IEnumerator EnumLoadingDelay()
	{
		if(Loading==true)
		{	
			if(LoadingSlider.value<LoadingSlider.maxValue)
			{	
				// An int from 1 to 3, since the upper bound is exclusive. If rand is 2 and the
				// slider lands at 2.03, the run pauses for 1 s.
				int rand=Random.Range(1,4);
				yield return new WaitForSeconds(0.02f);
				LoadingSlider.value+= Time.deltaTime;
				if(LoadingSlider.value>=rand&&LoadingSlider.value<=rand+0.05f)
				{
					yield return new WaitForSeconds(1f);
				}
				LoadingDelay();
			}
			if(LoadingSlider.value>= LoadingSlider.maxValue)
			{
				Loading=false;
				LoadingImage.SetActive(false);
			}
		}
	}

	public void LoadingDelayEM()
	{
		Loading = true;
		StartCoroutine (EnumLoadingDelayEM());
	}
	/// <summary>
	/// Fills the slider in the same way as EnumLoadingDelay, but when it is full it starts the
	/// scene load instead of hiding the image.
	/// </summary>
	public IEnumerator EnumLoadingDelayEM()
	{
		Debug.Log ("ccccccccccccc_____");
		if(Loading==true)
		{
			Debug.Log ("ccccccccccccc_____");
			if(LoadingSlider.value<LoadingSlider.maxValue)
			{
				int rand=Random.Range(1,4);
				yield return new WaitForSeconds(0.02f);
				LoadingSlider.value+= Time.deltaTime;
				if(LoadingSlider.value>=rand&&LoadingSlider.value<=rand+0.05f)
				{
					yield return new WaitForSeconds(1f);
				}
				Debug.Log("cccccccccccccc");
				StartCoroutine (EnumLoadingDelayEM());

			}
			// Setting Loading to false right after starting the load means any later run skips the
			// whole body, so the load starts only once.
			if (LoadingSlider.value >= LoadingSlider.maxValue && !Application.isLoadingLevel && Loading) {
					IsLevelLoad ();
					Loading = false;
			}
		}
	}




	public void IsLevelLoad()
	{
		StartCoroutine(LevelLoading());
	}

	/// <summary>
	/// Waits 2 s and reads EMSceneNumber, which is 0 if unset. It saves that value as
	/// EMCurrentScene, stores the next number mod 4 and loads the matching scene. For example, 3
	/// loads Snow Scene and stores 0. Any other value loads nothing.
	/// </summary>
	public IEnumerator LevelLoading()
	{
			yield return new WaitForSeconds(2f);
			if(PlayerPrefs.GetInt("EMSceneNumber")==0){PlayerPrefs.SetInt("EMCurrentScene",0);PlayerPrefs.SetInt("EMSceneNumber",1);
				Application.LoadLevel("MegaCitySceneWithNewBuildings");
			}
			else if(PlayerPrefs.GetInt("EMSceneNumber")==1){PlayerPrefs.SetInt("EMCurrentScene",1);PlayerPrefs.SetInt("EMSceneNumber",2);
				Application.LoadLevel("Desert Scene");
			}
			else if(PlayerPrefs.GetInt("EMSceneNumber")==2){PlayerPrefs.SetInt("EMCurrentScene",2);PlayerPrefs.SetInt("EMSceneNumber",3);
				Application.LoadLevel("Forest Scene");
			}
			else if(PlayerPrefs.GetInt("EMSceneNumber")==3){PlayerPrefs.SetInt("EMCurrentScene",3);PlayerPrefs.SetInt("EMSceneNumber",0);
				Application.LoadLevel("Snow Scene");
			}
	}
	/// <summary>
	/// Unity also calls this when the app quits, and Update calls it when the Home key is held.
	/// </summary>
	public  void OnApplicationQuit()
	{
		PlayerPrefs.SetInt ("MainMenuLoading", 0);

	}
	public void BtnExitYesNo(string btnName)
	{
		
		if (btnName == "EYes") 
		{

			// Application.Quit is ignored in the editor, so the lines after it still run there.
			Application.Quit();
			PlayerPrefs.SetInt("MainMenuLoading",0);
			Debug.Log ("Exit");
		} 
		else if (btnName == "ENo") 
			{
				ExitMenu.SetActive (false);
				isExit = false;
			}		
		else if(btnName=="Game1")
			{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.oreogames.counter.terrorist.shooting.critical.strike.attack");
			}
		else if(btnName=="Game2")
			{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.oreogames.modern.sniper.shoot.terrorist.strike.shooting");
			}
		 
		
	
	}

	/// <summary>
	/// Plays the clip of BtnClickSound through this object's own AudioSource, and only when the
	/// saved "sound" flag is 1.
	/// </summary>
	public void BtnSoundControl()
	{
		if(PlayerPrefs.GetInt("sound")==1)
		{
			GetComponent<AudioSource>().PlayOneShot(BtnClickSound.clip);
		}

	}



}
