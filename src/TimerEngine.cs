using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's time, counting down from levelTime in whole seconds on timerText.
/// </summary>
[System.Serializable]
public class TimerEngine : MonoBehaviour {

	public float levelTime = 60f;
	public Text timerText;
	float passedTime;

	// Returns the time left.
	public float UpdateTimer(){
		passedTime += Time.deltaTime;
		timerText.text = "" + (int)System.Math.Ceiling (GetCurrentTime ());
		return GetCurrentTime ();
	}

	public float GetCurrentTime(){
		return Mathf.Clamp (levelTime - passedTime, 0, levelTime);
	}

	// Seconds since the level started.
	public float CheckHelpTimer(){
		return passedTime;
	}

	public void ResetTimer(){
		passedTime = 0;
	}

	public void HideTimer(){
		timerText.gameObject.SetActive (false);
	}

	public void ShowTimer(){
		timerText.gameObject.SetActive (true);
	}
}
