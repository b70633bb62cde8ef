using UnityEngine;

/// <summary>
/// Plays the game's sounds once, by clip name, on its AudioSource.
/// </summary>
public class AudioControl : MonoBehaviour {

	public static AudioControl Instance;

	public AudioSource _audio;

	public AudioClip[] clips;

	// Use this for initialization
	void Start () {
		Instance = this;
	}

	public void OpenSound(string name){
		for(int i=0; i<clips.Length; i++){
			if(clips[i].name == name){
				_audio.PlayOneShot(clips[i]);
				return;
			}
		}
	}
}
