/*
 * Plays menu button sounds through one AudioSource added at start. It keeps the object alive
 * across scene loads and stores the volume in player preferences. Other scripts trigger the clips
 * by method name, for example through SendMessage("buttonPressed_Menu").
 */
using UnityEngine;


public class FXSound : MonoBehaviour {

	public AudioClip buttonMenu_Sound;
    public AudioClip buttonSettings_Sound;
    public AudioClip buttonSetCar_Sound;
    public AudioClip buttonSelect_Sound;
    public AudioClip buttonRace_Sound;

    private AudioSource fxSound;

	// Use this for initialization
	void Start () {

        playSound();


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){

	}

    public void playSound()
    {
        fxSound = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        fxSound.loop = true;

        DontDestroyOnLoad(gameObject);

		// Without a saved value the volume starts at full, 1.
		if(PlayerPrefs.HasKey("fxSoundVolume"))
        	fxSound.volume = PlayerPrefs.GetFloat ("fxSoundVolume");
		else
			fxSound.volume = 1;
    }

    //Control Panel (Click)
    public void VolumeUp_FX()
    {
        // FX_pref records the last direction pressed, 1 for up and 0 for down, and is written even
        // when the volume doesn't change.
        PlayerPrefs.SetInt ("FX_pref",1);
        if (fxSound.volume < 1.0f)
        {
            // Steps are 0.1, and the guard stops increases once the volume reaches 1.
            fxSound.volume = fxSound.volume + 0.1f; //increase by 10%
            PlayerPrefs.SetFloat("fxSoundVolume", fxSound.volume);
        }
    }
    
    public void VolumeDown_FX()
    {
        PlayerPrefs.SetInt ("FX_pref",0);
        if (fxSound.volume >= 0.0f)
        {
            fxSound.volume = fxSound.volume - 0.1f; //decrease by 10%
            PlayerPrefs.SetFloat("fxSoundVolume", fxSound.volume);
        }
    }

    
    public void buttonPressed_Race()
    {
        // PlayOneShot layers the clip over whatever the source is playing instead of replacing its
        // clip.
        fxSound.PlayOneShot(buttonRace_Sound);
    }
    public void buttonPressed_Menu()
    {
        fxSound.PlayOneShot(buttonMenu_Sound);
    }
    public void buttonPressed_Select()
    {
        fxSound.PlayOneShot( buttonSelect_Sound);
    }
    public void buttonPressed_SetCar()
    {
        fxSound.PlayOneShot(buttonSetCar_Sound);
    }
    public void buttonPressed_Settings()
    {
        fxSound.PlayOneShot(buttonSettings_Sound);
    }

    
}
