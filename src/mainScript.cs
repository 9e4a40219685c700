using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

[System.Serializable]
public class mainScript : MonoBehaviour {

	PrefScript prefScript;
	SoundEngine	soundEngine;
	public Image soundBtnImage;
	public Sprite[] soundSprite;
	public Text totalScore;

	public GameObject parentPanel ;
	public Button[] answerBtn;
	int parentIndex;



	public void Start () {
		prefScript = GetComponent("PrefScript") as PrefScript;
		prefScript.Init ();
		totalScore.text = "" + prefScript.GetTotalStars();
		soundEngine = GetComponent("SoundEngine") as SoundEngine;
		soundEngine.PlayIntro ();
		soundBtnImage.sprite = soundSprite [prefScript.GetSoundMode ()];
	}

	public void Update(){

		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey(KeyCode.Escape)) 
				ExitApp();
		}
		#endif
	}

	public void OpenSectionsLevel(){
		Application.LoadLevel("GamesSelectScene");
	}
	public void OpenBuyScene(){
		Application.LoadLevel ("BuyScene");
	}
	public void OpenLeaderScene(){
		Application.LoadLevel ("ScoreScene");
	}
	public void ExitApp(){
		Application.Quit();
	}

	public void ToggleSound(){
		prefScript.ToggleSoundMode ();
		soundBtnImage.sprite = soundSprite [prefScript.GetSoundMode ()];
		if (prefScript.GetSoundMode () == 0)
			GetComponent<AudioSource> ().Stop ();

	}
	public void OpenParents(){
		Application.LoadLevel ("ParentsScene");
	}
	public void OpenDemo(){
		Application.OpenURL ("https://www.youtube.com/watch?v=DEMO_VIDEO_ID/");
	}

	public void parentTest(){
		parentPanel.SetActive (true);
	}

	public void openLink(int id){
		switch (id) {
		case 2 : case 5 : case 8:
			answerBtn [id-1].interactable = false;
			parentIndex++;
			break;
		default:
			resetParent ();
			break;
		}
		if (parentIndex == 3) {
			resetParent ();
			OpenDemo();
		}

	}
	public void closeParentPanel(){
		resetParent ();
		parentPanel.SetActive (false);
	}

	public void resetParent(){

		for (int n = 0; n < answerBtn.Length ; n++){
			answerBtn [n].interactable = true;
		}

		parentPanel.SetActive (false);
		parentIndex = 0;
	}

}
