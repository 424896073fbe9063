// Plays the engine's part, not the engine: makes the objects that src/Compass.cs looks up, calls
// Start once, then Update at 60 frames a second. See README.md.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Player {

	/// <summary>
	/// Set by Begin and read by every other helper; Frames, Line and AdOn throw
	/// NullReferenceException if Begin has not run.
	/// </summary>
	public static Compass compass;

	// Usage: <language> <heading> <width>x<height> [N|S|W|E|Esc ...]
	public static void Main (string[] args) {
		// The size argument has the form 1080x1920. The heading is parsed with the invariant
		// culture, so 30.5 reads the same on any system locale.
		string[] size = args[2].Split ('x');
		Begin (args[0], float.Parse (args[1], CultureInfo.InvariantCulture), int.Parse (size[0]), int.Parse (size[1]));
		// Math.Round(1.5 * 60) gives 90 frames before the first printed line.
		Frames (1.5f);
		Console.WriteLine (Line ());
		foreach (string step in args.Skip (3)) {
			// Any step other than Esc is taken as a button letter; one with no Button object makes
			// Find return null, and Tap then throws.
			if (step == "Esc")
				Press (KeyCode.Escape);
			else
				Tap (step);
			// Each step gets 60 frames after the single frame that Tap or Press runs.
			Frames (1);
			Console.WriteLine (Line ());
		}
	}

	public static void Begin (string language, float heading, int width, int height) {
		// Clears the list Find searches, so a second Begin, as each test makes, never finds the
		// previous run's objects. The statics below are set again for the same reason.
		GameObject.DestroyAll ();
		Application.systemLanguage = Enum.Parse<SystemLanguage> (language);
		Application.quitAsked = false;
		Input.compass.magneticHeading = heading;
		Screen.width = width;
		Screen.height = height;
		Time.time = 0;
		// One frame lasts 1/60 s, matching the 60 frames a second that Frames counts.
		Time.deltaTime = 1 / 60f;

		// Set at z -10, rays from ScreenPointToRay start at z -9.7, in front of every object made
		// here.
		GameObject camera = new GameObject ("Main Camera");
		camera.transform.position = new Vector3 (0, 0, -10);
		Camera.main = camera.AddComponent<Camera> ();
		new GameObject ("Compass").transform.position = new Vector3 (0, 0.5f, 0);
		new GameObject ("TextDegree").AddComponent<TextMesh> ().transform.position = new Vector3 (0, -2, 0);
		GameObject hours = new GameObject ("TextHours");
		hours.AddComponent<TextMesh> ();
		new GameObject ("TextAM", hours.transform).AddComponent<TextMesh> ();
		GameObject cover = new GameObject ("BlackScreen");
		// The cover has no Collider, so the stub's Raycast passes through it to the buttons.
		cover.transform.position = new Vector3 (0, 0, -1);
		cover.transform.localScale = new Vector3 (20, 20, 1);
		string[] letters = { "N", "S", "W", "E" };
		for (int i = 0; i < 4; i++) {
			GameObject button = new GameObject ("Button " + letters[i]);
			// For i = 0 to 3, N, S, W and E sit at x -1.5, -0.5, 0.5 and 1.5. A scale of 0.9
			// leaves 0.1 gaps between their hit boxes.
			button.transform.position = new Vector3 (i - 1.5f, -3.5f, 0);
			button.transform.localScale = new Vector3 (0.9f, 0.9f, 0.1f);
			button.AddComponent<Collider> ();
			// Labels reads this texture name back.
			button.AddComponent<Renderer> ().material.mainTexture = Blank (letters[i]);
		}
		new GameObject ("Button Border").transform.position = new Vector3 (-1.5f, -3.5f, 0.1f);

		GameObject main = new GameObject ("Main");
		compass = main.AddComponent<Compass> ();
		main.AddComponent<AdMob> ();
		// Each character names a Compass field Button plus that character. GetField returns null
		// for a name Compass lacks, and SetValue then throws.
		foreach (char label in "OLACK3B")
			typeof(Compass).GetField ("Button" + label).SetValue (compass, Blank (label.ToString ()));
		// Start runs once, after every object and field is in place; Begin advances no time and
		// calls no Update.
		compass.Start ();
	}

	// A blank placeholder texture.
	static Texture2D Blank (string name) {
		return new Texture2D { name = name };
	}

	public static void Frames (float seconds) {
		// Time moves before each Update, so the first Update sees time 1/60. For example, 0.9 s
		// gives 54 frames and 1/60 gives 1.
		for (int i = 0; i < Math.Round (seconds * 60); i++) {
			Time.time += Time.deltaTime;
			compass.Update ();
		}
	}

	// A press holds for the one frame in which it happens.
	public static void Click (Vector3 pixel) {
		Input.mousePosition = pixel;
		Input.mouseDown = true;
		// Update sees GetMouseButtonDown(0) as true in this one frame only.
		Frames (1 / 60f);
		Input.mouseDown = false;
	}

	public static void Tap (string letter) {
		// For button W at (0.5, -3.5) on 1080x1920, the half width is 5 * 1080 / 1920 = 2.8125.
		// That gives pixel x (0.5 / 2.8125 + 1) / 2 * 1080 = 636 and y (-3.5 / 5 + 1) / 2 * 1920 =
		// 288.
		Click (Camera.main.WorldToScreenPoint (GameObject.Find ("Button " + letter).transform.position));
	}

	public static void Press (KeyCode key) {
		Input.keyDown = key;
		Frames (1 / 60f);
		Input.keyDown = KeyCode.None;
	}

	public static TextMesh Mesh (string name) {
		return (TextMesh)GameObject.Find (name).GetComponent (typeof(TextMesh));
	}

	public static string Text (string name) {
		// Line breaks become |, so a two-line text prints on one line.
		return Mesh (name).text.Replace ("\r\n", "|");
	}

	public static float X (string name) {
		return GameObject.Find (name).transform.position.x;
	}

	public static string Labels () {
		return string.Join (" ", "NSWE".Select (c => GameObject.Find ("Button " + c).renderer.material.mainTexture.name));
	}

	public static bool AdOn () {
		// Compass and AdMob share the Main object, so the lookup by type name finds its AdMob.
		return ((AdMob)compass.GetComponent ("AdMob")).isShown;
	}

	public static string Line () {
		Transform dial = GameObject.Find ("Compass").transform;
		return string.Format (CultureInfo.InvariantCulture, "degree={0} hours={1} am={2} dial z={3:0.##} scale={4:0.####} border x={5:0.##} black x={6} buttons={7} ad={8} quit={9}",
			Text ("TextDegree"), Text ("TextHours"), Text ("TextHours/TextAM"), dial.eulerAngles.z, dial.localScale.x,
			X ("Button Border"), X ("BlackScreen"), Labels (), AdOn () ? "on" : "off", Application.quitAsked ? "yes" : "no");
	}
}
