/*
 * Shows at most one of three accessory objects on the model, chosen by Preferences.accessories.
 * Awake looks up the horns, crown and pirate gear children by path once. Update then re-applies
 * their active flags every frame, so a preference change appears on the next frame.
 */
using System;
using UnityEngine;

[Serializable]
public class AccessoriesController : MonoBehaviour
{
    /// <summary>
    /// Held as object, so every property access below goes through dynamic runtime helpers rather
    /// than typed member calls.
    /// </summary>
    private object crown;
    private object pirate;
    private object horns;

    public AccessoriesController()
    {
    }

    public virtual void Awake()
    {
        crown = transform.Find("pivot/yorick/Accessories/crown");
        pirate = transform.Find("pivot/yorick/Accessories/pirate_gear");
        horns = transform.Find("pivot/yorick/Accessories/horns");
    }

    public virtual void Update()
    {
        // Value 1 shows the horns, 2 the crown and 3 the pirate gear; any other value, such as 0,
        // leaves all three inactive.
        bool accsHorns = Preferences.accessories == 1;
        object temp_gobj = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(horns, "gameObject");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(temp_gobj, "active", accsHorns);
        // Hands the updated gameObject value back to the runtime helper, together with the field
        // it was read from.
        global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(horns, "gameObject", temp_gobj) });

        bool accsCrown = Preferences.accessories == 2;
        object temp_gobj1 = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(crown, "gameObject");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(temp_gobj1, "active", accsCrown);
        global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(crown, "gameObject", temp_gobj1) });

        bool accsPirate = Preferences.accessories == 3;
        object temp_gobj2 = global::UnityScript.Lang.UnityRuntimeServices.GetProperty(pirate, "gameObject");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(temp_gobj2, "active", accsPirate);
        global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(pirate, "gameObject", temp_gobj2) });
    }

    public virtual void Main()
    {
    }
}
