/*
 * Whenever Preferences.maskStyle changes, replaces the second material of target's
 * SkinnedMeshRenderer with a material loaded by name from a Resources "materials" folder.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MirrorStyleController : MonoBehaviour
{
	private System.Int32 lastStyle;
	public GameObject target;

	public MirrorStyleController () {
		// Starting at -1 makes the first Update load a material.
		lastStyle = - 1;
	}

	public virtual void Update()
	{
		// An unchanged style skips the resource load and the material swap.
		if (Preferences.maskStyle == lastStyle)
			return;
		lastStyle = Preferences.maskStyle;
		string styleName = null;
		switch (Preferences.maskStyle)
		{
			case 0:
				styleName = "ClassicColor";
				break;
			case 1:
				styleName = "WhitePlastic";
				break;
			case 2:
				styleName = "LeatherFace";
				break;
			case 3:
				styleName = "MatteGray";
				break;
			case 4:
				styleName = "Bronze";
				break;
			case 5:
				styleName = "Silver";
				break;
			case 6:
				styleName = "Gold";
				break;
			case 7:
				styleName = "Chrome";
				break;
		}
		Object style = Resources.Load("materials/" + styleName);
		SkinnedMeshRenderer renderer = (SkinnedMeshRenderer)target.transform.GetComponent(typeof(SkinnedMeshRenderer));
		// The materials getter returns an array copy, so the edited array must be assigned back
		// for the change to show.
		Material[] mats = renderer.materials;
		mats[1] = (Material)style;
		renderer.materials = mats;
	}
	
	public virtual void Main()
	{
	}
}
