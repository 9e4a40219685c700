/*
 * Returns a random color from a fixed palette of five built-in colors and four custom ones; Update
 * does nothing.
 */
using UnityEngine;
using System;
[Serializable]
public class ColorScript : MonoBehaviour {

	/// <summary>
	/// Components are given as 0–255 values and divided by 255 to fit Color's 0–1 range, so 100/255
	/// ≈ 0.39.
	/// </summary>
	private Color skyblue = new Color(100.0f/255, 233.0f/255, 250.0f/255);
	private Color pink = new Color(230.0f/255, 100.0f/255, 250.0f/255);
	private Color orange = new Color(250.0f/255, 200.0f/255, 100.0f/255);
	private Color viola = new Color(140.0f/255, 125.0f/255, 215.0f/255);

	public virtual Color GetColor()
	{
		var colors = new Color[] { Color.blue, Color.green, Color.magenta, Color.red, Color.yellow,
			skyblue, pink, orange, viola };
		return colors[UnityEngine.Random.Range(0, colors.Length)];
	}
	public virtual void Update()
	{
	}
}
