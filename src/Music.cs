/*
 * Plays looping background music and a looping engine sound on AudioSources that Start adds to
 * this object, and adds a skid sound when playSkiddingSound is called. Volumes come from the
 * PlayerPrefs keys backGroundVolume and fxSoundVolume, defaulting to 0.25 and 1. The volume, pitch
 * and clip methods use the sources that playSound and playCarSound create, so those must run
 * first.
 */
using UnityEngine;
[System.Serializable]

public class Music : MonoBehaviour {
	
	
public AudioClip     backGround_Music;
public AudioClip     backGround_gamePlay;


public AudioClip     car_Sound;
/// <summary>
/// Static, so it can be set without a reference to this component. It only reaches the engine
/// source when playCarSound or adjustPitch runs.
/// </summary>
public static float  car_SoundPitch;

public AudioClip     skidSoundClip;

AudioSource skidSound;
AudioSource backGround;
AudioSource carSound_Source;

public virtual void Start(){
	PlayerPrefs.SetInt("tranmission", 1);
	
	// Reset to 0 here, so the engine source starts at pitch 0 until adjustPitch applies a new
	// value.
	car_SoundPitch = 0;
	playSound();
	playCarSound();
	
}

public virtual void Update(){}

public virtual void OnGUI(){}

public virtual void playSound(){
	
	backGround = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
	backGround.loop = true;
	backGround.clip = backGround_Music;
	
	backGround.volume = 0.25f;
	backGround.Play();
	
	// A stored volume overrides the 0.25 set before Play.
	if(PlayerPrefs.HasKey("backGroundVolume")){
		backGround.volume = PlayerPrefs.GetFloat("backGroundVolume");
	}else{
		backGround.volume = 0.25f;
	}
}


public virtual void VolumeUp_Music(){
	PlayerPrefs.SetInt("Music_pref",1);
	// Raises the volume in 0.025 steps while it is below 0.25, e.g. 0.2 becomes 0.225 and is
	// saved.
	if(backGround.volume < 0.25f){
	
		backGround.volume += 0.025f;
		PlayerPrefs.SetFloat("backGroundVolume", backGround.volume);
	}
}
public virtual void VolumeDown_Music(){

	PlayerPrefs.SetInt("Music_pref",0);
	if(backGround.volume >= 0)
		{
		backGround.volume -= 0.025f;
		PlayerPrefs.SetFloat("backGroundVolume", backGround.volume);
		}
}

public virtual void gamePlaySound(){
	backGround.clip = backGround_gamePlay;
	backGround.Play();
}

public virtual void menuSound(){
	backGround.clip = backGround_Music;
	backGround.Play();
}



public virtual void playCarSound(){
		carSound_Source = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		carSound_Source.loop = true;
		carSound_Source.clip = car_Sound;
	
	
		carSound_Source.volume = 1;
		carSound_Source.Play();
	
		carSound_Source.pitch = car_SoundPitch;
	
		addCarSoundVolume();
	
}

public virtual void adjustPitch(){
	
		carSound_Source.pitch = car_SoundPitch;
	
}

public virtual void adjustVolume(){
	
		carSound_Source.volume = 0;
	
}

public virtual void adjustCarFX(){
	
		addCarSoundVolume();
	
}

public virtual void addCarSoundVolume(){
		
	if(PlayerPrefs.HasKey("fxSoundVolume")){
		
		carSound_Source.volume = PlayerPrefs.GetFloat("fxSoundVolume");
		
	}else{
		
		carSound_Source.volume = 1;
		
	}
	
		
}


public virtual void playSkiddingSound(){

	// Each call adds another AudioSource component to this object.
	skidSound = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
	skidSound.clip = skidSoundClip;
	
	skidSound.volume = 0.05f;
	skidSound.pitch = 0.65f;
	skidSound.Play();
	
	if(PlayerPrefs.HasKey("fxSoundVolume")){
		
			// The skid volume ends up as the smaller of 0.05 and the stored FX volume.
			if(PlayerPrefs.GetFloat("fxSoundVolume") < 0.05f)
			   
				skidSound.volume = PlayerPrefs.GetFloat("fxSoundVolume");
			else
		   		skidSound.volume = 0.05f;
	}
	else
		skidSound.volume = 0.05f;
	
}

public virtual void Main()
{
}
}
