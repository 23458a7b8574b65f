/*
 * Each frame, sets this object's light and position from values read from Preferences. Intensity
 * is twice the highlight intensity value, and a color index picks one of eight preset colors. A
 * position index places the light on a three-by-three grid. An index outside the handled cases
 * leaves the color or position from the previous frame in place.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HighlightController : MonoBehaviour
{
	public int xdist;
	public int ydist;
	public int zdist;
	public int zback;

	/// <summary>
	/// These are the defaults for the grid spacing used by the position switch.
	/// </summary>
	public HighlightController () {
		xdist = 100;
		ydist = 60;
		zdist = 100;
		zback = 40;
	}

	public virtual void Update()
	{
		gameObject.light.intensity = Preferences.highlightIntensity * 2;
		switch (Preferences.highlightColor)
		{
			case 0:
				gameObject.light.color = Color.black;
				break;
			case 1:
				gameObject.light.color = Color.red;
				break;
			case 2:
				gameObject.light.color = Color.green;
				break;
			case 3:
				gameObject.light.color = Color.blue;
				break;
			case 4:
				gameObject.light.color = Color.magenta;
				break;
			case 5:
				gameObject.light.color = Color.yellow;
				break;
			case 6:
				gameObject.light.color = Color.cyan;
				break;
			case 7:
				gameObject.light.color = Color.white;
				break;
		}
		// Indices 0 to 2 are the top row (y = 20 + ydist), 3 to 5 the middle row (y = 20) and 6 to
		// 8 the bottom row (y = 20 - ydist); within each row x runs xdist, 0, -xdist. With the
		// defaults, index 0 gives (100, 80, 60).
		switch (Preferences.highlightPosition)
		{
			case 0:
				transform.position = new Vector3(xdist,20 + ydist,zdist - zback);
				break;
			case 1:
				transform.position = new Vector3(0,20 + ydist,zdist);
				break;
			case 2:
				transform.position = new Vector3(- xdist,20 + ydist,zdist - zback);
				break;
			case 3:
				transform.position = new Vector3(xdist,20,zdist - zback);
				break;
			case 4:
				transform.position = new Vector3(0,20,zdist);
				break;
			case 5:
				transform.position = new Vector3(- xdist,20,zdist - zback);
				break;
			case 6:
				transform.position = new Vector3(xdist,20 - ydist,zdist - 30);
				break;
			case 7:
				transform.position = new Vector3(0,20 - ydist,zdist);
				break;
			case 8:
				transform.position = new Vector3(- xdist,20 - ydist,zdist - 30);
				break;
		}
	}
	
	public virtual void Main()
	{
	}
}
