/*
 * Keys pick a mood: backslash for asleep, s for smiling, d for docile and f for furious. These set
 * a target axis of 0, -1, 0 and 1 in turn. Each frame moodAxis eases toward that target, and the
 * brow and both mouth corners shift vertically with it. Asleep fades a full-screen texture in over
 * one second; any other mood fades it out.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MoodController : MonoBehaviour
{
	public Texture2D cameraBlockerMaterial;
	/// <summary>
	/// Never assigned, so it keeps the value 0.
	/// </summary>
	private System.Int32 MOOD_ASLEEP;
	private System.Int32 MOOD_SMILING;
	private System.Int32 MOOD_DOCILE;
	private System.Int32 MOOD_FURIOUS;
	private System.Int32 targetMood;
	public GameObject brow;
	public GameObject leftMouth;
	public GameObject rightMouth;
	public System.Single targetAxis;
	public System.Single moodAxis;
	public System.Int32 browBaseY;
	public System.Single browRange;
	public System.Int32 lipBaseY;
	public System.Int32 lipRange;
	private System.Double blockAmount;

	public MoodController () {
		MOOD_SMILING = 1;
		MOOD_DOCILE = 2;
		MOOD_FURIOUS = 3;
		targetMood = MOOD_DOCILE;
		browBaseY = 18;
		browRange = 4f;
		lipBaseY = -25;
		lipRange = 4;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Backslash))
		{
			targetMood = MOOD_ASLEEP;
			targetAxis = 0;
		}
		if (Input.GetKeyDown("s"))
		{
			targetMood = MOOD_SMILING;
			targetAxis = -1f;
		}
		if (Input.GetKeyDown("d"))
		{
			targetMood = MOOD_DOCILE;
			targetAxis = 0;
		}
		if (Input.GetKeyDown("f"))
		{
			targetMood = MOOD_FURIOUS;
			targetAxis = 1f;
		}
		// Each frame closes deltaTime * 10 of the remaining gap. The clamp makes a frame of 0.1 s
		// or longer jump straight to the target. At 60 fps, f is about 0.167, so moodAxis moves
		// from 0 to about 0.167 toward 1 in one frame.
		float f = Mathf.Clamp(Time.deltaTime * 10,0,1f);
		float ff = 1 - f;
		moodAxis = targetAxis * f + moodAxis * ff;
		if (targetMood == MOOD_ASLEEP)
			blockAmount = Mathf.Min((float)(blockAmount + Time.deltaTime),1f);
		else
			blockAmount = Mathf.Max((float)(blockAmount - Time.deltaTime),0);
		// A positive axis lowers the brow: furious (1) gives 18 - 4 = 14, and smiling (-1) gives
		// 22.
		float browY = browBaseY + browRange * -moodAxis;
		Vector3 browPosition = brow.transform.localPosition;
		browPosition.y = browY;
		brow.transform.localPosition = browPosition;
		// Both mouth corners get the same height: -29 when furious and -21 when smiling.
		float lipY = lipBaseY + (lipRange * -moodAxis);
		Vector3 leftPosition = leftMouth.transform.localPosition;
		leftPosition.y = lipY;
		leftMouth.transform.localPosition = leftPosition;
		float lipY2 = lipBaseY + (lipRange * -moodAxis);
		Vector3 rightPosition = rightMouth.transform.localPosition;
		rightPosition.y = lipY2;
		rightMouth.transform.localPosition = rightPosition;
	}
	
	public virtual void OnGUI()
	{
		// Nothing is drawn once the fade is almost gone. While drawing, the alpha of GUI.color is
		// set to blockAmount, so the texture covers the screen at that opacity.
		if (blockAmount > 0.01f)
		{
			double a = blockAmount;
			Color guiColor = GUI.color;
			guiColor.a = (float)a;
			GUI.color = guiColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),cameraBlockerMaterial);
		}
	}
	
	public virtual void Main()
	{
	}
}
