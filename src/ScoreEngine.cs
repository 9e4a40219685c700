using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The right and wrong answers of a level, the tries left it shows, and the stars of a won level.
/// </summary>
[System.Serializable]
public class ScoreEngine : MonoBehaviour {

	public int maxWrongClicks = 3;
	// A level won with less time left than this loses a star.
	public float starTime = 30f;
	public Text scoreText;
	public Text wonText;
	public GameObject[] stars;

	int correctClicks;
	int wrongClicks;

	public void AddCorrectClick(){
		correctClicks++;
	}

	public void AddWrongClick(){
		wrongClicks++;
		scoreText.text = "" + (maxWrongClicks - wrongClicks);
	}

	public int CheckAnswerCount(){
		return correctClicks;
	}

	public bool CheckGameOver(){
		return wrongClicks >= maxWrongClicks;
	}

	// Three stars, less one for each wrong answer and one for a slow finish; at least one.
	public int SetScore(float time){
		int score = 3 - wrongClicks;
		if (time < starTime)
			score--;
		score = Mathf.Clamp (score, 1, 3);
		for (int n = 0; n < stars.Length; n++)
			stars [n].SetActive (n < score);
		return score;
	}

	// The word starts with a capital letter.
	public string GetAlpha(int alpha, int position){
		return "" + (char)((position == 0 ? 'A' : 'a') + alpha);
	}

	public void SetWonAnswer(int[] level){
		wonText.text = "";
		for (int n = 0; n < level.Length; n++)
			wonText.text += GetAlpha (level [n], n);
	}

	public void ResetScore(){
		correctClicks = 0;
		wrongClicks = 0;
	}

	public void HideScore(){
		scoreText.gameObject.SetActive (false);
	}

	public void ShowScore(){
		scoreText.text = "" + (maxWrongClicks - wrongClicks);
		scoreText.gameObject.SetActive (true);
	}
}
