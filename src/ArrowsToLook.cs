/*
 * Tilts transformToPivot up to angleRange degrees while the arrow keys are held, easing in and
 * out.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowsToLook : MonoBehaviour
{
    public Transform transformToPivot;
    private float xRot;
    private float yRot;
    private float speed;
    private int angleRange;

    public ArrowsToLook()
    {
        speed = 3f;
        angleRange = 20;
    }

    public virtual void Update()
    {
        // Left minus right: 1 for left only, -1 for right only, 0 for neither or both.
        int x = ((!Input.GetKey(KeyCode.LeftArrow)) ? 0 : 1) - ((!Input.GetKey(KeyCode.RightArrow)) ? 0 : 1);
        int y = ((!Input.GetKey(KeyCode.UpArrow)) ? 0 : 1) - ((!Input.GetKey(KeyCode.DownArrow)) ? 0 : 1);
        // At speed 3 per second, full deflection takes a third of a second.
        xRot = Mathf.MoveTowards(xRot, x, Time.deltaTime * speed);
        yRot = Mathf.MoveTowards(yRot, y, Time.deltaTime * speed);
        // Sine shaping eases the angle; at xRot 0.5 it gives about 0.707, or roughly 14 degrees.
        float xAmount = Mathf.Sin((xRot * 3.1415927f) / 2);
        float yAmount = Mathf.Sin((yRot * 3.1415927f) / 2);
        float xAngleAmount = xAmount * angleRange;
        float yAngleAmount = yAmount * angleRange;
        transformToPivot.localEulerAngles = new Vector3(-yAngleAmount, xAngleAmount, 0f);
    }

    public virtual void Main()
    {
    }
}
