// The Player: the console host that does the engine's part for the puppet's scripts. It builds the
// scene in code and attaches the scripts with the fields the editor would set, calls Awake once and
// then Update and OnGUI every frame of 1/60 s, feeds the keys, clicks, text and slider values read
// from standard input, one command a line, and after each command prints what the GUI drew in the
// last frame, whether the cursor shows, and the scene's state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps every made object and attached script in creation order. That order sets the order in
/// which scripts receive each message, and the order in which Print lists the objects.
/// </summary>
public class Player
{
    /// <summary>
    /// One simulated frame. The wait and hold commands turn their seconds into a count of these,
    /// rounded to the nearest whole frame.
    /// </summary>
    private const float frameTime = 1f / 60;
    private readonly List<GameObject> objects = new List<GameObject>();
    private readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

    public static void Main()
    {
        Player player = new Player();
        // A first frame runs before any input, so the start printout shows what the scripts draw
        // once Awake has run. After it, t = 0.02 is printed, since 1/60 s rounds to 0.02.
        player.Frame();
        player.Print("start");
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            // A failed command prints only its error, with no state dump, and the loop goes on to
            // the next line. The end of standard input ends the program.
            string error = player.Run(command.Trim());
            if (error == null)
            {
                player.Print(command);
            }
            else
            {
                Console.WriteLine("error: " + error);
            }
        }
    }

    /// <summary>
    /// Send walks the scripts in the order of the Attach calls below. So in every frame the camera,
    /// pupil, eye light and mask scripts run before those on Puppet, and those before the backdrop,
    /// lights and GUI.
    /// </summary>
    private Player()
    {
        Attach<CameraController>(Make("Main Camera", null, 0, 0));
        GameObject puppet = Make("Puppet", null, 0, 0);
        GameObject pivot = Make("pivot", puppet, 0, 0);
        GameObject yorick = Make("yorick", pivot, 0, 0);
        // yorick's renderer gets two slots, skull and mask, which Describe lists in brackets.
        // Paint materials carry only a name and the default white colour.
        yorick.AddComponent<SkinnedMeshRenderer>().materials = new Material[] { Paint("skull"), Paint("mask") };
        GameObject accessories = Make("Accessories", yorick, 0, 0);
        Make("crown", accessories, 0, 30);
        Make("pirate_gear", accessories, 0, 25);
        Make("horns", accessories, 0, 30);
        GameObject jaw = Make("jaw", yorick, 0, -23.5f);
        GameObject brow = Make("brow", yorick, 0, 18);
        GameObject leftMouth = Make("leftMouth", yorick, -6, -25);
        GameObject rightMouth = Make("rightMouth", yorick, 6, -25);
        GameObject leftEyelid = Make("leftEyelid", yorick, -8, 12);
        GameObject rightEyelid = Make("rightEyelid", yorick, 8, 12);
        // The seven glow materials are made once and given to both pupils' controllers, so both
        // hold the same Material objects.
        Material[] glows = new string[] { "red", "green", "blue", "magenta", "yellow", "cyan", "white" }.Select(colour => Paint(colour + "Glow")).ToArray();
        foreach (float x in new float[] { -8, 8 })
        {
            GameObject pupil = Make(x < 0 ? "leftPupil" : "rightPupil", yorick, x, 8);
            pupil.AddComponent<Renderer>().material = Paint("pupil");
            pupil.AddComponent<ParticleRenderer>();
            PupilController pupilController = Attach<PupilController>(pupil);
            pupilController.redParticleMaterial = glows[0];
            pupilController.greenParticleMaterial = glows[1];
            pupilController.blueParticleMaterial = glows[2];
            pupilController.magentaParticleMaterial = glows[3];
            pupilController.yellowParticleMaterial = glows[4];
            pupilController.cyanParticleMaterial = glows[5];
            pupilController.whiteParticleMaterial = glows[6];
            GameObject eyeLight = Make(x < 0 ? "leftEyeLight" : "rightEyeLight", yorick, x, 8);
            eyeLight.AddComponent<Light>();
            Attach<EyeLight>(eyeLight);
        }
        GameObject mask = Make("mask", yorick, 0, 0);
        mask.AddComponent<Renderer>().material = Paint("mask");
        Attach<AltMirrorStyleController>(mask);

        Attach<FloatingController>(puppet);
        Attach<AccessoriesController>(puppet);
        Attach<ArrowsToLook>(puppet).transformToPivot = pivot.transform;
        Attach<JawController>(puppet).transformToPivot = jaw.transform;
        BlinkingController blinking = Attach<BlinkingController>(puppet);
        blinking.leftEye = leftEyelid.transform;
        blinking.rightEye = rightEyelid.transform;
        MoodController mood = Attach<MoodController>(puppet);
        mood.brow = brow;
        mood.leftMouth = leftMouth;
        mood.rightMouth = rightMouth;
        mood.cameraBlockerMaterial = new Texture2D { name = "cameraBlocker" };
        Attach<MirrorStyleController>(puppet).target = yorick;

        GameObject backdrop = Make("Backdrop", null, 0, 0);
        Attach<BackdropController>(backdrop);
        // Both start inactive, and Describe shows them so until something sets active again.
        Make("Fire", backdrop, 0, 0).active = false;
        Make("Spectral", backdrop, 0, 0).active = false;
        GameObject highlight = Make("Highlight", null, 0, 0);
        highlight.AddComponent<Light>();
        Attach<HighlightController>(highlight);
        GameObject fillLight = Make("FillLight", null, 0, 0);
        fillLight.AddComponent<Light>();
        Attach<FillLightController>(fillLight);

        GameObject gui = Make("GUI", null, 0, 0);
        GUISkin skin = new GUISkin { name = "puppetSkin" };
        Attach<Preferences>(gui).mySkin = skin;
        Attach<WelcomeSplash>(gui).mySkin = skin;
        Register register = Attach<Register>(gui);
        register.mySkin = skin;
        register.watermarkStyle = "Watermark";
        // Awake is sent only after all scripts are attached and every field above is set.
        Send("Awake");
    }

    /// <summary>
    /// Positions are local to the parent. Every object goes into the list that Print walks, so
    /// objects are printed in creation order, each parent before its children.
    /// </summary>
    private GameObject Make(string name, GameObject parent, float x, float y)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent == null ? null : parent.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        objects.Add(made);
        return made;
    }

    /// <summary>
    /// Only scripts attached through here receive messages. Components added with AddComponent
    /// directly, such as renderers and lights, are never sent any.
    /// </summary>
    private T Attach<T>(GameObject target) where T : MonoBehaviour, new()
    {
        T script = target.AddComponent<T>();
        scripts.Add(script);
        return script;
    }

    private static Material Paint(string name)
    {
        return new Material { name = name };
    }

    /// <summary>
    /// Sends a message to every script that has a method of that name, as the engine does.
    /// </summary>
    private void Send(string message)
    {
        foreach (MonoBehaviour script in scripts)
        {
            // GetMethod with these arguments finds only public methods taking no parameters, so a
            // script without such a method is skipped. An exception inside the method comes out
            // wrapped in TargetInvocationException and is not caught anywhere, so it ends the
            // program.
            script.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(script, null);
        }
    }

    private void Frame()
    {
        // deltaTime stays fixed, while time and realtimeSinceStartup both grow by it, so after n
        // frames time is n/60 s; 60 frames give t = 1.00.
        Time.deltaTime = frameTime;
        Time.time += frameTime;
        Time.realtimeSinceStartup += frameTime;
        Send("Update");
        // GUI lines are cleared here, after Update and before OnGUI, so Print shows only what
        // OnGUI drew in the last frame.
        GUI.BeginPass();
        Send("OnGUI");
        // keysDown is emptied after each frame, so a key counts as going down for one frame only.
        // keysHeld is left for the caller to clear.
        Input.keysDown.Clear();
    }

    private void Frames(float seconds)
    {
        // For example, "wait 1" runs 60 frames and "wait 0.5" runs 30. A time of zero, below zero
        // or up to half a frame (1/120 s) rounds to no frames.
        for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--)
        {
            Frame();
        }
    }

    /// <summary>
    /// Runs one command; returns an error, or null once its frames have run.
    /// </summary>
    private string Run(string command)
    {
        // The verb is the text before the first space. rest keeps the remaining text whole for
        // click and type, while words splits it for the numeric commands.
        int space = command.IndexOf(' ');
        string verb = space < 0 ? command : command.Substring(0, space);
        string rest = space < 0 ? string.Empty : command.Substring(space + 1);
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        // The number is taken from the last word only. So "hold LeftArrow UpArrow 2" holds two
        // keys for 2 s, and "slide 3 0.5" sets slider 3 to 0.5.
        bool numbered = words.Length > 0 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        if (verb == "wait" && numbered && words.Length == 1)
        {
            Frames(number);
            return null;
        }
        if (verb == "hold" && numbered && words.Length > 1)
        {
            KeyCode?[] keys = words.Take(words.Length - 1).Select(Key).ToArray();
            // Key gives null for an unknown name, so one unknown key fails the whole command
            // before any key is held.
            if (keys.Contains(null))
            {
                return "unknown key in: " + command;
            }
            Input.keysHeld.UnionWith(keys.Cast<KeyCode>());
            // All held keys are marked down as well. Frame clears keysDown after the first frame,
            // so the keys count as pressed in that frame only but as held through all of them.
            Input.keysDown.UnionWith(Input.keysHeld);
            Frames(number);
            // The keys are released once the time is up, and no further frame runs before the
            // printout.
            Input.keysHeld.Clear();
            return null;
        }
        string missed;
        if (verb == "click")
        {
            GUI.click = rest;
            missed = "no button, toggle or toolbar button labelled '" + rest + "' in this frame";
        }
        else if (verb == "type")
        {
            GUI.text = rest;
            missed = "no text field in this frame";
        }
        else if (verb == "slide" && numbered && words.Length == 2 && int.TryParse(words[0], out int slider) && slider > 0)
        {
            GUI.slider = slider;
            GUI.sliderValue = number;
            missed = "no slider " + words[0] + " in this frame";
        }
        else if (words.Length == 0 && Key(verb) is KeyCode pressed)
        {
            Input.keysHeld.Add(pressed);
            Input.keysDown.Add(pressed);
            missed = null;
        }
        else
        {
            return "unknown command or key: " + command;
        }
        // The input goes into one frame, and one more frame lets the scene show what it changed.
        Frame();
        Input.keysHeld.Clear();
        // Input still queued after the frame means no control in it took the input. The queue is
        // emptied so a later frame cannot take it, and the command fails with its missed message.
        // A bare key press queues none of these, so it always goes on to the second frame.
        if (GUI.click != null || GUI.text != null || GUI.slider != 0)
        {
            GUI.click = null;
            GUI.text = null;
            GUI.slider = 0;
            return missed;
        }
        Frame();
        return null;
    }

    private static KeyCode? Key(string name)
    {
        // Case is ignored, so "leftarrow" and "LeftArrow" both give LeftArrow. A name that matches
        // no member gives null.
        string known = Enum.GetNames(typeof(KeyCode)).FirstOrDefault(key => key.Equals(name, StringComparison.OrdinalIgnoreCase));
        return known == null ? null : (KeyCode)Enum.Parse(typeof(KeyCode), known);
    }

    private void Print(string command)
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "== {0} (t = {1:0.00} s)", command, Time.time));
        // URLs opened since the last printout follow the GUI lines and are then emptied, so each
        // is printed once.
        foreach (string line in GUI.lines.Concat(Application.opened))
        {
            Console.WriteLine("gui " + line);
        }
        Application.opened.Clear();
        Console.WriteLine("cursor " + (Screen.showCursor ? "shown" : "hidden"));
        foreach (GameObject shown in objects)
        {
            Console.WriteLine(Describe(shown));
        }
    }

    private static string Describe(GameObject shown)
    {
        string path = shown.name;
        // The path is built by prefixing each parent's name, giving for example
        // "Puppet/pivot/yorick/jaw".
        for (Transform parent = shown.transform.parent; parent != null; parent = parent.parent)
        {
            path = parent.gameObject.name + "/" + path;
        }
        string line = path + (shown.active ? " active" : " inactive") + " at " + shown.transform.localPosition + " turned " + shown.transform.localEulerAngles;
        if (shown.light != null)
        {
            line += string.Format(CultureInfo.InvariantCulture, " light {0} x{1:0.##}", shown.light.color, shown.light.intensity);
        }
        // On a pupil the plain Renderer was added first, so shown.renderer finds it and both
        // renderers are listed. Where a ParticleRenderer is the only renderer, both lookups find
        // it, and Distinct lists it once.
        foreach (Renderer renderer in new Renderer[] { shown.renderer, (Renderer)shown.GetComponent(typeof(ParticleRenderer)) }.Where(found => found != null).Distinct())
        {
            line += " " + renderer.GetType().Name + (renderer.enabled ? " on" : " off");
            // A colour is printed only when slot 0 holds a material. The bracketed list shows
            // every slot, with "none" for an empty one.
            line += renderer.material == null ? string.Empty : " " + renderer.material.color;
            line += " [" + string.Join(", ", renderer.materials.Select(material => material == null ? "none" : material.name)) + "]";
        }
        return line;
    }
}
