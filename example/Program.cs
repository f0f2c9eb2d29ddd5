// Does the engine's part for the game's scripts, as a console program: builds the game's scene in
// code, as the scene file would, and runs its frames, 60 to a second of game time, on commands typed
// one a line (wait S, tap, tilt Z Y, click NAME [ARG], pause, resume, show) until the input ends.
// The argument picks the phone's cameras: back (the default), mirrored, front or none.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Builds the scene once, from the first argument or "back" when there is none, then hands each
	/// input line to Scene.Command until ReadLine returns null at the end of input. Game time moves
	/// only on the commands that run frames (wait and tap), so ending the input leaves the game
	/// where it stands.
	/// </summary>
	public static void Main (string[] args)
	{
		Scene.Build (args.FirstOrDefault () ?? "back");
		for (string line; (line = Console.ReadLine ()) != null;)
			Scene.Command (line);
	}
}

public static class Scene
{
	/// <summary>
	/// Build fills these fields, and Click and Show read them, so Build must run before any command
	/// that uses them.
	/// </summary>
	static MonoBehaviour[] buttons;
	static GameObject[] screens, lives, brokenLives;
	static Transform[] movers;
	static Image[] logos;
	static Image fill;
	static RawImage background;
	static AspectRatioFitter fit;
	static Transform view;

	public static void Build (string camera)
	{
		// Reset empties the engine's lists first, so a second Build starts from an empty scene
		// rather than adding to the old one.
		Engine.Reset ();
		Screen.width = 1080;
		Screen.height = 1920;
		SystemInfo.supportsGyroscope = true;
		// The gyroscope starts with gravity straight down the y axis and no rotation rate; the
		// tilt command later changes only gravity's z and the rate's y.
		Input.gyro.gravity = new Vector3 (0f, -1f, 0f);
		Input.gyro.rotationRateUnbiased = Vector3.zero;
		var front = new WebCamDevice { name = "front camera", isFrontFacing = true };
		var back = new WebCamDevice { name = "back camera", rotationAngle = 90, verticallyMirrored = camera == "mirrored" };
		// The argument is matched exactly: "none" gives no cameras, "front" only the front one,
		// and any other word both. The back camera's picture is flagged as mirrored only for
		// "mirrored".
		WebCamTexture.devices = camera == "none" ? new WebCamDevice[0] : camera == "front" ? new[] { front } : new[] { front, back };

		// The view: its rotation is the aim, and bulletAim ahead of it is where shots go.
		var root = new GameObject ("view") { tag = "GameController" };
		view = root.transform;
		var sound = root.AddComponent<soundScript> ();
		var game = root.AddComponent<inputScript> ();
		var phoneCamera = root.AddComponent<PhoneCamera> ();
		sound.soundShot = Add<AudioSource> ("shot", view);
		sound.soundSmash = Add<AudioSource> ("smash", view);
		sound.soundClick = Add<AudioSource> ("click", view);
		sound.soundThump = Add<AudioSource> ("thump", view);
		game.bulletAim = Add<Transform> ("bulletAim", view, new Vector3 (0f, 0f, 10f));
		game._rotTrans = view;

		// The canvas is just a RectTransform root with no Canvas. Every UI part hangs under it or
		// under one of its screens, so hiding a screen also hides its texts from Show, which
		// checks activeInHierarchy.
		var canvas = new GameObject ("canvas").AddComponent<RectTransform> ();
		phoneCamera.background = background = UI<RawImage> ("background", canvas);
		phoneCamera.fit = fit = background.gameObject.AddComponent<AspectRatioFitter> ();
		// The start screen is built through UI rather than Panel, so it is the only screen that
		// begins visible; every Panel starts inactive.
		var startScreen = UI<Image> ("startScreen", canvas).gameObject;
		var endScreen = Panel ("endScreen", canvas);
		var optionScreen = Panel ("optionScreen", canvas);
		var gameScreen = Panel ("gameScreen", canvas);
		var gdprScreen_1 = Panel ("gdprScreen_1", canvas);
		var gdprScreen_2 = Panel ("gdprScreen_2", canvas);
		var topBanner = UI<Image> ("topBanner", canvas, new Vector3 (0f, 860f, 0f)).transform;

		var gui = new GameObject ("gui").AddComponent<guiScript> ();
		gui._gameCont = game;
		gui._sound = sound;
		gui.topBanner = topBanner;
		gui.bottomBanner = UI<Image> ("bottomBanner", canvas, new Vector3 (0f, -860f, 0f)).transform;
		gui.midText = UI<Text> ("midText", canvas).transform;
		gui.soundText = UI<Text> ("soundLabel", optionScreen.transform);
		gui.gdprText = UI<Text> ("gdprLabel", optionScreen.transform);
		gui.gprdScreen_2 = gdprScreen_2;

		game._gui = gui;
		game.logoIm = new[] { UI<Image> ("splashLogo", canvas), UI<Image> ("logo", canvas) };
		game._scoreText = UI<Text> ("score", topBanner);
		game.titleTexts = Texts ("title", 7, startScreen.transform);
		// Of the seven title texts, the fifth is renamed highscore. The last two move to the
		// canvas and are hidden, so they no longer follow the start screen; they become the start
		// target's two texts further down.
		game.titleTexts [4].gameObject.name = "highscore";
		foreach (var start in game.titleTexts.Skip (5)) {
			start.transform.parent = canvas;
			start.gameObject.SetActive (false);
		}
		game.optionTexts = Texts ("option", 7, optionScreen.transform);
		game.gameTexts = Texts ("game", 12, gameScreen.transform);
		game.extraTexts = Texts ("extra", 8, gdprScreen_1.transform);
		game.finalTexts = Texts ("final", 11, endScreen.transform);
		// Zip stops at the four names, so final0 to final3 become hits, shots, accuracy and total.
		// final8 becomes praise, and the other final texts keep names such as final4.
		foreach (var (text, name) in game.finalTexts.Zip (new[] { "hits", "shots", "accuracy", "total" }).Append ((game.finalTexts [8], "praise")))
			text.gameObject.name = name;
		// The praise text moves into a hidden praisePanel under the end screen, so it shows only
		// when that panel is made active; screens reaches the panel through this text's parent.
		game.finalTexts [8].transform.parent = Panel ("praisePanel", endScreen.transform).transform;
		game.centreDot = UI<Image> ("centreDot", canvas).rectTransform;
		game.centreAnim = game.centreDot.gameObject.AddComponent<Animator> ();
		// All five life images begin active and all five broken lives hidden; Show counts the
		// active lives.
		game.lives = lives = Enumerable.Range (0, 5).Select (i => UI<Image> ("life" + i, topBanner).gameObject).ToArray ();
		game.brokenLives = brokenLives = Enumerable.Range (0, 5).Select (i => Panel ("brokenLife" + i, topBanner)).ToArray ();
		game.pigeonFill = fill = UI<Image> ("fill", topBanner);
		fill.fillAmount = 0f;
		game.startScreen = startScreen;
		game.endScreen = endScreen;
		game.optionScreen = optionScreen;
		game.rateScreen = Panel ("rateScreen", canvas);
		game.gpdrScreen_1 = gdprScreen_1;
		game.gdprScreen_2 = gdprScreen_2;
		game.gameScreen = gameScreen;
		game.tiltUp = Panel ("tiltUp", canvas);
		game.tiltDown = Panel ("tiltDown", canvas);
		// No gun choices are built: the array is empty rather than null.
		game.gunSelection = new GameObject[0];

		// Throws from either side cross the middle of the untilted view, 20 ahead.
		game.pigeonStart = Add<Transform> ("pigeonStart", null, new Vector3 (10f, -10f, 20f));
		game.pigeonStart_L = Add<Transform> ("pigeonStart_L", null, new Vector3 (-10f, -10f, 20f));
		// Both fields hold the same Transform, so the end of a throw from either side is one
		// shared point.
		game.pigeonEnd = game.pigeonEnd_R = Add<Transform> ("pigeonEnd", null, new Vector3 (0f, 0f, 20f));

		// Prefabs wait under an inactive holder, so that they don't run themselves.
		var prefabs = new GameObject ("prefabs");
		prefabs.SetActive (false);
		var boom = Add<removeScript> ("boom", prefabs.transform);
		boom.destoryTime = 1f;
		var pigeon = Add<hitScript> ("pigeon", prefabs.transform);
		pigeon.gameObject.tag = "Pigeon";
		pigeon.pigeonBoom = boom.gameObject;
		pigeon.gameObject.AddComponent<Rigidbody> ().useGravity = false;
		pigeon.gameObject.AddComponent<SphereCollider> ().radius = 1f;
		var shot = Add<removeScript> ("shot", prefabs.transform);
		shot.destoryTime = 3f;
		shot.gameObject.tag = "Player";
		shot.gameObject.AddComponent<Rigidbody> ().useGravity = false;
		// The engine reports a contact between two sphere colliders when their centres are within
		// the sum of the radii. For a shot and a pigeon that is 0.25 + 1 = 1.25.
		shot.gameObject.AddComponent<SphereCollider> ().radius = 0.25f;
		game.pigeon = pigeon.gameObject;
		game.bullet = shot.gameObject;

		game.startTargets = new GameObject ("startTargets");
		var startTarget = Add<startScript> ("startTarget", game.startTargets.transform, new Vector3 (0f, 0f, 8f));
		startTarget.gameObject.AddComponent<SphereCollider> ();
		startTarget._gameCont = game;
		startTarget.pigeonBoom = boom.gameObject;
		startTarget.startText = game.titleTexts [5].gameObject;
		startTarget.startText2 = game.titleTexts [6].gameObject;

		// Click takes the first script in this order whose type has the method, so a name found on
		// both resolves to game's script.
		buttons = new MonoBehaviour[] { game, gui };
		screens = new[] { startScreen, endScreen, game.finalTexts [8].transform.parent.gameObject, optionScreen, gdprScreen_1, gdprScreen_2,
			gameScreen, game.rateScreen, game.tiltUp, game.tiltDown, game.startTargets, startTarget.startText, startTarget.startText2 };
		movers = new[] { topBanner, gui.bottomBanner, gui.midText };
		logos = game.logoIm;
		// One frame at the end of the build lets every script on an active object run Start before
		// the first command. The prefabs, under their inactive holder, are not started.
		Engine.Frame ();
	}

	/// <summary>
	/// A new object with one component. When T is Transform, AddComponent replaces the object's own
	/// transform, so Add&lt;Transform&gt; returns that transform. A null parent leaves the object
	/// at the root; the position is local.
	/// </summary>
	static T Add<T> (string name, Transform parent, Vector3 position = default) where T : Component, new ()
	{
		var part = new GameObject (name).AddComponent<T> ();
		part.transform.parent = parent;
		part.transform.localPosition = position;
		return part;
	}

	/// <summary>
	/// The RectTransform comes first so that it takes the transform's place. The CanvasRenderer
	/// gives Show an alpha to read.
	/// </summary>
	static T UI<T> (string name, Transform parent, Vector3 position = default) where T : Component, new ()
	{
		var rect = Add<RectTransform> (name, parent, position);
		rect.gameObject.AddComponent<CanvasRenderer> ();
		return rect.gameObject.AddComponent<T> ();
	}

	static GameObject Panel (string name, Transform parent)
	{
		var screen = UI<Image> (name, parent).gameObject;
		screen.SetActive (false);
		return screen;
	}

	/// <summary>
	/// Names the texts name0 to name(count-1), all under one parent.
	/// </summary>
	static Text[] Texts (string name, int count, Transform parent) =>
		Enumerable.Range (0, count).Select (i => UI<Text> (name + i, parent)).ToArray ();

	public static void Command (string line)
	{
		// Splitting with empty entries removed makes a blank line yield no words, and so case
		// null. Arguments are read by position, and any extra words are ignored.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ()) {
		case null:
			break;
		case "wait":
			// Seconds are turned into frames at 60 per second and rounded: "wait 0.5" runs 30
			// frames, while "wait 0.005" gives 0.3, which rounds to 0, so no frame runs.
			for (int frames = (int)MathF.Round (Number (words [1]) * 60f); frames > 0; frames--)
				Engine.Frame ();
			break;
		case "tap":
			// Frame clears the tap at its end, so the tap is seen during exactly this one frame.
			Input.Tap ();
			Engine.Frame ();
			break;
		case "tilt":
			// Tilting runs no frame; the new values take effect at the next wait or tap.
			Input.gyro.gravity.z = Number (words [1]);
			Input.gyro.rotationRateUnbiased.y = Number (words [2]);
			break;
		case "click":
			Click (words [1], words.ElementAtOrDefault (2));
			break;
		case "pause":
		case "resume":
			// Sends true for pause and false for resume to every script on an active object,
			// without running a frame.
			Engine.Send ("OnApplicationPause", words [0] == "pause");
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number (string word) => float.Parse (word, CultureInfo.InvariantCulture);

	// A UI button: the public method of that name, on the script that has it.
	static void Click (string name, string arg)
	{
		// If no script has a public method of that name, First throws and the command fails.
		var (script, method) = buttons.Select (b => (b, b.GetType ().GetMethod (name))).First (pair => pair.Item2 != null);
		// Every parameter gets the same argument. A GameObject parameter is found by looking up
		// the first live object with that name, and any other parameter is converted from the
		// text, so an int parameter given "2" receives 2. A method with no parameters ignores the
		// argument.
		var parameters = method.GetParameters ().Select (p =>
			p.ParameterType == typeof (GameObject) ? Engine.objects.First (o => o.name == arg)
			: Convert.ChangeType (arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
		method.Invoke (script, parameters);
	}

	static void Show ()
	{
		// A screen counts as open only when it and all its parents are active, so a panel inside a
		// hidden screen is listed as closed.
		Console.WriteLine ("open: " + string.Join (", ", screens.Where (s => s.activeInHierarchy).Select (s => s.name)));
		// Prints every active text that is not empty, with newlines written as \n so that each
		// text keeps to one line.
		foreach (var text in Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Text> ()).Where (t => t != null && t.text != ""))
			Console.WriteLine ($"{text.gameObject.name}: {text.text.Replace ("\n", "\\n")}");
		// Lives are counted by activeSelf, so a life set active still counts while its banner is
		// hidden.
		Console.WriteLine ($"lives: {lives.Count (l => l.activeSelf)}, fill: {fill.fillAmount:0.00}");
		foreach (var broken in brokenLives.Where (b => b.activeSelf))
			Console.WriteLine ($"{broken.name}: alpha {broken.GetComponent<CanvasRenderer> ().GetAlpha ()}, scale {broken.transform.localScale.x:0.00}");
		foreach (var logo in logos.Where (l => l.gameObject.activeSelf))
			Console.WriteLine ($"{logo.gameObject.name}: alpha {logo.GetComponent<CanvasRenderer> ().GetAlpha ()}");
		foreach (var mover in movers)
			Console.WriteLine ($"{mover.gameObject.name} at {mover.localPosition}");
		Console.WriteLine ($"view: {view.rotation.eulerAngles}");
		Console.WriteLine ($"targets: {Count ("pigeon(Clone)")}, shots: {Count ("shot(Clone)")}, bursts: {Count ("boom(Clone)")}");
		// The background reads "none" when it has no camera texture or the texture is not playing.
		var texture = background.texture as WebCamTexture;
		Console.WriteLine ($"background: {(texture?.isPlaying == true ? texture.name + " playing" : "none")}, aspect {fit.aspectRatio:0.####}, "
			+ $"angles {background.rectTransform.localEulerAngles}, uvRect {background.uvRect}, scale {background.rectTransform.localScale}");
	}

	/// <summary>
	/// Instantiate names copies with "(Clone)" added, so this counts live copies and never the
	/// prefabs. Frame removes destroyed copies from the list at its end.
	/// </summary>
	static int Count (string name) => Engine.objects.Count (o => o.name == name);
}
