using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		StartApp.StartAppWrapper.loadAd ();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// False means StartApp did not consume Back, so the app quits.
			if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
			{
				exit();
			}
		}
	}
	
	private void exit()
	{
		Application.Quit();
	}
}
