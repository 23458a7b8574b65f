/*
 * Sets this object's light color every frame from Preferences.eyeColor, mapping 0 to 7 onto
 * Unity's built-in colors.
 */
using System;
using UnityEngine;

[Serializable]
public class EyeLight : MonoBehaviour
{
    public EyeLight()
    {
    }

    public virtual void Update()
    {
        int r = Preferences.eyeColor;
        // 0 picks black, so the light adds no color; values outside 0 to 7 keep the previous
        // color.
        if (r == 0)
        {
            gameObject.light.color = Color.black;
        }
        else if (r == 1)
        {
            gameObject.light.color = Color.red;
        }
        else if (r == 2)
        {
            gameObject.light.color = Color.green;
        }
        else if (r == 3)
        {
            gameObject.light.color = Color.blue;
        }
        else if (r == 4)
        {
            gameObject.light.color = Color.magenta;
        }
        else if (r == 5)
        {
            gameObject.light.color = Color.yellow;
        }
        else if (r == 6)
        {
            gameObject.light.color = Color.cyan;
        }
        else if (r == 7)
        {
            gameObject.light.color = Color.white;
        }
    }

    public virtual void Main()
    {
    }
}
