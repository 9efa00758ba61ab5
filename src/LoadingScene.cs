/*
 * Splash step: on start it calls AdsManager's requestBanner and initstartApp, then after 1.5 s
 * shows a splash ad, on Android only, waits 0.5 s more and loads MainMenu asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        StartCoroutine(loading());
        AdsManager.instance.requestBanner();
        AdsManager.instance.initstartApp();

    }
    IEnumerator loading()
    {
        yield return new WaitForSeconds(1.5f);

        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("loading scene");
            AdsManager.instance.showAd(adLocation.SplashAd);
        }
        Debug.Log("load main menu before");
        yield return new WaitForSeconds(.5f);
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MainMenu");
        Debug.Log("load main menu after");
    }
}
