/*
 * Each frame, restores the pupil renderer and the attached particle renderer to their visible,
 * white defaults, then applies the current Preferences.pupilStyle and Preferences.eyeColor. Values
 * outside the handled cases leave those defaults in place, so the pupil stays white and the
 * particles keep whatever material they last had.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PupilController : MonoBehaviour
{
	public Material redParticleMaterial;

	public Material greenParticleMaterial;

	public Material blueParticleMaterial;

	public Material magentaParticleMaterial;

	public Material yellowParticleMaterial;

	public Material cyanParticleMaterial;

	public Material whiteParticleMaterial;

	public PupilController() {
	}

	public virtual void Update() {
		// The reset comes first so that each frame reflects only the current preferences; a style
		// or colour hidden on an earlier frame is shown again once the preference changes.
		ParticleRenderer particleRenderer = (ParticleRenderer)gameObject.GetComponent(typeof(ParticleRenderer));
		particleRenderer.enabled = true;
		renderer.enabled = true;
		renderer.material.color = Color.white;
		switch (Preferences.pupilStyle) {
		case 0:
			renderer.enabled = false;
			break;
		case 1:
			renderer.material.color = Color.black;
			break;
		// Style 2 keeps the white pupil set above.
		case 2:
			break;
		}
		switch (Preferences.eyeColor) {
		case 0:
			particleRenderer.enabled = false;
			break;
		case 1:
			particleRenderer.material = redParticleMaterial;
			break;
		case 2:
			particleRenderer.material = greenParticleMaterial;
			break;
		case 3:
			particleRenderer.material = blueParticleMaterial;
			break;
		case 4:
			particleRenderer.material = magentaParticleMaterial;
			break;
		case 5:
			particleRenderer.material = yellowParticleMaterial;
			break;
		case 6:
			particleRenderer.material = cyanParticleMaterial;
			break;
		case 7:
			particleRenderer.material = whiteParticleMaterial;
			break;
		}
	}

	public virtual void Main() {
	}
}
