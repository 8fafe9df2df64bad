/*
 * A single persistent music player whose Update fades the audio source's volume by one unit per
 * second, either fading out and then pausing or fading in and then unpausing. Static calls set the
 * fade flags directly or after a delay, and PlayMusic and StopMusic track a chosen track index.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour {

	private bool ShouldFadeOut;
	public AudioSource DefaultMusicAudioSource;
	public static MusicManager Instance;
	/// <summary>
	/// -1 means no index has been chosen yet, so StopMusic does nothing and any PlayMusic index
	/// counts as different.
	/// </summary>
	private int CurrentlyPlayingIndex = -1;
	private bool ShouldFadeIn = true;

	void Awake(){
		if(Instance != null){
			Destroy (gameObject);
			print("duplicate Music Manager. self destruct");
		} else{
			Instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
		// Fade-out wins over fade-in. Starting from volume 1 with 0.016 s frames, it takes 60
		// frames to reach 0.05, after which the volume snaps to 0 and the music pauses.
		if (ShouldFadeOut) {

			DefaultMusicAudioSource.volume -= Time.deltaTime;

			if (DefaultMusicAudioSource.volume <= .05f) {

				DefaultMusicAudioSource.volume = 0;
				DefaultMusicAudioSource.Pause ();
				ShouldFadeOut = false;

			}


		} else if (ShouldFadeIn) {

			DefaultMusicAudioSource.volume += Time.deltaTime;

			if (!DefaultMusicAudioSource.isPlaying) {

				DefaultMusicAudioSource.UnPause ();

			}


			if (DefaultMusicAudioSource.volume >= .95f) {

				DefaultMusicAudioSource.volume = 1;
				ShouldFadeIn = false;

			}


		}
	}

	public static void FadeAndResumeMusic(float delay){

		// The coroutine is started by its method name, so renaming ResumeMusic breaks this call.
		Instance.StartCoroutine ("ResumeMusic", delay);

	}

	public static void FadeAndPauseMusic(){
		Instance.ShouldFadeOut = true;
		Instance.ShouldFadeIn = false;
	}

	public static bool IsMusicPlaying(){

		return Instance.DefaultMusicAudioSource.isPlaying;

	}

	IEnumerator ResumeMusic(float delay){
		yield return new WaitForSeconds (delay);
		ShouldFadeOut = false;
		ShouldFadeIn = true;
	}


	public static void StopMusic(){
		if(Instance.CurrentlyPlayingIndex > -1){
			Instance.CurrentlyPlayingIndex = -1;
			Instance.DefaultMusicAudioSource.GetComponent <AudioSource>().Stop ();
		}
		 
	}

	public static void PlayMusic(int index){

		// Repeating the current index does nothing; only 0 plays, 1 to 3 stop, and any other value
		// changes nothing.
		if(Instance.CurrentlyPlayingIndex != index){

			if(index == 0){
				
				Instance.DefaultMusicAudioSource.GetComponent <AudioSource>().Play ();
				Instance.CurrentlyPlayingIndex = index;
			}else if(index == 1){
				
				Instance.DefaultMusicAudioSource.GetComponent <AudioSource>().Stop ();
				Instance.CurrentlyPlayingIndex = index;

			}else if(index == 2){
				Instance.DefaultMusicAudioSource.GetComponent <AudioSource>().Stop ();
				Instance.CurrentlyPlayingIndex = index;
			}else if(index == 3){
				Instance.DefaultMusicAudioSource.GetComponent <AudioSource>().Stop ();
				Instance.CurrentlyPlayingIndex = index;
			}

		}

	}

}
