/*
 * Draws a draggable welcome and help window that lists the keyboard controls, decorated with a
 * spiked top border, a gilded skull crest and a wax seal. OnGUI hands windowRect3 to GUI.Window
 * each pass and stores the returned rect, so drags persist. DoMyWindow3 builds the contents by
 * calling the decoration helpers around the layout. Update and the Okay button toggle
 * welcomeShown, which decides whether OnGUI draws anything.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class WelcomeSplash : MonoBehaviour
{
	private bool welcomeShown = true;

	/// <summary>
	/// The offset fields hold the last positions the decoration helpers computed. They are
	/// recomputed on every call and not read anywhere else.
	/// </summary>
	private object leafOffset;

	private object frameOffset;

	private object skullOffset;

	private object RibbonOffsetX;

	private object FrameOffsetX;

	private object SkullOffsetX;

	private object RibbonOffsetY;

	private object FrameOffsetY;

	private object SkullOffsetY;

	private object WSwaxOffsetX;

	private object WSwaxOffsetY;

	private object WSribbonOffsetX;

	private object WSribbonOffsetY;

	private object spikeCount;

	public GUISkin mySkin;

	private int preferencesPaneWidth = 500;

	private int preferencesPaneHeight = 420;

	/// <summary>
	/// Awake centres this window on the screen size. The rect is then updated from GUI.Window as it
	/// is dragged.
	/// </summary>
	private Rect windowRect3;

	private Vector2 scrollPosition;

	private float HroizSliderValue = 0.5f;

	private float VertSliderValue = 0.5f;

	private bool ToggleBTN;

	public WelcomeSplash() {
	}

	public virtual void Awake() {
		// For a 1920×1080 screen this gives x = 710 and y = 330 for a 500×420 window.
		windowRect3 = new Rect((float)((Screen.width - 500) / 2), (float)((Screen.height - 420) / 2), (float)500, (float)420);
	}

	public virtual void AddSpikes(object winX) {
		// The floor is applied before dividing, so spikeCount is usually fractional. For a width
		// of 500 it is 348 / 22 ≈ 15.82, and the loop draws 16 middle spikes between the two end
		// pieces.
		spikeCount = Mathf.Floor(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", winX, 152))) / 22f;
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label(string.Empty, "SpikeLeft", new GUILayoutOption[0]);
		for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, spikeCount)); i++) {
			GUILayout.Label(string.Empty, "SpikeMid", new GUILayoutOption[0]);
		}
		GUILayout.Label(string.Empty, "SpikeRight", new GUILayoutOption[0]);
		GUILayout.EndHorizontal();
	}

	public virtual void FancyTop(object topX) {
		// All three pieces are placed from the window's horizontal centre. For a width of 500 that
		// centre is 250, giving x values of 186, 223 and 230 in window coordinates.
		leafOffset = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", topX, 2), 64);
		frameOffset = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", topX, 2), 27);
		skullOffset = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Division", topX, 2), 20);
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(leafOffset), 18f, 0f, 0f), string.Empty, "GoldLeaf");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(frameOffset), 3f, 0f, 0f), string.Empty, "IconFrame");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(skullOffset), 12f, 0f, 0f), string.Empty, "Skull");
	}

	/// <summary>
	/// Places the seal from the window's bottom-right corner. For a 500×420 window the ribbon lands
	/// at (386, 337) and the wax at (380, 305).
	/// </summary>
	public virtual void WaxSeal(object x, object y) {
		WSwaxOffsetX = RuntimeServices.InvokeBinaryOperator("op_Subtraction", x, 120);
		WSwaxOffsetY = RuntimeServices.InvokeBinaryOperator("op_Subtraction", y, 115);
		WSribbonOffsetX = RuntimeServices.InvokeBinaryOperator("op_Subtraction", x, 114);
		WSribbonOffsetY = RuntimeServices.InvokeBinaryOperator("op_Subtraction", y, 83);
		// The ribbon is drawn before the wax so the seal appears on top of it.
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(WSribbonOffsetX), RuntimeServices.UnboxSingle(WSribbonOffsetY), 0f, 0f), string.Empty, "RibbonBlue");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(WSwaxOffsetX), RuntimeServices.UnboxSingle(WSwaxOffsetY), 0f, 0f), string.Empty, "WaxSeal");
	}

	/// <summary>
	/// Stacks a ribbon, a frame and a skull from one anchor point. The frame sits at the anchor's
	/// y, the ribbon 22 pixels below it, and the skull is inset 10 right and 9 down so it sits
	/// inside the frame.
	/// </summary>
	public virtual void DeathBadge(object x, object y) {
		RibbonOffsetX = x;
		FrameOffsetX = RuntimeServices.InvokeBinaryOperator("op_Addition", x, 3);
		SkullOffsetX = RuntimeServices.InvokeBinaryOperator("op_Addition", x, 10);
		RibbonOffsetY = RuntimeServices.InvokeBinaryOperator("op_Addition", y, 22);
		FrameOffsetY = y;
		SkullOffsetY = RuntimeServices.InvokeBinaryOperator("op_Addition", y, 9);
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(RibbonOffsetX), RuntimeServices.UnboxSingle(RibbonOffsetY), 0f, 0f), string.Empty, "RibbonRed");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(FrameOffsetX), RuntimeServices.UnboxSingle(FrameOffsetY), 0f, 0f), string.Empty, "IconFrame");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(SkullOffsetX), RuntimeServices.UnboxSingle(SkullOffsetY), 0f, 0f), string.Empty, "Skull");
	}

	public virtual void DoMyWindow3(int windowID) {
		// The spikes go first so the layout content below follows them. FancyTop uses absolute
		// positions, so it does not move the layout.
		AddSpikes(windowRect3.width);
		FancyTop(windowRect3.width);
		GUILayout.Space(8f);
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.Label("Mirror Mirror Special Edition", new GUILayoutOption[0]);
		GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
		GUILayout.Label("Welcome to Mirror Mirror Special Edition.  This is a digital puppet which you can control with the keyboard in order to provide spooky fun and entertainment for any haunted attraction.  Here are the control keys:", "LightText", new GUILayoutOption[0]);
		GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Space(20f);
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label("Escape", "LegendaryText", new GUILayoutOption[0]);
		GUILayout.Label(" opens preferences.", "PlainText", new GUILayoutOption[0]);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label("Shift", "LegendaryText", new GUILayoutOption[0]);
		GUILayout.Label(" opens Mirror Mirror's mouth.", "PlainText", new GUILayoutOption[0]);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label("Arrows", "LegendaryText", new GUILayoutOption[0]);
		GUILayout.Label(" turn Mirror Mirror's head.", "PlainText", new GUILayoutOption[0]);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label("\\", "LegendaryText", new GUILayoutOption[0]);
		GUILayout.Label(" hides Mirror Mirror until a mood change.", "PlainText", new GUILayoutOption[0]);
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.Space(20f);
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label("S", "LegendaryText", new GUILayoutOption[0]);
		GUILayout.Label("   Smiling mood", "PlainText", new GUILayoutOption[0]);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label("D", "LegendaryText", new GUILayoutOption[0]);
		GUILayout.Label("   Docile mood", "PlainText", new GUILayoutOption[0]);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label("F", "LegendaryText", new GUILayoutOption[0]);
		GUILayout.Label("   Furious mood", "PlainText", new GUILayoutOption[0]);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label("?", "LegendaryText", new GUILayoutOption[0]);
		GUILayout.Label("   Show this help screen", "PlainText", new GUILayoutOption[0]);
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
		// Only this button hides the cursor again, since OnGUI shows it for as long as the window
		// is open.
		if (GUILayout.Button("-     Okay     -", "ShortButton", new GUILayoutOption[0])) {
			welcomeShown = false;
			Screen.showCursor = false;
		}
		GUILayout.EndVertical();
		// Called after the layout so the seal is drawn over the window's content.
		WaxSeal(windowRect3.width, windowRect3.height);
		// The oversized rect makes the whole window a drag handle. It comes last so the button
		// above gets its clicks before a drag can claim them.
		GUI.DragWindow(new Rect((float)0, (float)0, (float)10000, (float)10000));
	}

	public virtual void Update() {
		if (Input.GetKeyDown("space") || Input.GetKeyDown("return")) {
			welcomeShown = false;
		}
		// Both the question-mark and slash keys reopen the window, so it can be reached with or
		// without Shift held.
		if (Input.GetKeyDown(KeyCode.Question) || Input.GetKeyDown(KeyCode.Slash)) {
			welcomeShown = true;
		}
	}

	public virtual void OnGUI() {
		if (welcomeShown) {
			Screen.showCursor = true;
			GUI.skin = mySkin;
			// Window ID 0 keeps this window apart from Register's window 99. Storing the returned
			// rect is what carries a drag over to the next frame.
			windowRect3 = GUI.Window(0, windowRect3, new GUI.WindowFunction(DoMyWindow3), string.Empty);
			GUI.BeginGroup(new Rect((float)0, (float)0, (float)100, (float)100));
			GUI.EndGroup();
		}
	}

	public virtual void Main() {
	}
}
