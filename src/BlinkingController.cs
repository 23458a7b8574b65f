/*
 * Animates both eyes sliding down and back every 3 to 6 seconds. Update counts down the timer and,
 * once it passes zero, turns the overshoot into blink progress for drawBlinkProgress.
 */
using System;
using UnityEngine;

[Serializable]
public class BlinkingController : MonoBehaviour
{
    public Transform leftEye;
    public Transform rightEye;
    private float timeToNextBlink;
    private int baseY;
    private int offsetY;
    private float blinkLength;
    private int angleMin;
    private float angleMax;

    public BlinkingController()
    {
        timeToNextBlink = 4f;
        offsetY = -5;
        blinkLength = 0.5f;
        angleMax = -2.25f;
    }

    public virtual void Awake()
    {
        // Rest height, truncated to an int; every blink offset is measured from it.
        baseY = (int)(leftEye.localPosition.y);
    }

    public virtual void Update()
    {
        timeToNextBlink -= Time.deltaTime;
        if (timeToNextBlink <= 0)
        {
            // Time past zero over 0.5 s: an overshoot of 0.25 s gives t = 0.5, mid-blink.
            float t = -timeToNextBlink / blinkLength;
            if (t <= 1f)
            {
                drawBlinkProgress((object)(t));
            }
            else
            {
                // Random.value lies in 0 to 1, so the next wait is 3 to 6 seconds; drawing at 1
                // returns the eyes to rest.
                timeToNextBlink = UnityEngine.Random.value * 3 + 3f;
                drawBlinkProgress((object)1f);
            }
        }
    }

    public virtual void drawBlinkProgress(object amt)
    {
        // sin(amt·π) rises from 0 to 1 and back, so at amt 0.5 the eyes sit 5 units below baseY.
        float v = Mathf.Sin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", amt, (float)3.1415927f)));
        float newY = baseY + offsetY * v;
        Vector3 leftPos = leftEye.localPosition;
        leftPos.y = newY;
        leftEye.localPosition = leftPos;
        float newY2 = baseY + offsetY * v;
        Vector3 rightPos = rightEye.localPosition;
        rightPos.y = newY2;
        rightEye.localPosition = rightPos;
    }

    public virtual void Main()
    {
    }
}
