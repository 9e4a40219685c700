using UnityEngine;

/// <summary>
/// The picture puzzle: tiles[n] belongs in boxes[n].
/// </summary>
[System.Serializable]
public class PuzzlePlayScript : MonoBehaviour {

	public GameObject[] tiles;
	public GameObject[] boxes;
	public GameObject wonPanel;

	// Called after every drop: with every tile in its own box the puzzle is solved.
	public void CheckScore(){
		for (int n = 0; n < tiles.Length; n++) {
			if (tiles [n].transform.parent != boxes [n].transform)
				return;
		}
		wonPanel.SetActive (true);
		(GetComponent ("SoundEngine") as SoundEngine).PlaySoundEffects (6);
	}
}
