/*
 * Places the camera on the z axis between 80 and 300 by Preferences.cameraZoom and rolls it by
 * cameraRotation turns.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraController : MonoBehaviour
{
    private int nearZoom;
    private int farZoom;

    public CameraController()
    {
        nearZoom = 80;
        farZoom = 300;
    }

    public virtual void Update()
    {
        // Linear blend: zoom 0.5 gives 150 + 40 = 190.
        transform.localPosition = new Vector3(0, 0, ((farZoom * Preferences.cameraZoom) + (nearZoom * (1 - Preferences.cameraZoom))));
        transform.localEulerAngles = new Vector3(0, 180, 360 * Preferences.cameraRotation);
    }

    public virtual void Main()
    {
    }
}
