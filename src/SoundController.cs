/*
 * Stores the music and sound on/off settings in PlayerPrefs, both on by default. It copies them
 * onto the toggles only when scene index 0 is loaded, and plays or stops the music source to match
 * the saved flag. The toggle handlers write the flags back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour {
	public Toggle music;
	public AudioSource Musix;
	public Toggle sound;
	public AudioSource Sound;
	// Use this for initialization
	void Start () {
		
		// The "_first" flags mark that the defaults were written, so a later saved 0 is not reset
		// to 1 on the next start.
		if (PlayerPrefs.GetInt ("music_first") == 0) 
		{
			PlayerPrefs.SetInt("music",1);
			PlayerPrefs.SetInt("music_first",1);
		}
		
		if (PlayerPrefs.GetInt ("sound_first") == 0) 
		{
			PlayerPrefs.SetInt("sound",1);
			PlayerPrefs.SetInt("sound_first",1);
		}
		
		
		CheckSoundToggle ();
		
		if (PlayerPrefs.GetInt ("music") == 1)
		{
			if(Application.loadedLevel==0)
			{music.isOn=true;}
			Musix.Play();
		}
		else
		{
			if(Application.loadedLevel==0)
			{music.isOn=false;}
			Musix.Stop();
		}
		
	}
	
	
	void CheckSoundToggle()
	{
		if (PlayerPrefs.GetInt ("sound") == 1)
		{
			if(Application.loadedLevel==0)
			{
				sound.isOn=true;}
		}
		else
		{
			if(Application.loadedLevel==0)
			{sound.isOn=false;}
		}
	}
	
	public void ToggleMusic()
	{
		
		if (music.isOn)
		{
			
			PlayerPrefs.SetInt ("music",1);
			Musix.Play();
		}
		else
		{
			PlayerPrefs.SetInt ("music",0);
			
			Musix.Pause();
		}
	}
	
	public void ToggleSound()
	{
		
		// Only stores the flag; the menu script's click sound reads it.
		if (sound.isOn)
		{
			
			PlayerPrefs.SetInt ("sound",1);
		}
		else
		{
			PlayerPrefs.SetInt ("sound",0);
		}
	}
	
	
}
