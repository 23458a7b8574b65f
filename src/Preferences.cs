/*
 * Holds the user's appearance and lighting settings in static fields, stores them in PlayerPrefs,
 * and draws an immediate-mode preferences menu that edits them. Awake centers the main window and
 * loads any saved values before the first frame. Update opens and closes the menu with Escape and
 * saves on every press. OnGUI reads preferenceContext and draws either nothing, the main window or
 * one sub-window; the main window's toolbars set preferenceContext to open a sub-window, and each
 * sub-window's OK button sets it back to main. The static fields are shared by every instance, and
 * preferenceContext is the only navigation state.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Preferences : MonoBehaviour
{
    /// <summary>
    /// Assigned to GUI.skin at the start of every OnGUI, so every named style used below
    /// ("BoldText", "ShortButton", "Divider", "SpikeMid", "GoldLeaf" and the rest) is looked up in
    /// this skin.
    /// </summary>
    public GUISkin mySkin;
    /// <summary>
    /// These initial values are the defaults; loadPrefs replaces them only when a saved "version"
    /// key exists. maskStyle codes 0 to 7 are the toggles in DoMaskStyleWindow, and 0 is "Classic
    /// Color".
    /// </summary>
    [NonSerialized]
    public static int maskStyle = 0;
    /// <summary>
    /// 0, 1 and 2 are the "None", "Flames" and "Spectral fire" toggles in DoBackdropWindow, so the
    /// default is Flames.
    /// </summary>
    [NonSerialized]
    public static int spectralFire = 1;
    /// <summary>
    /// Colour codes 0 to 7 follow the toggle order Black, Red, Green, Blue, Magenta, Yellow, Cyan,
    /// White, so the default 7 is White.
    /// </summary>
    [NonSerialized]
    public static int highlightColor = 7;
    /// <summary>
    /// Positions are a 3x3 grid numbered row * 3 + column, from 0 (top left) to 8 (bottom right),
    /// so the default 2 is "Top right".
    /// </summary>
    [NonSerialized]
    public static int highlightPosition = 2;
    /// <summary>
    /// Set by a slider clamped to 0..1.
    /// </summary>
    [NonSerialized]
    public static float highlightIntensity = 1;
    /// <summary>
    /// Uses the same colour codes as highlightColor, so the default 1 is Red.
    /// </summary>
    [NonSerialized]
    public static int fillLightColor = 1;
    /// <summary>
    /// Uses the same grid as highlightPosition: 6 is row 2, column 0, "Bottom left".
    /// </summary>
    [NonSerialized]
    public static int fillLightPosition = 6;
    [NonSerialized]
    public static float fillLightIntensity = 1;
    /// <summary>
    /// Uses the same colour codes, so the default 3 is Blue.
    /// </summary>
    [NonSerialized]
    public static int eyeColor = 3;
    /// <summary>
    /// Kept in PlayerPrefs as the int 1 or 0, because PlayerPrefs has no bool type.
    /// </summary>
    [NonSerialized]
    public static bool floating = true;
    /// <summary>
    /// 0 to 2 are "Empty", "Black" and "White" in DoPupilStyleWindow.
    /// </summary>
    [NonSerialized]
    public static int pupilStyle = 0;
    /// <summary>
    /// 0 to 3 are "None", "Horns", "Iron crown" and "Piratical garb".
    /// </summary>
    [NonSerialized]
    public static int accessories = 0;
    /// <summary>
    /// Both camera values come from sliders clamped to 0..1.
    /// </summary>
    [NonSerialized]
    public static float cameraZoom = 0.5f;
    [NonSerialized]
    public static float cameraRotation = 0;
    /// <summary>
    /// Each code picks one branch in OnGUI, and only one window is drawn per frame; 0 draws
    /// nothing.
    /// </summary>
    int CONTEXT_HIDDEN = 0;
    int CONTEXT_MAIN = 1;
    int CONTEXT_FLOAT = 2;
    int CONTEXT_BACKDROP = 3;
    int CONTEXT_HIGHLIGHT_COLOR = 4;
    int CONTEXT_HIGHLIGHT_POSITION = 5;
    int CONTEXT_FILL_LIGHT_COLOR = 6;
    int CONTEXT_FILL_LIGHT_POSITION = 7;
    int CONTEXT_EYE_COLOR = 8;
    int CONTEXT_PUPIL_STYLE = 9;
    int CONTEXT_ACCESSORIES = 10;
    int CONTEXT_CAMERA = 11;
    int CONTEXT_MASK_STYLE = 12;
    /// <summary>
    /// Starts at CONTEXT_HIDDEN, so no menu appears until Escape is pressed.
    /// </summary>
    int preferenceContext = 0;
    /// <summary>
    /// The width also sets the Done button's offset and is passed to AddSpikes and FancyTop.
    /// </summary>
    int mainWindowWidth = 610;
    int mainWindowHeight = 380;
    /// <summary>
    /// Holds a boxed Rect that Awake computes once from the screen size at that moment; every use
    /// casts it back to Rect.
    /// </summary>
    object mainWindowRect;
    /// <summary>
    /// All sub-windows share one ID, which works because at most one of them is drawn in a frame.
    /// </summary>
    int mainWindowID = 10;
    int subWindowID = 11;
    /// <summary>
    /// The "version" key marks that savePrefs has run at least once. Without it the static defaults
    /// stay, because a missing key would read as 0 and overwrite them, for example turning
    /// highlightColor from White into Black.
    /// </summary>
    void  loadPrefs (){
        if (!PlayerPrefs.HasKey("version"))
            return;
        maskStyle = PlayerPrefs.GetInt("maskStyle");
        spectralFire = PlayerPrefs.GetInt("spectralFire");
        highlightColor = PlayerPrefs.GetInt("highlightColor");
        highlightPosition = PlayerPrefs.GetInt("highlightPosition");
        highlightIntensity = PlayerPrefs.GetFloat("highlightIntensity");
        fillLightColor = PlayerPrefs.GetInt("fillLightColor");
        fillLightPosition = PlayerPrefs.GetInt("fillLightPosition");
        fillLightIntensity = PlayerPrefs.GetFloat("fillLightIntensity");
        eyeColor = PlayerPrefs.GetInt("eyeColor");
        // Any stored value other than 1 reads as false.
        floating = PlayerPrefs.GetInt("floating") == 1;
        pupilStyle = PlayerPrefs.GetInt("pupilStyle");
        accessories = PlayerPrefs.GetInt("accessories");
        cameraZoom = PlayerPrefs.GetFloat("cameraZoom");
        cameraRotation = PlayerPrefs.GetFloat("cameraRotation");
    }
    
    /// <summary>
    /// Writes the marker key first, then every setting; loadPrefs uses the same key names, so a
    /// rename here needs the same change there.
    /// </summary>
    void  savePrefs (){
        PlayerPrefs.SetInt("version", 1);
        PlayerPrefs.SetInt("maskStyle", maskStyle);
        PlayerPrefs.SetInt("spectralFire", spectralFire);
        PlayerPrefs.SetInt("highlightColor", highlightColor);
        PlayerPrefs.SetInt("highlightPosition", highlightPosition);
        PlayerPrefs.SetFloat("highlightIntensity", highlightIntensity);
        PlayerPrefs.SetInt("fillLightColor", fillLightColor);
        PlayerPrefs.SetInt("fillLightPosition", fillLightPosition);
        PlayerPrefs.SetFloat("fillLightIntensity", fillLightIntensity);
        PlayerPrefs.SetInt("eyeColor", eyeColor);
        PlayerPrefs.SetInt("floating", floating ? 1 : 0);
        PlayerPrefs.SetInt("pupilStyle", pupilStyle);
        PlayerPrefs.SetInt("accessories", accessories);
        PlayerPrefs.SetFloat("cameraZoom", cameraZoom);
        PlayerPrefs.SetFloat("cameraRotation", cameraRotation);
        // Writes to storage now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }
    
    public virtual void  Awake (){
        // Integer math centers the window: on a 1024x768 screen, x = (1024 - 610) / 2 = 207 and y
        // = (768 - 380) / 2 = 194. The rect is not recomputed if the screen size changes later.
        mainWindowRect = new Rect((Screen.width - mainWindowWidth) / 2, (Screen.height - mainWindowHeight) / 2, mainWindowWidth, mainWindowHeight);
        // Runs in Awake, so saved values are in place before any Update or OnGUI reads them.
        loadPrefs();
    }
    
    public virtual void  Update (){
        // From the main window Escape hides the menu. From the hidden state or from any sub-window
        // it shows the main window, so in a sub-window Escape goes back to main instead of
        // closing. Both directions save.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (preferenceContext == CONTEXT_MAIN) {
                preferenceContext = CONTEXT_HIDDEN;
                Screen.showCursor = false;
            }
            else {
                Screen.showCursor = true;
                preferenceContext = CONTEXT_MAIN;
            }
            savePrefs();
        }
    }
    
    /// <summary>
    /// The skin is set before the hidden check. Each lambda ignores the window ID it receives.
    /// Sub-windows are 200, 230 or 260 pixels tall, depending on how many rows of controls they
    /// draw.
    /// </summary>
    public virtual void  OnGUI (){
        // Set the skin style.
        GUI.skin = mySkin;
        // Set up the windows.
        if (preferenceContext == CONTEXT_HIDDEN)
            return;
        else // Main window - zoomed in on Mirror Mirror
 if (preferenceContext == CONTEXT_MAIN)
            GUI.Window(mainWindowID, (Rect)mainWindowRect, DoMainWindow, string.Empty);
        else // Other subwindow - floating
 if (preferenceContext == CONTEXT_FLOAT)
            GUI.Window(subWindowID, BottomRect(500, 200), windowID => DoFloatWindow(), string.Empty);
        else // Other subwindow - spectral fire
 if (preferenceContext == CONTEXT_BACKDROP)
            GUI.Window(subWindowID, BottomRect(500, 200), windowID => DoBackdropWindow(), string.Empty);
        else // Other subwindow - highlight color
 if (preferenceContext == CONTEXT_HIGHLIGHT_COLOR)
            GUI.Window(subWindowID, BottomRect(500, 260), windowID => DoHighlightColorWindow(), string.Empty);
        else // Other subwindow - highlight posiiton
 if (preferenceContext == CONTEXT_HIGHLIGHT_POSITION)
            GUI.Window(subWindowID, BottomRect(500, 260), windowID => DoHighlightPositionWindow(), string.Empty);
        else // Other subwindow - fill light color
 if (preferenceContext == CONTEXT_FILL_LIGHT_COLOR)
            GUI.Window(subWindowID, BottomRect(500, 260), windowID => DoFillLightColorWindow(), string.Empty);
        else // Other subwindow - fill light position
 if (preferenceContext == CONTEXT_FILL_LIGHT_POSITION)
            GUI.Window(subWindowID, BottomRect(500, 260), windowID => DoFillLightPositionWindow(), string.Empty);
        else // Other subwindow - Eye Color
 if (preferenceContext == CONTEXT_EYE_COLOR)
            GUI.Window(subWindowID, BottomRect(500, 230), windowID => DoEyeColorWindow(), string.Empty);
        else // Other subwindow - Pupil Style
 if (preferenceContext == CONTEXT_PUPIL_STYLE)
            GUI.Window(subWindowID, BottomRect(500, 230), windowID => DoPupilStyleWindow(), string.Empty);
        else // Other subwindow - Accessories
 if (preferenceContext == CONTEXT_ACCESSORIES)
            GUI.Window(subWindowID, BottomRect(500, 230), windowID => DoAccessoriesWindow(), string.Empty);
        else // Other subwindow - Camera
 if (preferenceContext == CONTEXT_CAMERA)
            GUI.Window(subWindowID, BottomRect(500, 230), windowID => DoCameraWindow(), string.Empty);
        else // Other subwindow - Mask style
 if (preferenceContext == CONTEXT_MASK_STYLE)
            GUI.Window(subWindowID, BottomRect(500, 230), windowID => DoMaskStyleWindow(), string.Empty);
        // Disabling custom cursors for now -because they screw up on Mac.
        GUI.BeginGroup(new Rect(0, 0, 100, 100));
        GUI.EndGroup();
    }
    
    /// <summary>
    /// Arithmetic on the boxed arguments runs at run time and gives a rect centered horizontally
    /// whose bottom edge sits 10 pixels above the screen's bottom. For example, on 1024x768 with
    /// width 500 and height 200: x = (1024 - 500) / 2 = 262 and y = 768 - 200 - 10 = 558.
    /// </summary>
    public virtual Rect BottomRect (object width, object height){return new Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", Screen.width, width), 2)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Subtraction", Screen.height, height), 10)), RuntimeServices.UnboxSingle(width), RuntimeServices.UnboxSingle(height));}
    /// <summary>
    /// Each toggle shows on when maskStyle equals its code. Clicking an unselected toggle returns
    /// true and assigns its code. Clicking the selected one returns false and changes nothing, so
    /// the group acts like radio buttons that can't be emptied.
    /// </summary>
    public virtual void  DoMaskStyleWindow (){
        // Moves the controls 44 pixels down from the top of the window; every sub-window starts
        // this way.
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Choose a style for Mirror Mirror:", "BoldText");
        // Only changes the context; the rest of this window is still laid out this frame, and
        // OnGUI draws the main window on the next frame.
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        // Four columns of two. Reading across the top row gives codes 0, 1, 3, 2 and the bottom
        // row gives 4, 5, 6, 7, so the column order is not the numeric order.
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(maskStyle == 0, "Classic Color"))
            maskStyle = 0;
        if (GUILayout.Toggle(maskStyle == 4, "Bronze"))
            maskStyle = 4;
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(maskStyle == 1, "White Plastic"))
            maskStyle = 1;
        if (GUILayout.Toggle(maskStyle == 5, "Silver"))
            maskStyle = 5;
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(maskStyle == 3, "Matte Gray"))
            maskStyle = 3;
        if (GUILayout.Toggle(maskStyle == 6, "Gold"))
            maskStyle = 6;
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(maskStyle == 2, "LeatherFace"))
            maskStyle = 2;
        if (GUILayout.Toggle(maskStyle == 7, "Chrome"))
            maskStyle = 7;
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Each slider is assigned every frame and keeps its value unless the user drags it; the 0..1
    /// range bounds the stored values.
    /// </summary>
    public virtual void  DoCameraWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Change how Mirror Mirror is displayed:", "BoldText");
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        GUILayout.Label("Camera Distance: ", "BoldText");
        GUILayout.Space(20);
        cameraZoom = GUILayout.HorizontalSlider(cameraZoom, 0, 1);
        GUILayout.Space(40);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        GUILayout.Label("Camera Rotation: ", "BoldText");
        GUILayout.Space(20);
        cameraRotation = GUILayout.HorizontalSlider(cameraRotation, 0, 1);
        GUILayout.Space(40);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Same radio-toggle scheme as the mask window, with all four choices in one row.
    /// </summary>
    public virtual void  DoAccessoriesWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Outfit Mirror Mirror with accessories:", "BoldText");
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        if (GUILayout.Toggle(accessories == 0, "None"))
            accessories = 0;
        if (GUILayout.Toggle(accessories == 1, "Horns"))
            accessories = 1;
        if (GUILayout.Toggle(accessories == 2, "Iron crown"))
            accessories = 2;
        if (GUILayout.Toggle(accessories == 3, "Piratical garb"))
            accessories = 3;
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Three radio toggles in one row, with codes 0 to 2 in display order.
    /// </summary>
    public virtual void  DoPupilStyleWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("You can change the pupil style for Mirror Mirror's eyes:", "BoldText");
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        if (GUILayout.Toggle(pupilStyle == 0, "Empty"))
            pupilStyle = 0;
        if (GUILayout.Toggle(pupilStyle == 1, "Black"))
            pupilStyle = 1;
        if (GUILayout.Toggle(pupilStyle == 2, "White"))
            pupilStyle = 2;
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Two rows of four radio toggles: codes 0 to 3 on the first row and 4 to 7 on the second.
    /// </summary>
    public virtual void  DoEyeColorWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Change the color of the eyes:", "BoldText");
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        if (GUILayout.Toggle(eyeColor == 0, "Black"))
            eyeColor = 0;
        if (GUILayout.Toggle(eyeColor == 1, "Red"))
            eyeColor = 1;
        if (GUILayout.Toggle(eyeColor == 2, "Green"))
            eyeColor = 2;
        if (GUILayout.Toggle(eyeColor == 3, "Blue"))
            eyeColor = 3;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        if (GUILayout.Toggle(eyeColor == 4, "Magenta"))
            eyeColor = 4;
        if (GUILayout.Toggle(eyeColor == 5, "Yellow"))
            eyeColor = 5;
        if (GUILayout.Toggle(eyeColor == 6, "Cyan"))
            eyeColor = 6;
        if (GUILayout.Toggle(eyeColor == 7, "White"))
            eyeColor = 7;
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Same colour grid as the eye window, plus an intensity slider clamped to 0..1.
    /// </summary>
    public virtual void  DoFillLightColorWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Change the color of the fill light:", "BoldText");
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        if (GUILayout.Toggle(fillLightColor == 0, "Black"))
            fillLightColor = 0;
        if (GUILayout.Toggle(fillLightColor == 1, "Red"))
            fillLightColor = 1;
        if (GUILayout.Toggle(fillLightColor == 2, "Green"))
            fillLightColor = 2;
        if (GUILayout.Toggle(fillLightColor == 3, "Blue"))
            fillLightColor = 3;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        if (GUILayout.Toggle(fillLightColor == 4, "Magenta"))
            fillLightColor = 4;
        if (GUILayout.Toggle(fillLightColor == 5, "Yellow"))
            fillLightColor = 5;
        if (GUILayout.Toggle(fillLightColor == 6, "Cyan"))
            fillLightColor = 6;
        if (GUILayout.Toggle(fillLightColor == 7, "White"))
            fillLightColor = 7;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        GUILayout.Label("Intensity: ", "BoldText");
        GUILayout.Space(20);
        fillLightIntensity = GUILayout.HorizontalSlider(fillLightIntensity, 0, 1);
        GUILayout.Space(40);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Each vertical column is one horizontal position, and its rows go from top to bottom, so a
    /// code is row * 3 + column. For example, "Right" is in column 2, row 1, giving 1 * 3 + 2 = 5.
    /// </summary>
    public virtual void  DoFillLightPositionWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Change the position of the fill light:", "BoldText");
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(fillLightPosition == 0, "Top left"))
            fillLightPosition = 0;
        if (GUILayout.Toggle(fillLightPosition == 3, "Left"))
            fillLightPosition = 3;
        if (GUILayout.Toggle(fillLightPosition == 6, "Bottom left"))
            fillLightPosition = 6;
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(fillLightPosition == 1, "Top"))
            fillLightPosition = 1;
        if (GUILayout.Toggle(fillLightPosition == 4, "Center"))
            fillLightPosition = 4;
        if (GUILayout.Toggle(fillLightPosition == 7, "Bottom"))
            fillLightPosition = 7;
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(fillLightPosition == 2, "Top right"))
            fillLightPosition = 2;
        if (GUILayout.Toggle(fillLightPosition == 5, "Right"))
            fillLightPosition = 5;
        if (GUILayout.Toggle(fillLightPosition == 8, "Bottom right"))
            fillLightPosition = 8;
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Same layout and codes as DoFillLightColorWindow, writing to the highlight fields instead.
    /// </summary>
    public virtual void  DoHighlightColorWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Change the color of the highlight light:", "BoldText");
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        if (GUILayout.Toggle(highlightColor == 0, "Black"))
            highlightColor = 0;
        if (GUILayout.Toggle(highlightColor == 1, "Red"))
            highlightColor = 1;
        if (GUILayout.Toggle(highlightColor == 2, "Green"))
            highlightColor = 2;
        if (GUILayout.Toggle(highlightColor == 3, "Blue"))
            highlightColor = 3;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        if (GUILayout.Toggle(highlightColor == 4, "Magenta"))
            highlightColor = 4;
        if (GUILayout.Toggle(highlightColor == 5, "Yellow"))
            highlightColor = 5;
        if (GUILayout.Toggle(highlightColor == 6, "Cyan"))
            highlightColor = 6;
        if (GUILayout.Toggle(highlightColor == 7, "White"))
            highlightColor = 7;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        GUILayout.Label("Intensity: ", "BoldText");
        GUILayout.Space(20);
        highlightIntensity = GUILayout.HorizontalSlider(highlightIntensity, 0, 1);
        GUILayout.Space(40);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Same 3x3 grid numbering as DoFillLightPositionWindow.
    /// </summary>
    public virtual void  DoHighlightPositionWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Change the position of the highlight light:", "BoldText");
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(highlightPosition == 0, "Top left"))
            highlightPosition = 0;
        if (GUILayout.Toggle(highlightPosition == 3, "Left"))
            highlightPosition = 3;
        if (GUILayout.Toggle(highlightPosition == 6, "Bottom left"))
            highlightPosition = 6;
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(highlightPosition == 1, "Top"))
            highlightPosition = 1;
        if (GUILayout.Toggle(highlightPosition == 4, "Center"))
            highlightPosition = 4;
        if (GUILayout.Toggle(highlightPosition == 7, "Bottom"))
            highlightPosition = 7;
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        if (GUILayout.Toggle(highlightPosition == 2, "Top right"))
            highlightPosition = 2;
        if (GUILayout.Toggle(highlightPosition == 5, "Right"))
            highlightPosition = 5;
        if (GUILayout.Toggle(highlightPosition == 8, "Bottom right"))
            highlightPosition = 8;
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Unlike the radio groups, floating takes the Toggle's return value directly, so this is an
    /// ordinary checkbox.
    /// </summary>
    public virtual void  DoFloatWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.Label("Mirror Mirror can hover spookily, or stay stationary.", "BoldText");
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        floating = GUILayout.Toggle(floating, "Enable floating effect");
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// The three backdrop choices and the OK button share one row.
    /// </summary>
    public virtual void  DoBackdropWindow (){
        GUILayout.Space(44);
        GUILayout.BeginVertical();
        GUILayout.Label("You can put spooky atmospheric effects behind Mirror Mirror.", "BoldText");
        GUILayout.BeginHorizontal();
        GUILayout.Space(20);
        if (GUILayout.Toggle(spectralFire == 0, "None"))
            spectralFire = 0;
        if (GUILayout.Toggle(spectralFire == 1, "Flames"))
            spectralFire = 1;
        if (GUILayout.Toggle(spectralFire == 2, "Spectral fire"))
            spectralFire = 2;
        if (GUILayout.Button(" - OK - ", "ShortButton"))
            preferenceContext = CONTEXT_MAIN;
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// The spikes and the top ornaments are drawn first, so the labels and toolbars appear after
    /// them.
    /// </summary>
    public virtual void  DoMainWindow (int windowID){
        AddSpikes(((Rect)mainWindowRect).width);
        FancyTop(((Rect)mainWindowRect).width);
        GUILayout.Space(8);
        GUILayout.BeginVertical();
        GUILayout.Label("Preferences - Version 2.1");
        GUILayout.Label(string.Empty, "Divider");
        GUILayout.Label("Mirror Mirror may be customized in many ways.  Select the way in wish you which to customize:", "PlainText");
        GUILayout.Label(string.Empty, "Divider");
        object option = null;
        // A selection of -1 shows no toolbar button as pressed. The toolbar returns the clicked
        // index only in the frame of the click and -1 otherwise, so each toolbar acts as a row of
        // one-shot buttons that switch preferenceContext. On the next frame OnGUI draws the chosen
        // sub-window in place of this one.
        option = GUILayout.Toolbar(-1, new string[]{"Floating", "Background", "Mask Style", "Camera"});
        // Toolbar returns an int, so option holds a boxed value, and the comparisons use the
        // runtime equality helper.
        if (RuntimeServices.EqualityOperator(option, 0))
            preferenceContext = CONTEXT_FLOAT;
        else // Floating
 if (RuntimeServices.EqualityOperator(option, 1))
            preferenceContext = CONTEXT_BACKDROP;
        else // Backdrop
 if (RuntimeServices.EqualityOperator(option, 2))
            preferenceContext = CONTEXT_MASK_STYLE;
        else // Mask Style
 if (RuntimeServices.EqualityOperator(option, 3))
            preferenceContext = CONTEXT_CAMERA;
        // Separate toolbars give separate rows; a single click lands in only one of them, so at
        // most one assignment happens per frame.
        option = GUILayout.Toolbar(-1, new string[]{"Highlight Color", "Highlight Position"});
        if (RuntimeServices.EqualityOperator(option, 0))
            preferenceContext = CONTEXT_HIGHLIGHT_COLOR;
        else // Highlight Color
 if (RuntimeServices.EqualityOperator(option, 1))
            preferenceContext = CONTEXT_HIGHLIGHT_POSITION;
        option = GUILayout.Toolbar(-1, new string[]{"Fill Light Color", "Fill Light Position"});
        if (RuntimeServices.EqualityOperator(option, 0))
            preferenceContext = CONTEXT_FILL_LIGHT_COLOR;
        else // Fill light color
 if (RuntimeServices.EqualityOperator(option, 1))
            preferenceContext = CONTEXT_FILL_LIGHT_POSITION;
        option = GUILayout.Toolbar(-1, new string[]{"Eye Color", "Pupil Style", "Accessories"});
        if (RuntimeServices.EqualityOperator(option, 0))
            preferenceContext = CONTEXT_EYE_COLOR;
        else // Eye Color
 if (RuntimeServices.EqualityOperator(option, 1))
            preferenceContext = CONTEXT_PUPIL_STYLE;
        else // Pupil Style
 if (RuntimeServices.EqualityOperator(option, 2))
            preferenceContext = CONTEXT_ACCESSORIES;
        GUILayout.Label(string.Empty, "Divider");
        GUILayout.BeginHorizontal();
        // 610 * 3 / 5 = 366 pixels of space push the Done button to the right side.
        GUILayout.Space(mainWindowWidth * 3 / 5);
        // Done and Escape are the only paths that save. A sub-window's OK only returns to main, so
        // edits are kept in the static fields but are not persisted until one of these runs.
        if (GUILayout.Button("Done", "Button")) {
            preferenceContext = CONTEXT_HIDDEN;
            Screen.showCursor = false;
            savePrefs();
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    
    /// <summary>
    /// Draws a row of spike labels: a left end, a middle repeated to fill the width, and a right
    /// end.
    /// </summary>
    public virtual void  AddSpikes (object winX){
        // Draw the spikes top and bottom.
        float spikeNum = Mathf.Floor(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", winX, 152))) / 22;
        GUILayout.BeginHorizontal();
        GUILayout.Label(string.Empty, "SpikeLeft");
        for (int i = 0; i < spikeNum; i++)
            GUILayout.Label(string.Empty, "SpikeMid");
        GUILayout.Label(string.Empty, "SpikeRight");
        GUILayout.EndHorizontal();
    }
    
    /// <summary>
    /// The ornaments are placed with absolute GUI.Label rects around the horizontal center topX /
    /// 2. For a width of 610 the gilding is at x = 305 - 64 = 241, the icon frame at 278 and the
    /// skull at 285. Because DoMainWindow calls this, the coordinates are relative to the window.
    /// </summary>
    public virtual void  FancyTop (object topX){
        object divGilding = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", topX, 2), 64);
        object divIconFrame = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", topX, 2), 27);
        object divSkull = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", topX, 2), 20);
        GUI.Label(new Rect(RuntimeServices.UnboxSingle(divGilding), 18, 0, 0), string.Empty, "GoldLeaf");
        GUI.Label(new Rect(RuntimeServices.UnboxSingle(divIconFrame), 3, 0, 0), string.Empty, "IconFrame");
        GUI.Label(new Rect(RuntimeServices.UnboxSingle(divSkull), 12, 0, 0), string.Empty, "Skull");
    }
    
    /// <summary>
    /// Draws three labels at fixed offsets from (x, y): the ribbon at (x, y + 22), the icon frame
    /// at (x + 3, y) and the skull at (x + 10, y + 9).
    /// </summary>
    public virtual void  DeathBadge (object x, object y){
        object bgX = x;
        object surpriseX = RuntimeServices.InvokeBinaryOperator("op_Addition", x, 3);
        object skullX = RuntimeServices.InvokeBinaryOperator("op_Addition", x, 10);
        object bgY = RuntimeServices.InvokeBinaryOperator("op_Addition", y, 22);
        object surpriseY = y;
        object skullY = RuntimeServices.InvokeBinaryOperator("op_Addition", y, 9);
        GUI.Label(new Rect(RuntimeServices.UnboxSingle(bgX), RuntimeServices.UnboxSingle(bgY), 0, 0), string.Empty, "RibbonRed");
        GUI.Label(new Rect(RuntimeServices.UnboxSingle(surpriseX), RuntimeServices.UnboxSingle(surpriseY), 0, 0), string.Empty, "IconFrame");
        GUI.Label(new Rect(RuntimeServices.UnboxSingle(skullX), RuntimeServices.UnboxSingle(skullY), 0, 0), string.Empty, "Skull");
    }
}
