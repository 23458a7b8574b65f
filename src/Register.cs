/*
 * Decides whether the program counts as registered and shows an unregistered user either a
 * registration window or a pulsing "DEMO" watermark. Awake checks a key saved in PlayerPrefs.
 * OnGUI shows the window until its button is pressed. The window validates the typed key on every
 * GUI pass through checkKey, and tryRegister stores a valid key and sets the shared static
 * isRegistered flag, which hides both the window and the watermark.
 */
using System;
using System.Text;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Register : MonoBehaviour
{
	public GUISkin mySkin;

	/// <summary>
	/// Static, so every Register instance sees the same state once any of them accepts a key.
	/// </summary>
	[NonSerialized]
	public static bool isRegistered;

	/// <summary>
	/// Starts true so the window is shown first. Its button sets this false, and after that only
	/// the watermark can appear.
	/// </summary>
	private bool showing = true;

	private string entryKey = string.Empty;

	public GUIStyle watermarkStyle;

	public Register() {
	}

	static Register() {
	}

	public virtual void Awake() {
		if (!PlayerPrefs.HasKey("registrationKey")) {
			return;
		}
		string text = PlayerPrefs.GetString("registrationKey");
		// A stored key is checked again rather than trusted, so an altered saved value leaves the
		// program unregistered.
		if (checkKey(text)) {
			isRegistered = true;
		}
	}

	public virtual bool checkKey(object key) {
		// Padding with sixteen spaces makes the substring and index reads below stay in range even
		// for a short or empty entry, so a bad key returns false instead of throwing.
		key = RuntimeServices.InvokeBinaryOperator("op_Addition", key, "                ");
		object prefix = UnityRuntimeServices.Invoke(key, "Substring", new object[] { 0, 4 }, typeof(MonoBehaviour));
		if (!RuntimeServices.Invoke(prefix, "ToLower", new object[0]).Equals("mr2-")) {
			return false;
		}
		if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(key, string.Empty, new object[] { 11 }), '-')) {
			return false;
		}
		// The seven characters at indexes 4 to 10 are weighted 1 to 7, each product is multiplied
		// by 1773, and the total is reduced mod 10000. It must equal the number parsed from
		// indexes 12 to 15.
		int sum = 0;
		for (int i = 4; i <= 10; i++) {
			object character = RuntimeServices.GetSlice(key, string.Empty, new object[] { i });
			int value = Convert.ToInt32(character);
			sum += value * (i - 3) * 1773;
		}
		sum %= 10000;
		object checkPart = UnityRuntimeServices.Invoke(key, "Substring", new object[] { 12, 4 }, typeof(MonoBehaviour));
		object parsed = null;
		try {
			parsed = UnityRuntimeServices.Invoke(typeof(UnityBuiltins), "parseInt", new object[] { checkPart }, typeof(MonoBehaviour));
		} catch (Exception) {
			return false;
		}
		return RuntimeServices.EqualityOperator(parsed, sum);
	}

	public virtual void tryRegister(object theKey) {
		if (checkKey(theKey)) {
			PlayerPrefs.SetString("registrationKey", (string)RuntimeServices.Coerce(theKey, typeof(string)));
			isRegistered = true;
			PlayerPrefs.Save();
		}
	}

	public virtual void DoRegistrationWindow(int windowID) {
		GUILayout.Space(8f);
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.Label("Registering Mirror Mirror", new GUILayoutOption[0]);
		GUILayout.Label("This is an unregistered version of Mirror Mirror.  Enter your registration key below to remove the watermark.", "LightText", new GUILayoutOption[0]);
		GUILayout.Space(16f);
		entryKey = GUILayout.TextField(entryKey, new GUILayoutOption[0]);
		bool flag = checkKey(entryKey);
		if (flag) {
			GUILayout.Label("Thank you for registering!", "LegendaryText", new GUILayoutOption[0]);
		} else {
			GUILayout.Label("Sample key: MR2-abcdefg-1234", "LightText", new GUILayoutOption[0]);
		}
		GUILayout.Space(8f);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		// The label reads "Register" only while the typed key is valid. Either way the press
		// closes the window, and tryRegister quietly ignores an invalid key, which leaves the demo
		// watermark on.
		if (GUILayout.Button(new StringBuilder("-     ").Append((!flag) ? "Demo" : "Register").Append("     -").ToString(), new GUILayoutOption[0])) {
			showing = false;
			tryRegister(entryKey);
			Screen.showCursor = false;
		}
		if (GUILayout.Button("-     Buy     -", new GUILayoutOption[0])) {
			Application.OpenURL("http://www.puppet-shop.example");
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}

	public virtual void OnGUI() {
		if (!showing && !isRegistered) {
			// The alpha swings between 0 and 0.5 along a sine wave, taking about 25 seconds per
			// cycle (2π / 0.25).
			float num = Mathf.Sin(Time.realtimeSinceStartup * 0.25f) * 0.25f + 0.25f;
			Color color = watermarkStyle.normal.textColor;
			color.a = num;
			watermarkStyle.normal.textColor = color;
			GUI.Label(new Rect((float)(Screen.width / 2 - 300), (float)(Screen.height / 2 - 100), (float)600, (float)200), "DEMO", watermarkStyle);
		} else if (showing && !isRegistered) {
			Screen.showCursor = true;
			GUI.skin = mySkin;
			// Window ID 99 keeps this window apart from the one with ID 0. The x position puts the
			// window's left edge 375 pixels left of centre; on a 1920-wide screen that is 585.
			GUI.Window(99, new Rect((float)(Screen.width / 2 - 375), 10, (float)350, (float)310), new GUI.WindowFunction(DoRegistrationWindow), string.Empty);
			GUI.BeginGroup(new Rect((float)0, (float)0, (float)100, (float)100));
			GUI.EndGroup();
		}
	}

	public virtual void Main() {
	}
}
