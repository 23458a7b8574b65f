/*
 * Sets the fill light's intensity, color and world position every frame from three preference
 * values. Positions 0 to 8 form a three-by-three grid in front of the origin. Color or position
 * numbers out of range keep the previous setting.
 */
using System;
using UnityEngine;

[Serializable]
public class FillLightController : MonoBehaviour
{
    /// <summary>
    /// Public, so the Inspector can override these grid offsets per instance.
    /// </summary>
    public int xdist;
    public int ydist;
    public int zdist;
    public int zback;

    public FillLightController()
    {
        xdist = 100;
        ydist = 60;
        zdist = 100;
        zback = 40;
    }

    public virtual void Update()
    {
        // The preference is scaled by 2, e.g. 0.5 gives intensity 1.
        gameObject.light.intensity = Preferences.fillLightIntensity * 2;
        int r = Preferences.fillLightColor;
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
        // Rows run top, middle, bottom (y = 60, 0, -60), and within each row the columns are x =
        // 100, 0, -100.
        int p = Preferences.fillLightPosition;
        if (p == 0)
        {
            // Side columns sit closer: z = 100 - 40 = 60, while the center column stays at z =
            // 100.
            transform.position = new Vector3(xdist, ydist, zdist - zback);
        }
        else if (p == 1)
        {
            transform.position = new Vector3(0, ydist, zdist);
        }
        else if (p == 2)
        {
            transform.position = new Vector3(-xdist, ydist, zdist - zback);
        }
        else if (p == 3)
        {
            transform.position = new Vector3(xdist, 0, zdist - zback);
        }
        else if (p == 4)
        {
            transform.position = new Vector3(0, 0, zdist);
        }
        else if (p == 5)
        {
            transform.position = new Vector3(-xdist, 0, zdist - zback);
        }
        else if (p == 6)
        {
            // Bottom corners use a fixed 30 instead of zback, giving z = 70.
            transform.position = new Vector3(xdist, 0 - ydist, zdist - 30);
        }
        else if (p == 7)
        {
            transform.position = new Vector3(0, 0 - ydist, zdist);
        }
        else if (p == 8)
        {
            transform.position = new Vector3(-xdist, 0 - ydist, zdist - 30);
        }
    }

    public virtual void Main()
    {
    }
}
