/*
 * Swaps this renderer's material to match Preferences.maskStyle, loading it from Resources only
 * when the style number changes rather than every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class AltMirrorStyleController : MonoBehaviour
{
    private int lastStyle;

    public AltMirrorStyleController()
    {
        // Starts at -1 so the first Update loads a material for any non-negative style.
        lastStyle = -1;
    }

    public virtual void Update()
    {
        int style = Preferences.maskStyle;
        if (style == lastStyle)
        {
            return;
        }
        lastStyle = style;
        object mat = null;
        if (style == 0)
        {
            // Styles 0 to 7 each name one material asset.
            mat = "ClassicColor";
        }
        else if (style == 1)
        {
            mat = "WhitePlastic";
        }
        else if (style == 2)
        {
            mat = "LeatherFace";
        }
        else if (style == 3)
        {
            mat = "MatteGray";
        }
        else if (style == 4)
        {
            mat = "Bronze";
        }
        else if (style == 5)
        {
            mat = "Silver";
        }
        else if (style == 6)
        {
            mat = "Gold";
        }
        else if (style == 7)
        {
            mat = "Chrome";
        }
        Renderer targetRenderer = gameObject.renderer;
        // Builds the Resources path, e.g. style 4 gives materials/Bronze, and coerces the dynamic
        // result to string before loading.
        object materialPath = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "materials/", mat);
        if (!(materialPath is string))
        {
            materialPath = Boo.Lang.Runtime.RuntimeServices.Coerce(materialPath, typeof(string));
        }
        // The loaded asset is cast with as, so anything that is not a Material assigns null.
        targetRenderer.material = Resources.Load(((string)materialPath)) as Material;
    }

    public virtual void Main()
    {
    }
}
