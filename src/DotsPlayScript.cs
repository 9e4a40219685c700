/*
 * Runs one level of the dot-drawing game. Start gathers sibling components, initialises the level
 * data and loads the quiz picture through SetQuiz and StartGameLevel, which show the first letter
 * prefab. OpenNextAlpha advances through the level array, adds each finished letter to the answer
 * text and spawns the next one; once the array is used up, WonGame runs. Update polls the score
 * and timer for a loss and handles the Android back key, while nextAlpha, alphaPrefab and the
 * hasWon, hasLost and isPaused flags are state that the pause, reset and restart paths must keep
 * in step.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class DotsPlayScript : MonoBehaviour
{
	/// <summary>
	/// Letter ids of the current level, filled by LoadLevel; each entry is 0-based.
	/// </summary>
	int[] level;
	int levelSize = -1;
	/// <summary>
	/// Index into level of the letter on screen; -1 means none yet, and OpenNextAlpha
	/// pre-increments, so its first call shows level[0].
	/// </summary>
	int nextAlpha = -1;

	/// <summary>
	/// Together with lastWrongClickTimer, this debounces WrongDot; -1 on the timer means no wrong
	/// click has been counted yet.
	/// </summary>
	string prevWrongDot = "dot_";
	int lastWrongClickTimer = -1;

	bool isPaused = false;
	bool hasWon = false;
	bool hasLost = false;

	GameObject alphaPrefab;
	public Canvas canvas;
	public Text answerText;
	public GameObject handHelp;
	/// <summary>
	/// Last answer animation played, kept so AddNextAlphaToAnswer never repeats it twice in a row.
	/// </summary>
	int answerAnimationId = 1;
	public Image quizImage;
	public GameObject alphaPanel;
	public GameObject wonPanel;
	public GameObject stopPanel;
	public GameObject lostPanel;
	public Button pauseButton;
	GameObject endBomb;
	GameLevelsScript levelScript;
	PrefScript prefScript;
	SoundEngine soundScript;
	TimerEngine timerScript;
	ScoreEngine scoreScript;
	BoomScript boomScript;

	public void Start()
	{
        Time.timeScale = 1;
		prefScript = GetComponent("PrefScript") as PrefScript;
		soundScript = GetComponent("SoundEngine") as SoundEngine;
		timerScript = GetComponent("TimerEngine") as TimerEngine;
		scoreScript = GetComponent("ScoreEngine") as ScoreEngine;
		levelScript = GetComponent("GameLevelsScript") as GameLevelsScript;
		boomScript = GetComponent("BoomScript") as BoomScript;
		// Init must run before SetQuiz, which reads the level id and the level data from
		// levelScript.
		levelScript.Init();
		SetQuiz();
		StartCoroutine( PlayHelpHand() );
	}

	public void Update()
	{
		if( !hasWon )
		{
			// This can fire on many frames, but GameOver sets hasLost before its first yield, so
			// later coroutines skip the body.
			if( scoreScript.CheckGameOver() )
				StartCoroutine( GameOver() );

			CheckTime();
		}
		
		// Nested if without braces: the back key is read only on Android.
		if(Application.platform == RuntimePlatform.Android)
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			backKeyPressed();
		}
	}

	public void WrongDot(string id)
	{
		if( !hasLost )
		{
			// Whole seconds since the last counted wrong click, truncated. For example, a click at
			// 3 s then another at 4.8 s gives 1 and is ignored, while one at 5.2 s gives 2 and is
			// counted.
			int timestamp = (int)(Time.timeSinceLevelLoad - lastWrongClickTimer);
			if(lastWrongClickTimer == -1)
				timestamp = 2;

			// A wrong click counts only if more than a second has passed and it is on a different
			// dot than the last counted one.
			if(timestamp > 1 && id != prevWrongDot)
			{
				lastWrongClickTimer = (int)Time.timeSinceLevelLoad;
				prevWrongDot = id;
				scoreScript.AddWrongClick();
				soundScript.PlaySoundEffects(4);

				// Stepping back one and then calling OpenNextAlpha(true) recreates the same letter
				// with its animation and appends nothing. For example, 2 becomes 1, then 2 again.
				// The clamp turns -2 back into -1, so the first letter is reopened.
				nextAlpha--;
				if(nextAlpha < -1)
					nextAlpha = -1;
				
				OpenNextAlpha(true);
			}
		}
	}
	
	public void CheckTime()
	{
		// Called every frame until the level is won; the timer reaching zero ends the game.
		if( timerScript.UpdateTimer() <= 0 )
			StartCoroutine( GameOver() );

		if(handHelp.activeSelf)
			if(timerScript.CheckHelpTimer() > 4)
				handHelp.SetActive(false);
	}

	public void LoadLevel()
	{
		level = levelScript.GetLevel();
		levelSize = levelScript.GetSize();
	}

	public void OpenNextAlpha(bool rest)
	{
		// With rest false and nextAlpha above 0, the letter just finished, level[nextAlpha-1],
		// goes into the answer. The first call goes from -1 to 0 and adds nothing.
		nextAlpha++;
		if(nextAlpha != 0)
		{
			if(!rest)
				AddNextAlphaToAnswer(level[nextAlpha-1]);
		}

		// Only one letter prefab exists at a time, so the old one is destroyed before the next is
		// made.
		if(alphaPrefab != null)
		{
			Destroy(alphaPrefab);
			alphaPrefab = null;
		}

		// Running past the last index means every letter is done.
		if(nextAlpha < level.Length)
		{
			// Prefab names are 1-based, so id 0 loads "alpha_1".
			int alphaId = level[nextAlpha]+1;
			alphaPrefab = Instantiate(Resources.Load("Prefabs/alpha/alpha_"+alphaId), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			alphaPrefab.transform.SetParent(alphaPanel.transform);
            alphaPrefab.transform.localScale = new Vector3(1, 1, 1);
			alphaPrefab.transform.localPosition = new Vector3(0, 0, 0);
			alphaPrefab.name = "alpha_" + alphaId;

			if(rest)
			{
				DotsController control = (DotsController)alphaPrefab.GetComponent("DotsController");
				StartCoroutine(control.Animate());
			}
		}
		else
			StartCoroutine( WonGame() );
	}

	public void AddNextAlphaToAnswer(int alphaId)
	{
		Animator answerAnimator = answerText.gameObject.GetComponent("Animator") as Animator;
		// Range with ints excludes the upper bound, giving 1 to 7. A repeat is bumped by one, with
		// 8 wrapping to 1; for example, a previous 7 and a roll of 7 give 1.
		int randomAnimationId = UnityEngine.Random.Range(1, 8);
		if(randomAnimationId == answerAnimationId)
		{
			randomAnimationId++;
			if(randomAnimationId == 8)
				randomAnimationId = 1;
		}
		answerAnimationId = randomAnimationId;

		answerAnimator.Play("answer_add_alpha_animation_"+randomAnimationId);
		// nextAlpha-1 is the index of the letter that was just completed.
		answerText.text += scoreScript.GetAlpha(alphaId, (nextAlpha-1));
	}

	public void SetQuiz()
	{
		isPaused = true;
		int levelId = levelScript.GetLevelId();
		// The texture path is the resource folder plus the level id; the sprite pivots at its
		// bottom-left corner at 1 pixel per unit.
		Texture2D qT = Resources.Load(prefScript.GetResFolder() + levelId) as Texture2D;
		Rect textureRect = new Rect(0, 0, qT.width, qT.height);
		Sprite quizSprite = Sprite.Create(qT, textureRect, new Vector2(0, 0), 1f);
		quizImage.sprite = quizSprite;
		StartGameLevel();
	}

	public void StartGameLevel()
	{
		isPaused = false;
		Time.timeScale = 1;
		LoadLevel();
		ShowTextCanvas();

		// Resetting to -1 makes the next OpenNextAlpha show level[0].
		nextAlpha = -1;
		OpenNextAlpha(false);
	}

	IEnumerator WonGame()
	{
        isPaused = true;
		WonEffects();
		wonPanel.SetActive(true);
		HideTextCanvas();
        levelScript.ActivateNextLevel();
        pauseButton.gameObject.SetActive(false);
		soundScript.TalkWord();

		// The score is worked out from the time left and then saved.
		int score = scoreScript.SetScore( timerScript.GetCurrentTime() );
		prefScript.SetScore(score);
		// Setting hasWon stops Update's loss and timer checks.
		hasWon = true;

		MicWord();

		if(alphaPrefab)
			Destroy(alphaPrefab);
		
		Time.timeScale = 1;

		yield return new WaitForSeconds(0.7f);
		// The integer Range excludes the upper bound, so the effect is 6 to 10.
		int rando = UnityEngine.Random.Range(6, 10 + 1);
		soundScript.PlaySoundEffects( rando );
	}

	public void WonEffects()
	{
		// This gives an integer from 20 to 24.
		int rando = UnityEngine.Random.Range(20, 25);

		// Any earlier burst is removed, so at most one exists.
		if(endBomb)
		{
			Destroy(endBomb);
			endBomb = null;
		}

		endBomb = boomScript.Bombing(rando, new Vector3(0, 0, 0));
		endBomb.transform.SetParent(canvas.transform);
		endBomb.transform.localPosition = new Vector3(0, 0, -1);
	}

	IEnumerator GameOver()
	{
		if( !hasLost )
		{
			if(alphaPrefab)
			{
				DotsController control = (DotsController)alphaPrefab.GetComponent("DotsController");
                control.Drop();
			}

			hasLost = true;
			isPaused = true;
            pauseButton.gameObject.SetActive(false);
			
			// This wait runs in scaled time, so timeScale is set to 0 only afterwards, letting the
			// drop play first.
			yield return new WaitForSeconds(1.4f);

			lostPanel.SetActive(true);
			soundScript.PlaySoundEffects(11);
			Time.timeScale = 0;
		}
	}

	public void PauseGame()
	{
		DotsController control = (DotsController)alphaPrefab.GetComponent("DotsController");
		// Pausing is ignored while the letter's completion animation is running.
		if( !(control.CheckAlphaCompleteAnimation()) )
		{
			// Clears the half-drawn line and hides the letter; ContinueGame shows it again.
			ResetLine();

		    stopPanel.SetActive(true);
		    HideTextCanvas();
            isPaused = true;
            Time.timeScale = 0;
		}
	}
    
    public void ContinueGame()
	{
		Time.timeScale = 1;
		isPaused = false;
        alphaPrefab.SetActive(true);

        stopPanel.SetActive(false);
        ShowTextCanvas();
    }
	
	public void ResetLine()
	{
		if(alphaPrefab)
		{
			DotsController control = (DotsController)alphaPrefab.GetComponent("DotsController");
			control.ResetLine();
		}
		alphaPrefab.SetActive(false);
	}

	public void RestartGameLevel()
	{
		// This reloads the same level's letters and keeps the quiz image already loaded.
		ResetGame();
        StartGameLevel();

        stopPanel.SetActive(false);
        wonPanel.SetActive(false);
		lostPanel.SetActive(false);
		Time.timeScale = 1;
		hasWon = false;
		hasLost = false;

        pauseButton.gameObject.SetActive(true);

		if(endBomb)
		{
			Destroy(endBomb);
			endBomb = null;
		}
	}

	public void ExitGameLevel()
	{
        Time.timeScale = 1;
        Application.LoadLevel( "DotsMenuScene" );
	}

	public void HideTextCanvas()
	{
		scoreScript.HideScore();
		timerScript.HideTimer();
	}

	public void ShowTextCanvas()
	{
		scoreScript.ShowScore();
		timerScript.ShowTimer();
	}

	public void NextLevel()
	{
		// Non-pro players are sent to the buy scene. Pro players move on only while the next level
		// is within the max level; otherwise they return to the menu.
		if( prefScript.CheckProVersion() )
		{
			// pro
			if( prefScript.GetCurrentLevel() + 1 <= prefScript.GetMaxLevel() )
			{
				ResetGame();
				ResetPanelUI();

				levelScript.NextLevel();
				SetQuiz();
				Time.timeScale = 1;
				hasWon = false;
				hasLost = false;
                pauseButton.gameObject.SetActive(true);

				if(endBomb)
				{
					Destroy(endBomb);
					endBomb = null;
				}
			}
			else
				ExitGameLevel();
		}
		else
			Application.LoadLevel("BuyScene");
	}

	public void ResetGame()
	{
		if(alphaPrefab)
			Destroy(alphaPrefab);
		
		// hasLost is left as it is here; RestartGameLevel and NextLevel clear it themselves.
		levelSize = 0;
		scoreScript.ResetScore();
		timerScript.ResetTimer();
        pauseButton.gameObject.SetActive(true);
		hasWon = false;
        answerText.text = string.Empty;
		nextAlpha = -1;
        Time.timeScale = 1;
        isPaused = false;
	}

	public void ResetPanelUI()
	{
		wonPanel.SetActive(false);
        stopPanel.SetActive(false);
        lostPanel.SetActive(false);
    }

    public void MicWord()
    {
        soundScript.SpeakMicWord();
    }

    IEnumerator PlayHelpHand()
    {
        // The hint hand appears after one second, only on level 1 and while the help timer is
        // below 10.
        if( (prefScript.GetCurrentLevel() == 1) && (timerScript.CheckHelpTimer() < 10) )
        {
            yield return new WaitForSeconds(1);
           handHelp.SetActive(true);
        }
    }

    public void backKeyPressed()
    {
        // Win, loss and pause all set isPaused, so in those states the back key leaves the level.
        if (isPaused)
            ExitGameLevel();
        else
            PauseGame();
    }
}
