using UnityEngine;

/// <summary>
/// The game's levels: each a word of at most seven letters. A level's id, from 1, names its quiz
/// picture and its spoken word.
/// </summary>
[System.Serializable]
public class GameLevelsScript : MonoBehaviour {

	public static readonly string[] words = { "CAT", "DOG", "SUN", "FISH", "BALL", "APPLE", "HOUSE", "BANANA", "FLOWER", "RAINBOW" };

	PrefScript prefScript;
	int levelId;

	public void Init(){
		prefScript = GetComponent ("PrefScript") as PrefScript;
		levelId = Mathf.Clamp (prefScript.GetCurrentLevel (), 1, words.Length);
	}

	// The letters as alphabet indices, 0 = A.
	public int[] GetLevel(){
		return System.Array.ConvertAll (words [levelId - 1].ToCharArray (), c => c - 'A');
	}

	public int GetSize(){
		return words [levelId - 1].Length;
	}

	public int GetLevelId(){
		return levelId;
	}

	public void ActivateNextLevel(){
		if (levelId < words.Length && levelId + 1 > prefScript.GetMaxLevel ())
			prefScript.SetMaxLevel (levelId + 1);
	}

	public void NextLevel(){
		if (levelId < words.Length)
			prefScript.SetCurrentLevel (levelId + 1);
		Init ();
	}
}
