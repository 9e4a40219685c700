using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FoodPlayScript : MonoBehaviour {
	int[] level ;
	int levelSize = -1;
	int nextBox;
	bool isPaused ;

	int SPRITE_SIZE ;
	int TOTAL_ALPHAS = 7;

	public Image[] alphaSprites;
	public GameObject[] alphaSlots;
	public Text[] alphaAnswers;
	public GameObject[] dropBoxes;
	SpriteRenderer render;

	bool hasWon;
	bool hasLost;
	GameObject endBomb;

	public GameObject[] dropBoxBombs = new GameObject[7];
	public GameObject prefab;
	public GameObject handHelp;
	public Sprite[] alphas;

	public GameObject wonPanel;
	public GameObject stopPanel;
	public GameObject lostPanel;
	public GameObject quizPanel;
	public Button pauseButton;

	GameLevelsScript levelScript;
	PrefScript prefScript;
	BoomScript boomScript;
	SoundEngine soundScript;
	ColorScript colorScript;
	TimerEngine timerScript;
	ScoreEngine scoreScript;




	public void Start(){

		Time.timeScale = 0f;
		prefScript = GetComponent ("PrefScript") as PrefScript;
		boomScript = GetComponent ("BoomScript") as BoomScript;
		soundScript = GetComponent("SoundEngine") as SoundEngine;
		colorScript = GetComponent ("ColorScript") as ColorScript;
		timerScript = GetComponent ("TimerEngine") as TimerEngine;
		scoreScript = GetComponent ("ScoreEngine") as ScoreEngine;
		levelScript = GetComponent("GameLevelsScript") as GameLevelsScript;

		levelScript.Init ();
		SetQuiz ();
		StartCoroutine( PlayHelpHand ());
	}

	public void Update(){

		if(!hasWon && !hasLost){
			Debug.Log ("play");
			CheckScore ();
			CheckTime ();
		}

		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape))
				backKeyPressed ();
		}
		#endif

	}

	public void CheckScore(){

		if (scoreScript.CheckGameOver ()) {
			GameOver ();
		} else {

			int answer = scoreScript.CheckAnswerCount();
			if (answer == levelSize) {
				StartCoroutine( WonGame ());
			} else if (answer != 0 && answer != (nextBox-1)){
				nextBox = answer+1;
				OpenNextBox();
			}
		}
	}

	public void CheckTime(){

		if (timerScript.UpdateTimer () <= 0)
			GameOver ();

		if (handHelp.activeSelf && timerScript.CheckHelpTimer () > 8) {
			handHelp.SetActive (false);
		}
 	}

	public void LoadLevel(){

		level = levelScript.GetLevel ();
		levelSize = levelScript.GetSize ();
		int rando = 0;
		List<int> freeSlots = new List<int> ();

		for (int n = 0; n < TOTAL_ALPHAS; n++) {
			freeSlots.Add (n);
			rando = Random.Range (0, alphas.Length);
			alphaSprites [n].sprite = alphas [rando];
			alphaAnswers [n].text = "alpha_" + rando;
			alphaSprites [n].gameObject.name = "alpha_" + rando;
			alphaSprites [n].gameObject.SetActive (true);
		}

		for (int n = 0; n < levelSize; n++) {
			int index = Random.Range (0, freeSlots.Count);
			alphaAnswers [n].text = "alpha_" + level [n];
			rando = freeSlots [index];
			alphaSprites [rando].gameObject.name = "alpha_" + level [n];
			alphaSprites [rando].sprite = alphas [level [n]];
			freeSlots.RemoveAt (index);
		}
	}

	public void OpenNextBox(){
		for (int n = 0; n < nextBox; n++) {
			dropBoxes [n].SetActive (true);
		}
	}

	public void SetQuiz(){

		int id = levelScript.GetLevelId ();
		Texture2D texture = Resources.Load (prefScript.GetResFolder ()+id) as Texture2D;
		Rect rec = new Rect(0, 0, texture.width, texture.height);
		Sprite sprite = Sprite.Create(texture, rec, new Vector2(0, 0), 1);

		Transform quizButton = quizPanel.transform.Find("QuizButton");
		(quizButton.GetComponent (typeof(Image)) as Image).sprite = sprite;

		quizButton = stopPanel.transform.Find("QuizButton");
		(quizButton.GetComponent (typeof(Image)) as Image).sprite = sprite;

		quizButton = lostPanel.transform.Find("QuizButton");
		(quizButton.GetComponent (typeof(Image)) as Image).sprite = sprite;

		Transform foodImage = wonPanel.transform.Find("FoodImage");
		Image image = foodImage.GetComponent ("Image") as Image;
		image.sprite = sprite;
		quizPanel.SetActive (true);
		isPaused = true;

	}
		
	public void StartGameLevel(){

		Time.timeScale = 1f;
		StartEffects ();
		soundScript.PlaySoundEffects (14);
		LoadLevel ();
		quizPanel.SetActive (false);
		ShowAlpha ();
		ShowTextCanvas ();
		nextBox = 1;
		OpenNextBox ();
		isPaused = false;
		hasWon = false;
		hasLost = false;
	}

	public IEnumerator WonGame(){

		WonEffects ();
		wonPanel.SetActive (true);
		HideAlpha ();
		HideTextCanvas ();
		levelScript.ActivateNextLevel ();
		soundScript.TalkWord ();
		scoreScript.SetWonAnswer (level);
		int score = scoreScript.SetScore (timerScript.GetCurrentTime ());
		prefScript.SetScore(score);
		hasWon = true;
		Time.timeScale = 1f;

		yield return new WaitForSeconds (0.7f);
		int rando = Random.Range (6, 10 + 1);
		soundScript.PlaySoundEffects (rando);
		isPaused = true;
	}

	public void StartEffects (){

		for (int n = 0; n < alphaSlots.Length ; n++) {
			GameObject newPrefab = boomScript.Bombing (7, new Vector3 (0, 0, 0));
			newPrefab.transform.SetParent (alphaSlots [n].transform);
			if (n != 0)
				newPrefab.transform.localPosition = new Vector3 (0, 0, 0);
			else
				newPrefab.transform.localPosition = new Vector3 (0, -88, 0);
			newPrefab.transform.localScale = new Vector3 (1, 1, 1);
			newPrefab.transform.localRotation = Quaternion.identity;
		}
	}

	public void WonEffects(){

		endBomb = boomScript.Bombing (6, new Vector3 (0, 0, 0));

		for (int n = 0; n < dropBoxes.Length; n++) {
			dropBoxBombs[n] = boomScript.Bombing (7, dropBoxes [n].transform.position);
		}
	}

	public void GameOver(){

		hasLost = true;
		lostPanel.SetActive (true);
		soundScript.PlaySoundEffects (11);
		HideAlpha ();
		Time.timeScale = 0f;
		isPaused = true;
	}

	public void PauseGame(){
		
		if (isPaused)
			ExitGameLevel ();
		else {
			stopPanel.SetActive (true);
			HideAlpha ();
			isPaused = true;
			Time.timeScale = 0f;
		}
	}

	public void ContinueGame(){
		ShowAlpha ();
		isPaused = false;
		Time.timeScale = 1f;
		stopPanel.SetActive (false);
	}

	public void RestartGameLevel(){
		isPaused = false;
		ResetGame ();
		StartGameLevel ();
		stopPanel.SetActive (false);
		wonPanel.SetActive (false);
		lostPanel.SetActive (false);
		hasWon = false;
	}

	public void ExitGameLevel(){
		Time.timeScale = 1f;
		Application.LoadLevel ("FoodMenuScene");
	}

	public void HideAlpha(){

		pauseButton.gameObject.SetActive (false);
		for (int n = 0; n < alphaSlots.Length; n++) {
			alphaSlots [n].SetActive (false);
			dropBoxes [n].SetActive (false);
		}
	}

	public void ShowAlpha(){
		pauseButton.gameObject.SetActive (true);
		OpenNextBox ();
		for (int n = 0; n < alphaSlots.Length; n++) {
			alphaSlots [n].SetActive (true);
		}
	}

	public void HideTextCanvas(){
		scoreScript.HideScore ();
		timerScript.HideTimer ();
	}

	public void ShowTextCanvas(){
		scoreScript.ShowScore ();
		timerScript.ShowTimer ();
	}

	public void NextLevel(){

		if (prefScript.CheckProVersion ()) {
			if ((prefScript.GetCurrentLevel () + 1) <= prefScript.GetMaxLevel ()) {

				ResetGame ();
				ResetPanelUI ();
				HideAlpha ();

				levelScript.NextLevel ();
				SetQuiz ();
				Time.timeScale = 0f;

				if(endBomb)
					Destroy(endBomb);

				for (int n = 0; n < dropBoxBombs.Length; n++) {
					if (dropBoxBombs [n])
						Destroy (dropBoxBombs [n]);
				}
			} else {
				ExitGameLevel ();
			}
		} else {
			Application.LoadLevel ("BuyScene");
		}
	}

	public void ResetGame(){

		levelSize = 0;
		scoreScript.ResetScore ();
		timerScript.ResetTimer ();
		pauseButton.gameObject.SetActive (true);
		nextBox = 1;
		RestAlphaParents ();
		Time.timeScale = 1f;
	}

	public void RestAlphaParents(){

		for (int n = 0; n < alphaSlots.Length; n++) {
			alphaSprites [n].gameObject.transform.SetParent (alphaSlots [n].transform);
            
			DragEngine dragScript = alphaSprites [n].GetComponent ("DragEngine") as DragEngine;
			RectTransform rt = alphaSprites [n].gameObject.GetComponent("RectTransform") as RectTransform;
			rt.anchoredPosition = dragScript.GetAnchoredPosition ();
			rt.localPosition = dragScript.GetLocalPosition ();
			rt.localRotation = dragScript.GetRotation ();
		}
	}

	public void ResetPanelUI(){
		wonPanel.SetActive (false);
		stopPanel.SetActive (false);
		lostPanel.SetActive (false);
		quizPanel.SetActive (true);
	}

	public void MicWord () {
		soundScript.SpeakMicWord();
	}


	public void SayWord () {
		soundScript.SpeakMicWord();
	}


	public IEnumerator PlayHelpHand(){
		if (prefScript.GetCurrentLevel () == 1 && timerScript.CheckHelpTimer() < 10) {
			yield return new WaitForSeconds(4);
			handHelp.SetActive (true);
        }
	}
	public void backKeyPressed()
	{
		if (isPaused)
			ExitGameLevel ();
		else
			PauseGame ();
	}
}
