/*
 * Plays sound effects and fades looping music, keeping one AudioSource per clip index in a table
 * that is filled on first use. Awake does its work once per object: it registers the first
 * instance as a persistent singleton and reads the sound and music switches from the settings
 * manager. Several methods call Awake again so that the table exists before they use it. PlayClip
 * creates or reuses the source for an index. MusicFadeIn and MusicFadeOut choose which index
 * Update moves toward full or zero volume by musicFadeSpeed each frame, and a finished fade-out
 * stops that source.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour 
{
	public SettingsManager settingsManager;
	public AudioSource audioSource;
	public bool useSound = true;
	public bool useMusic = true;
	public float musicFadeSpeed = 0.01f;
	public AudioClip[] soundEffects;
	private Hashtable audioSources;
	private int currentMusic;
	/// <summary>
	/// The fade targets hold -10 at start and -1 after a fade finishes or is cancelled; Update only
	/// acts on indices above -1.
	/// </summary>
	private int musicToFadeIn = -10;
	private int musicToFadeOut = -10;
	public static MusicPlayer instance;
	private bool wasAwaken = false;
	
	// Use this for initialization
	public virtual void Awake(){
		// The guard lets PlaySound and MusicFadeIn call Awake again without rebuilding the source
		// table.
		if( !wasAwaken ){
			if (settingsManager) settingsManager.Awake();
			// A second copy destroys its GameObject, but the rest of Awake still runs on it this
			// frame because Destroy is deferred.
			if ( instance ) Destroy(gameObject);
			else{
				instance = this;
				DontDestroyOnLoad( gameObject );
			}
			audioSource = GetComponent( typeof (AudioSource)) as AudioSource;
			// Without a settings manager, useMusic and useSound keep their inspector values.
			if( settingsManager && settingsManager.isMusic ) 
				useMusic = true;
			else if (settingsManager && !settingsManager.isMusic) 
				useMusic = false;
			if( settingsManager && settingsManager.isSound ) 
				useSound = true;
			else if (settingsManager && !settingsManager.isSound) 
				useSound = false;
			audioSources = new Hashtable();		
			wasAwaken = true;
		}
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{		
		if( musicToFadeIn > -1 && ( audioSources[ musicToFadeIn ] as AudioSource ) ){
			( audioSources[ musicToFadeIn ] as AudioSource ).volume = ( audioSources[ musicToFadeIn ] as AudioSource ).volume + musicFadeSpeed;
			// AudioSource clamps volume to 1, so the fade-in ends once the volume reaches 1.
			if( !( ( audioSources[ musicToFadeIn ] as AudioSource ).volume < 1 ) )	
				musicToFadeIn = -1;
		}	
		if( musicToFadeOut > -1 && audioSources.ContainsKey( musicToFadeOut )  ){
			( audioSources[ musicToFadeOut ] as AudioSource ).volume = ( audioSources[ musicToFadeOut ] as AudioSource ).volume - musicFadeSpeed;
			// At zero volume the source is stopped, so a faded-out loop does not keep playing
			// silently.
			if( !( ( audioSources[ musicToFadeOut ] as AudioSource ).volume > 0 ) ){
				StopLooped( musicToFadeOut );
				musicToFadeOut = -1;
			}	
		}
	}
		
	public virtual void PlaySound ( int id  )
	{	
		if( useSound ){
			Awake();
			PlayClip( id, 1, false ); 	
		}
	}
		
	public virtual void PlaySound ( int id, float vol  )
	{
		if( useSound ){
			PlayClip( id, vol, false ); 
		}
	}
	
	public virtual void PlayClip ( int id, float vol, bool isLooped  )
	{
		AudioSource aSource = null;
		// Sources are keyed by clip index, so replaying an index restarts the same source instead
		// of adding a second one.
		if( audioSources.ContainsKey( id ) ) 
			aSource = audioSources[ id ] as AudioSource;
		else{
			aSource = gameObject.AddComponent( typeof (AudioSource)) as AudioSource;
			aSource.clip = soundEffects[ id ];
			aSource.playOnAwake = false;
			audioSources[ id ] = aSource;
		}
		aSource.loop = isLooped;
		aSource.volume = vol;
		aSource.Play();
	}
		
	public virtual void PlayLooped ( int id  )
	{
		PlayLooped( id, 1 );
	}
	
	public virtual void PlayLooped ( int id, float vol  )
	{	
		if( useSound ){
			PlayClip( id, vol, true );
		}	
	}

	public virtual void StopLooped ( int id  )
	{
		AudioSource aSource = null;
		if( audioSources.ContainsKey( id ) ) 
			aSource = audioSources[ id ] as AudioSource;
		else{
			aSource = gameObject.AddComponent( typeof (AudioSource)) as AudioSource;
			aSource.clip = soundEffects[ id ];
			aSource.playOnAwake = false;
			audioSources[ id ] = aSource;
		}
		aSource.Stop();
	}
	
	public virtual void MusicFadeIn ( int id  )
	{
		Awake();
		if( useMusic )	{
			if( !audioSources.ContainsKey( id ) ){	
				audioSources[ id ] = gameObject.AddComponent( typeof (AudioSource)) as AudioSource;
				( audioSources[ id ] as AudioSource ).playOnAwake = false;
				( audioSources[ id ] as AudioSource ).clip = soundEffects[ id ];
				( audioSources[ id ] as AudioSource ).volume = 0;
			}
			// Cancels any pending fade-out of the same index, so the two fades do not pull its
			// volume in opposite directions.
			if( musicToFadeOut == id ) musicToFadeOut = -1;
			// The restart is skipped only when the requested track is already current and at full
			// volume. Otherwise the track starts at volume 0 and Update raises it.
			if( id != currentMusic || !( ( audioSources[ id ] as AudioSource ).volume >= 1 ) ){
				currentMusic = id;
				PlayClip( id, 0, true );
				musicToFadeIn = id;
			}
		}
	}
	
	public virtual void MusicFadeIn (  ){
		MusicFadeIn( currentMusic );
	}
	
	public virtual void MusicFadeOut ( int id  ){
		musicToFadeOut = id;
		if( musicToFadeIn == id ) musicToFadeIn = -1;
	}
	
	public virtual void MusicFadeOut (  )
	{
		MusicFadeOut( currentMusic );
	}
	
	public virtual void SetCurrentMusic ( int m  ){
		currentMusic = m;
	}
}
