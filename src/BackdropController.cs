/*
 * Toggles the Fire and Spectral children from Preferences.spectralFire when the value changes: 1
 * shows fire, 2 spectral, anything else hides both.
 */
using System;
using UnityEngine;

[Serializable]
public class BackdropController : MonoBehaviour
{
    private int lastValue;

    public BackdropController()
    {
    }

    public virtual void Update()
    {
        // lastValue starts at 0, so an initial preference of 0 changes nothing.
        if (lastValue == Preferences.spectralFire)
        {
            return;
        }
        lastValue = Preferences.spectralFire;
        Transform fire = transform.Find("Fire");
        Transform spectral = transform.Find("Spectral");
        fire.gameObject.active = lastValue == 1;
        spectral.gameObject.active = lastValue == 2;
    }

    public virtual void Main()
    {
    }
}
