// The host example: it does the Unity player's part. It registers the game's three scenes with
// the stand-in engine, each built from blank placeholders named as the fields the scripts are
// handed, loads the splash, and turns typed lines into the calls a player's taps make.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Object = UnityEngine.Object;

public static class Host
{
	public const string SplashScene = "Splash";

	/// <summary>
	/// Reads commands until standard input ends; Do reports a bad line and the loop goes on.
	/// </summary>
	public static void Main()
	{
		RegisterScenes ();
		Engine.Load (SplashScene);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Do (line);
		}
	}

	public static void RegisterScenes()
	{
		// The splash scene is a single object whose GameSplash is given the movie file name.
		Engine.scenes [SplashScene] = () => new GameObject ("splash").AddComponent<GameSplash> ().videoName = "intro.mp4";
		Engine.scenes [GameConstants.MainMenuScene] = BuildMainMenu;
		Engine.scenes [GameConstants.GamePlayScene] = BuildGamePlay;
	}

	static void BuildMainMenu()
	{
		// ConsoliAds.Instance is static and keeps any id set on it, so each menu build sets this
		// one again.
		ConsoliAds.Instance.bundleIdentifier = "com.pelderix.bikerider";
		// Fill supplies every unset reference field, and Hide starts these panels hidden; inside a
		// builder Engine.building is set, so these hides print nothing.
		MainMenu menu = Fill (new GameObject ("mainMenu").AddComponent<MainMenu> ());
		Hide (menu.levelSelectionObj, menu.vehicleSelectionObj, menu.loadingScreenObj, menu.modeSelectionObj, menu.rateUsDialogObj, menu.aboutUsDialogObj, menu.InAppSheet);
		// With the buttons' holder parented to the level page, hiding that page also hides them
		// through activeInHierarchy.
		menu.levels.transform.SetParent (menu.levelSelectionObj.transform);
		for (int i = 0; i < GameConstants.NumberOfLevels; i++) {
			// Children are added with the number first and the lock second, so a button's
			// GetChild(1) is its lock; only level 0's button starts shown.
			GameObject button = Child (menu.levels, "level" + i, typeof(RectTransform), typeof(Button));
			Child (button, "number" + i);
			Child (button, "lock" + i);
			button.SetActive (i == 0);
		}
		menu.bikeColors = new[] { new Color (1f, 0f, 0f), new Color (0f, 1f, 0f), new Color (0f, 0f, 1f) };
		// SKU index 0 is remove_ads and index 1 is unlock_all, and InAppButtonClicked and the
		// tests refer to them by these positions.
		menu.pelderixInApp.SKUS = new[] { new PELDERIXInAppPurchases.SKU { ID = "remove_ads" }, new PELDERIXInAppPurchases.SKU { ID = "unlock_all" } };
		Fill (new GameObject ("soundManager").AddComponent<MainMenuSoundManager> ());
	}

	static void BuildGamePlay()
	{
		// Fill recurses into nested classes such as Gameplay.Dialogs and into each new
		// MonoBehaviour, so their fields get placeholders too.
		Gameplay gameplay = Fill (new GameObject ("gameplay").AddComponent<Gameplay> ());
		Gameplay.Dialogs dialogs = gameplay.dialogs;
		Hide (dialogs.PauseMenu, dialogs.levelComplete, dialogs.levelFailed, dialogs.loadingScreen, dialogs.levelObjective, dialogs.settings.Settings, gameplay.AppreciationTextObj);
		// The Player tag and the Collider let the word Player stand for the bike as a trigger
		// argument in Value; the Map tag does the same for a collider that is not the player.
		gameplay.Bike.tag = GameConstants.PlayerTag;
		gameplay.Bike.AddComponent<Collider> ();
		gameplay.MapCanvas.tag = GameConstants.MapTag;
		gameplay.mainCamera.AddComponent<SmoothFollow> ();
		// Fill skips arrays, so these clips are set here; both names share the voiceOver prefix.
		gameplay.soundManager.voiceOvers = new[] { new AudioClip { name = "voiceOverAwesome" }, new AudioClip { name = "voiceOverSuperb" } };
		gameplay.levels = new Gameplay.Level[GameConstants.NumberOfLevels];
		// Each level gets three checkpoints under one holder and a start at x = 100 × i, for
		// example (200, 0, 0) for level 2, and the level starts hidden.
		for (int i = 0; i < gameplay.levels.Length; i++) {
			GameObject level = new GameObject ("level" + i), checkPoints = Child (level, "checkPoints" + i);
			for (int c = 0; c < 3; c++) {
				Child (checkPoints, "checkPoint" + i + "." + c, typeof(Checkpoint));
			}
			Transform start = Child (level, "startingLocation" + i).transform;
			start.position = new Vector3 (100f * i, 0f, 0f);
			gameplay.levels [i] = new Gameplay.Level { levelObject = level, startingLocation = start, checkPoints = checkPoints };
			level.SetActive (false);
		}
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject (name, components);
		child.transform.SetParent (parent.transform);
		return child;
	}

	static void Hide(params GameObject[] objects)
	{
		foreach (GameObject o in objects) {
			o.SetActive (false);
		}
	}

	// Gives each empty field a blank placeholder named as the field, as the editor's scene would.
	static T Fill<T>(T target)
	{
		foreach (FieldInfo field in target.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			Type type = field.FieldType;
			// Fields already set are kept, so a value assigned before Fill, or a second Fill,
			// survives.
			if (type.IsValueType || type.IsArray || type == typeof(string) || field.GetValue (target) != null) {
				continue;
			}
			// A GameObject field gets a bare object and a Component field gets a new object
			// holding that component; any other type is built through its parameterless
			// constructor.
			object value = type == typeof(GameObject) ? new GameObject (field.Name)
				: type.IsSubclassOf (typeof(Component)) ? new GameObject (field.Name).AddComponent (type) : Activator.CreateInstance (type);
			// Each placeholder is named after its field, so an AudioClip in levelCompleteMusic
			// prints as "Playing levelCompleteMusic".
			if (value is Object placeholder) {
				placeholder.name = field.Name;
			}
			field.SetValue (target, value is MonoBehaviour || type.IsNested ? Fill (value) : value);
		}
		return target;
	}

	// One typed line: "wait S", "key Escape", or "Type.Member [args]" on the first active holder.
	public static void Do(string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			if (words.Length == 0) {
				return;
			} else if (words [0] == "wait") {
				// The invariant culture reads "0.04" the same whatever the machine's locale.
				Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			} else if (words [0] == "key") {
				Engine.Press (Enum.Parse<KeyCode> (words [1]));
			} else {
				Call (words);
			}
		} catch (Exception e) {
			// Reflection wraps a called method's exception in a TargetInvocationException, so the
			// inner message is the one shown.
			Console.WriteLine ("Can't follow \"" + line + "\": " + (e.InnerException ?? e).Message);
		}
	}

	static void Call(string[] words)
	{
		string[] name = words [0].Split ('.');
		// The target is the first active instance of the first Component type with that name found
		// in the game's assembly or the engine's.
		Type type = new[] { typeof(Gameplay), typeof(Component) }.SelectMany (t => t.Assembly.GetTypes ()).FirstOrDefault (t => t.Name == name [0] && t.IsSubclassOf (typeof(Component)));
		Object target = type == null ? null : Object.FindObjectOfType (type);
		if (target == null) {
			throw new Exception ("no active object holds a " + name [0]);
		}
		// Non-public methods are included so that private handlers such as OnTriggerEnter can be
		// called, and a method wins over a field with the same name. Each parameter takes the next
		// word; if there are too few words, the exception that follows is reported by Do.
		MethodInfo method = type.GetMethod (name [1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		FieldInfo field = type.GetField (name [1]);
		if (method != null) {
			method.Invoke (target, method.GetParameters ().Select ((p, i) => Value (p.ParameterType, words [i + 1])).ToArray ());
		} else if (field == null) {
			throw new Exception (name [0] + " has no member " + name [1]);
		} else if (words.Length > 1) {
			// A word after a field name sets the field; a bare field name prints its value.
			field.SetValue (target, Value (field.FieldType, words [1]));
		} else {
			Console.WriteLine (field.GetValue (target));
		}
	}

	// A Component is given by a tag, the way the physics hands a trigger the collider it met.
	static object Value(Type type, string word)
	{
		if (type.IsSubclassOf (typeof(Component))) {
			// If no active object carries the tag, this throws on null and Do reports it.
			return GameObject.FindGameObjectWithTag (word).GetComponent (type);
		}
		// Any other word is converted by the parameter's type, for example "-0.5" to float or
		// "true" to bool.
		return Convert.ChangeType (word, type, CultureInfo.InvariantCulture);
	}
}
