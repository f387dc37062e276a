using UnityEngine;

public class ManagerAudio : MonoBehaviour
{
	// Positions in clips of the effects and music that the menus name.
	public enum Effects { Confirm = Constants.AUDIO_MENUSELEC_POSITION }
	public enum Audios { Menu = Constants.MUSIC_MENU, Battle = Constants.MUSIC_GAME }

	public static ManagerAudio instance  = null;
	public AudioClip[] clips;
	//Effects
	public AudioSource effectsP1;
	public AudioSource effectsP2;
	public AudioSource earthquakeSoundP1;
	public AudioSource speedPlanetSoundP1;
	public AudioSource shieldSoundP1;
	public AudioSource earthquakeSoundP2;
	public AudioSource speedPlanetSoundP2;
	public AudioSource shieldSoundP2;
	public AudioSource explosionSoundP1, explosionSoundP2, iceSoundP1, iceSoundP2;

	//Music
	public AudioSource musicGame;

	bool  musicSatus, soundSatus;
	public SpriteRenderer renderSound, renderMusic;

	/// <summary>
	/// The first instance becomes the shared one. A duplicate from a reloaded scene destroys its
	/// own object and does nothing more.
	/// </summary>
	void Awake ()
	{
		//Check if instance already exists
		if (instance == null)
			
			//if not, set instance to this
			instance = this;
		
		//If instance already exists and it's not this:
		else if (instance != this) {
			
			//Destroy this, this enforces our singleton pattern so there can only be one instance of ManagerAudio.
			Destroy (gameObject);    
			return;
		}

		//Sets this to not be destroyed when reloading scene
		DontDestroyOnLoad(gameObject);
		CheckSoundStatus();
	}

	/// <summary>
	/// Reads the saved music and sound flags, where a missing key counts as ON, and updates the
	/// toggle icons. Music starts clip 7 only if nothing is already playing, so calling this again
	/// does not restart the track.
	/// </summary>
	public void CheckSoundStatus ()
	{
		musicSatus = PlayerPrefs.GetString (Constants.PREF_MUSIC, "ON") == "ON";
		soundSatus = PlayerPrefs.GetString (Constants.PREF_SOUND, "ON") == "ON";

		if (!musicSatus) {
			StopMusic();
			renderMusic.sprite = Resources.Load<Sprite> ("Images/musica_off");
		}else{
		
			if (!musicGame.isPlaying) {
				PlayMusic(Constants.MUSIC_MENU);
			}
			renderMusic.sprite = Resources.Load<Sprite> ("Images/musica_on");

		}

		if (!soundSatus) {
			renderSound.sprite = Resources.Load<Sprite> ("Images/sonido_off");
		}else{
		
			renderSound.sprite = Resources.Load<Sprite> ("Images/sonido_on");
		}
	
	}
	//Methods to control SFX events
	public void PlayEffectPlayerOne (int effect)
	{
		if(soundSatus){
			effectsP1.clip = clips [effect];
			// Clip 4 plays a little quieter, on both players' channels; every other clip plays at
			// full volume.
			if (effect == Constants.AUDIO_JUMP_POSITION) {
				effectsP1.volume = 0.8f;
			} else {
				effectsP1.volume = 1.0f;
			}
			effectsP1.Play ();
		}
	}

	public void PlayEffectPlayerTwo (int effect)
	{
		if(soundSatus){
			effectsP2.clip = clips [effect];
			if (effect == Constants.AUDIO_JUMP_POSITION) {
				effectsP2.volume = 0.8f;
			} else {
				effectsP2.volume = 1.0f;
			}
			effectsP2.Play ();
		}
	}

	public void PlaySpeedPlanetPlayerOne ()
	{
		if(soundSatus){speedPlanetSoundP1.Play ();}
	}

	/// <summary>
	/// Stop calls are skipped too when sound is off, so a loop started before sound was turned off
	/// keeps playing until StopAllSounds.
	/// </summary>
	public void StopSpeedPlanetPlayerOne ()
	{
		if(soundSatus){speedPlanetSoundP1.Stop();}
	}

	public void PlaySpeedPlanetPlayerTwo ()
	{
		if(soundSatus){speedPlanetSoundP2.Play ();}
	}

	public void StopSpeedPlanetPlayerTwo ()
	{
		if(soundSatus){speedPlanetSoundP2.Stop();}
	}
	public void PlayShieldSoundPlayerOne ()
	{
		if(soundSatus){shieldSoundP1.Play();}
	}

	public void StopShieldSoundPlayerOne ()
	{
		if(soundSatus){shieldSoundP1.Stop();}
	}

	public void PlayShieldSoundPlayerTwo ()
	{
		if(soundSatus){shieldSoundP2.Play();}
	}

	public void StopShieldSoundPlayerTwo ()
	{
		if(soundSatus){shieldSoundP2.Stop();}
	}

	public void PlayEarthquakeSoundPlayerOne ()
	{
		if(soundSatus){earthquakeSoundP1.Play();}
	}
	public void PlayEarthquakeSoundPlayerTwo ()
	{
		if(soundSatus){earthquakeSoundP2.Play();}
	}

	public void PlayExplosionSoundPlayerOne() {
		if(soundSatus){explosionSoundP1.Play();}
	}

	public void PlayExplosionSoundPlayerTwo() {
		if(soundSatus){explosionSoundP2.Play();}
	}

	public void PlayIceSoundPlayerOne(){
		if(soundSatus){iceSoundP1.Play();}
	}

	public void PlayIceSoundPlayerTwo(){
		if(soundSatus){iceSoundP2.Play();}
	}
	public void StopIceSoundPlayerOne(){
		if(soundSatus){iceSoundP1.Stop();}
	}
	
	public void StopIceSoundPlayerTwo(){
		if(soundSatus){iceSoundP2.Stop();}
	}
	/// <summary>
	/// Stops every effect source whatever the sound setting is, and leaves the music and explosion
	/// sources playing.
	/// </summary>
	public void StopAllSounds(){
		Debug.Log("hola");
		effectsP1.Stop();
		effectsP2.Stop();
		earthquakeSoundP1.Stop();
		speedPlanetSoundP1.Stop();
		shieldSoundP1.Stop();
		earthquakeSoundP2.Stop();
		speedPlanetSoundP2.Stop();
		shieldSoundP2.Stop();
		iceSoundP1.Stop();
		iceSoundP2.Stop();
	}

//	Methods to control the music on our game.
	public void StopMusic ()
	{
		musicGame.Stop ();
	}

	/// <summary>
	/// The index selects from the same clips array that the effects use; with music off, nothing
	/// plays or changes.
	/// </summary>
	public void PlayMusic (int music)
	{
		if(musicSatus){
			musicGame.clip = clips [music];
			musicGame.Play ();
		}
	}
}
