/*
 * Opens the jaw while Left Shift is held and closes it otherwise, by moving the local y of
 * transformToPivot each frame.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class JawController : MonoBehaviour
{
	public Transform transformToPivot;
	private System.Single amountOpen;
	private System.Single speed;
	private System.Int32 angleMin;
	private System.Single angleMax;

	public JawController () {
		speed = 10f;
		angleMax = -2.5f;
	}

	public virtual void Update()
	{
		if (Input.GetKey(KeyCode.LeftShift))
			amountOpen = Mathf.Min(1f,amountOpen + Time.deltaTime * speed);
		else
			amountOpen = Mathf.Max(0,amountOpen - Time.deltaTime * speed);
		// At speed 10, amountOpen crosses 0 to 1 in about 0.1 s, and the sine eases the motion.
		// angleMin is never assigned, so it stays 0. Fully open gives localAngle -2.5 and localY
		// -23.5 - 6.25 = -29.75; closed gives -23.5.
		float position = Mathf.Sin(amountOpen * Mathf.PI / 2);
		float localAngle = position * angleMax + (1f - position) * angleMin;
		float localY = - 23.5f - localAngle * angleMax;
		Vector3 pivotPosition = transformToPivot.localPosition;
		pivotPosition.y = localY;
		transformToPivot.localPosition = pivotPosition;
	}
	
	public virtual void Main()
	{
	}
}
