using UnityEngine;
using System.Collections.Generic;

public class SoundsManager : MonoBehaviour {
	
	//SOUND CLIPS
	//-----------
	public AudioClip[] Auch;
	public AudioClip JumpLong;
	public AudioClip BoxHitOnShield;
	public AudioClip MoveBoxSound;
	public AudioClip Landing;
	public AudioClip BoxLineDestroy;
	public AudioClip MetalBoxFall;
	public AudioClip CartonBoxFall;
	public AudioClip Explode;
	public AudioClip Lightning;
	public List<AudioClip> MenuSounds;
	public List<AudioClip> GamePlaySounds;
	private List<AudioClip> mCurrentPlayList;
	public List<AudioClip> BonusSounds;
	
	//SOUND MANAGING
	//----------------
	
	//we need one sound manager for the whole app and that app to be available from all the other scripts
	//if we have mupltiple sound managers. it sucks. So we declare a simple singletton pattern.
	private static SoundsManager mInstance;
	public static SoundsManager Instance {
		get {
			return mInstance;
		}
	}

	private float mUpdateInterval = 1;
	private float mNextUpdateTime;

	//variables that include links to repetitive sounds
	private GameObject mWalkSoundGO;
	private GameObject mLandingSoundGO;
	private GameObject mMoveBoxesSoundGO;

	//boolean that controls whether sounds are currently enabled
	private bool mSoundEnabled;

	//list of all audio sources on the current level.
	//Should be added additional audio sources to this list
	//when they are created to be able to switch them on and off by managing their volume.
	private List<AudioSource> mAudioSources;

	void Start() {

		//we need to assign a link to the instance to the singleton variable
		mInstance = this;
		//here we initialize the list of sources
		mAudioSources = new List<AudioSource> ();

		//we need to figure out whether previousl;y all sounds were turned off
		LoadSoundPrefs ();

		// This starts at 0.2 volume (0 when muted), but the AddSource call below then sets the volume
		// to 1 or 0 depending on the mute setting.
		PlayMenuBackground ();
		//the background music on the scene must immediatedly be added to the source list
		//otherwise, the volume will stay on, even if all sound is supposedly turned off
		AddSource (audio, mAudioSources);
	}

	public void PlayMenuBackground()
	{
		// A call does nothing if the current clip already belongs to this list, so repeated calls
		// don't restart the music. An empty list would throw in Random.Range.
		if (!MenuSounds.Contains (audio.clip)) {
			audio.clip = MenuSounds [Random.Range (0, MenuSounds.Count)];
			audio.Play ();  
			audio.volume = mSoundEnabled ? 0.2f : 0f;
			mCurrentPlayList = MenuSounds;
		}
	}

	public void PlayGamePLayBackground()
	{
		if (!GamePlaySounds.Contains (audio.clip)) {
			audio.clip = GamePlaySounds [Random.Range (0, GamePlaySounds.Count)];
			audio.Play ();  
			audio.volume = mSoundEnabled ? 0.2f : 0f;
			mCurrentPlayList = GamePlaySounds;
		}
	}

	void Update() {

		// The music is checked about once per second, not every frame.
		if (mNextUpdateTime < Time.time) {
			mNextUpdateTime = Time.time + mUpdateInterval;
			CheckMusicPlay();
		}
	}	

	private void LoadSoundPrefs()
	{
		// A missing key reads as 0, so sound is on by default. The value 1 means muted.
		mSoundEnabled = PlayerPrefs.GetInt (Constants.cSoundPrefName) == 0? true : false;
	}

	private void ChangeSoundPrefs()
	{
		mSoundEnabled = !mSoundEnabled;
		if (mSoundEnabled) {
			// The stored value is the inverse of mSoundEnabled: 0 means on, 1 means muted.
			PlayerPrefs.SetInt (Constants.cSoundPrefName, 0);
		} else {
			PlayerPrefs.SetInt (Constants.cSoundPrefName, 1);
		}
	}

	private void CheckMusicPlay()
	{
		if (!audio.isPlaying) {

			if (mCurrentPlayList != null){
				// When a track ends, another random track from the same list is picked, and it can
				// be the same one.
				audio.clip = mCurrentPlayList[Random.Range(0, mCurrentPlayList.Count)];
			}

			audio.Play();
			Debug.Log("Audio is not still playing");
		} else {
			
		}
	}
	
	private void AddSource(AudioSource newSource, List<AudioSource> sources)
	{
		sources.Add (newSource);
		// Every registered source is forced to full volume or silence, which overrides any volume
		// set before registration.
		newSource.volume = mSoundEnabled ? 1f : 0f;
	}
	
	public void PlaySound(AudioClip sound)
	{
		PlaySound (sound, 1.0f);
	}

	public GameObject PlaySound(AudioClip sound, float soundValue)
	{
		//soundValue represents the proportion of sound being played. Thus, can't be less than 0 or mor ethan 1
		soundValue = Mathf.Clamp01 (soundValue);

		GameObject soundObj = new GameObject(sound.name);
		AudioSource audioSource = soundObj.AddComponent<AudioSource>();
		soundObj.AddComponent<DestroyGO> ();
		DestroyGO audioPlayer = soundObj.GetComponent <DestroyGO>();
		
		soundObj.audio.clip = sound;
		soundObj.audio.Play ();
		AddSource (audioSource, mAudioSources);
		soundObj.audio.volume *= soundValue;

		//find running instance of our App Root
		AppRoot.Instance.StartCoroutine (audioPlayer.SelfDestroy (sound.length));
		return soundObj;
	}

	//Since we don't need the sound management object to keep track of state of voice, we only play, allow to play again, and that's it.

    public void PlayLanding()
	{
		// Only one landing sound plays at a time. Once its object is destroyed, the reference
		// compares equal to null and the sound can play again.
		if (mLandingSoundGO != null){
			return;
		}
		mLandingSoundGO = PlaySound (Landing, 1f);
	}

	public void PlayMovingBoxes(bool play)
	{
		if (!play) {
			//call stop sound;
			if (mMoveBoxesSoundGO != null){
				Destroy(mMoveBoxesSoundGO);
			}
			return;
		}

		// The moving-boxes sound isn't restarted while its object still exists. Calling with false
		// removes it.
		if (mMoveBoxesSoundGO != null) {
			return;
		}
		mMoveBoxesSoundGO = PlaySound (MoveBoxSound, 1f);
	}

	//menu stuff

	public void ChangeMute()
	{
		Debug.Log ("11111111111");
		ChangeSoundPrefs ();
		foreach (AudioSource item in mAudioSources) {
			if (item != null){
				item.volume = mSoundEnabled ? 1f : 0f;
				Debug.Log("Changing");
			}
		}
		//remove all null items
		mAudioSources.RemoveAll (
			delegate(AudioSource item) {return item == null;}
			);
	}

	public bool SoundEnabled { get{ return mSoundEnabled; }}
}
