using UnityEngine;

/// <summary>
/// Plays on this object's AudioSource, and nothing while the sound mode is 0. The clips come from
/// Resources: Sounds/intro, Sounds/effect_ID, Sounds/alpha_N (N from 1 for A) and Sounds/word_ID
/// (the level's id).
/// </summary>
[System.Serializable]
public class SoundEngine : MonoBehaviour {

	public void PlayIntro(){
		if (IsSoundOn ()) {
			AudioSource audio = GetComponent<AudioSource> ();
			audio.clip = Resources.Load ("Sounds/intro") as AudioClip;
			audio.Play ();
		}
	}

	public void PlaySoundEffects(int id){
		Play ("Sounds/effect_" + id);
	}

	// With interrupt set, what plays stops first.
	public void TalkAlpha(int alpha, bool interrupt){
		if (interrupt && IsSoundOn ())
			GetComponent<AudioSource> ().Stop ();
		Play ("Sounds/alpha_" + alpha);
	}

	public void TalkWord(){
		GameLevelsScript levelScript = GetComponent ("GameLevelsScript") as GameLevelsScript;
		Play ("Sounds/word_" + levelScript.GetLevelId ());
	}

	public void SpeakMicWord(){
		TalkWord ();
	}

	void Play(string clip){
		if (IsSoundOn ())
			GetComponent<AudioSource> ().PlayOneShot (Resources.Load (clip) as AudioClip);
	}

	bool IsSoundOn(){
		PrefScript prefScript = GetComponent ("PrefScript") as PrefScript;
		return prefScript.GetSoundMode () != 0;
	}
}
