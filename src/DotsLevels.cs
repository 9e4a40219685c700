using UnityEngine;

/// <summary>
/// The strokes to trace for each letter A to Z (alpha 1 to 26): lines from 1, each the dot numbers
/// in the order they are traced. The letter's prefab has a child dot_K for each K.
/// </summary>
[System.Serializable]
public class DotsLevels : MonoBehaviour {

	string[] strokes = {
		"1 2 3,4 5 6,7 8", "1 2 3,4 5 6,7 8 9", "1 2 3 4 5", "1 2 3,4 5 6 7", "1 2 3,4 5,6 7,8 9",
		"1 2 3,4 5,6 7", "1 2 3 4 5,6 7", "1 2 3,4 5 6,7 8", "1 2 3", "1 2 3 4",
		"1 2 3,4 5 6,7 8", "1 2 3,4 5", "1 2 3,4 5,6 7,8 9 10", "1 2 3,4 5 6,7 8 9", "1 2 3 4 5 6",
		"1 2 3,4 5 6", "1 2 3 4 5 6,7 8", "1 2 3,4 5 6,7 8", "1 2 3 4 5", "1 2,3 4 5",
		"1 2 3 4 5", "1 2 3,4 5", "1 2,3 4,5 6,7 8", "1 2 3,4 5 6", "1 2,3 4,5 6", "1 2,3 4 5,6 7"
	};

	public int GetNumberOfLines(int alpha){
		return strokes [alpha - 1].Split (',').Length;
	}

	public int[] GetDotsLine(int alpha, int line){
		return System.Array.ConvertAll (strokes [alpha - 1].Split (',') [line - 1].Split (' '), int.Parse);
	}
}
