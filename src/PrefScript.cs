using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs. Levels count from 1.
/// </summary>
[System.Serializable]
public class PrefScript : MonoBehaviour {

	// The Resources folder of the game's quiz pictures.
	public string resFolder = "Quiz/";

	public void Init(){
		// On the first run this writes the defaults that the getters give.
		PlayerPrefs.SetInt ("soundMode", GetSoundMode ());
		PlayerPrefs.SetInt ("currentLevel", GetCurrentLevel ());
		PlayerPrefs.SetInt ("maxLevel", GetMaxLevel ());
	}

	// 1 on, 0 off.
	public int GetSoundMode(){
		return PlayerPrefs.GetInt ("soundMode", 1);
	}

	public void ToggleSoundMode(){
		PlayerPrefs.SetInt ("soundMode", 1 - GetSoundMode ());
	}

	public int GetCurrentLevel(){
		return PlayerPrefs.GetInt ("currentLevel", 1);
	}

	public void SetCurrentLevel(int level){
		PlayerPrefs.SetInt ("currentLevel", level);
	}

	// The highest level unlocked.
	public int GetMaxLevel(){
		return PlayerPrefs.GetInt ("maxLevel", 1);
	}

	public void SetMaxLevel(int level){
		PlayerPrefs.SetInt ("maxLevel", level);
	}

	// The current level keeps its best stars, and the total grows by what this play adds to them.
	public void SetScore(int stars){
		string key = "stars_" + GetCurrentLevel ();
		int best = PlayerPrefs.GetInt (key, 0);
		if (stars > best) {
			PlayerPrefs.SetInt (key, stars);
			PlayerPrefs.SetInt ("totalStars", GetTotalStars () + stars - best);
		}
	}

	public int GetTotalStars(){
		return PlayerPrefs.GetInt ("totalStars", 0);
	}

	public string GetResFolder(){
		return resFolder;
	}

	// Whether the full version was bought: only a purchase sets this pref.
	public bool CheckProVersion(){
		return PlayerPrefs.GetInt ("proVersion", 0) == 1;
	}
}
