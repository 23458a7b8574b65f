/*
 * While Preferences.floating is set, bobs the object 10 units and rolls it up to 7 degrees;
 * otherwise pins it at the origin.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatingController : MonoBehaviour
{
    public FloatingController()
    {
    }

    public virtual void Update()
    {
        Transform t = transform;
        if (Preferences.floating)
        {
            t.position = new Vector3(0, Mathf.Sin(Time.time) * 10, 0);
            t.eulerAngles = new Vector3(0, 0, Mathf.Cos(Time.time) * 7);
        }
        else
        {
            t.position = new Vector3(0, 0, 0);
            t.eulerAngles = new Vector3(0, 0, 0);
        }
    }

    public virtual void Main()
    {
    }
}
