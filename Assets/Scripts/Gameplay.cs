/*
 * Runs one gameplay scene. Awake reads the selected level index from PlayerPrefs and activates
 * only that level's object; an index at or past the end of levels means free mode. Start then
 * places the bike at the level's start and leaves only the first checkpoint visible. Update polls
 * the checkpoints and the hub's crashed flag, and starts the complete or fail sequence once,
 * guarded by shouldCallCompleteOrFailed. It also maps the on-screen brake, throttle and steer
 * inputs onto hub fields. Time.timeScale doubles as pause state: values below 0.5 hide the driving
 * controls, and scene changes wait in ActivateScene until loading reaches 90%.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameplay : MonoBehaviour 
{
	[System.Serializable]
	public class Dialogs
	{
		/// <summary>
		/// Dialog panels that the button handlers below show and hide.
		/// </summary>
		public GameObject PauseMenu, levelComplete,levelFailed,loadingScreen,levelObjective;

		[System.Serializable]
		public class SettingsClass
		{
			public GameObject Settings;
			public Image musicImage, soundImage;
			public Sprite ON, OFF;
		}
		[SerializeField] public SettingsClass settings;
	}

	[System.Serializable]
	public class Stunts
	{
		public GameObject Flip360,Flip180,BunnyHop;
	}

	[System.Serializable]
	public class Level
	{
		/// <summary>
		/// startingLocation sets the bike's pose in Start; checkPoints is a parent whose every
		/// child must carry a Checkpoint component.
		/// </summary>
		public Transform startingLocation;
		public GameObject levelObject,checkPoints;
		/// <summary>
		/// Set once every checkpoint child reports completion, and never cleared afterwards; Update
		/// reads it to start LevelComplete.
		/// </summary>
		[HideInInspector] public bool objectiveCompleted;
		[HideInInspector] public string ObjectiveText;
	}

	[SerializeField] public Dialogs dialogs;
	[SerializeField] public Stunts stunts;

	public GameObject mainCamera,BikeButtons,StuntsButtons,Bike,AppreciationTextObj;
	public Image imageLoader;
	public Sprite One, Two, Three;
	public Text objectiveText;
	[HideInInspector] public int currentLevel;
	[HideInInspector] public GameObject MapCanvas;
	[HideInInspector] public keyboardControls keyControls;
	[HideInInspector] public controlHub hub;
	/// <summary>
	/// Raised by the stunt-finish coroutines, and only when the bike did not crash during the
	/// stunt.
	/// </summary>
	[HideInInspector] public int Flip360Count, Flip180Count, BunnyHopCount;
	[HideInInspector] public string[] levelIntroductorySentences = new string[]{ "Hey Rider! ", "Hey Champ! ", "Hey Buddy! ", "Hey! " };
	[HideInInspector] public Animator playerAnimator;
	[HideInInspector] public float LevelTimer;
	[HideInInspector] public SoundManager soundManager;
	[HideInInspector] public int currentCheckPoint;
	[SerializeField] public Level[] levels;

	/// <summary>
	/// shouldCallCompleteOrFailed latches after the first complete or fail so the coroutines start
	/// once; brakePressed is set by Brake and read by Update's reverse logic.
	/// </summary>
	bool shouldCall = true, startTimer, shouldCallCompleteOrFailed = true, racePressed, brakePressed;

	void Awake()
	{
		// timeScale is static and survives scene loads, and ActivateScene leaves it at 0.45, so a
		// reloaded scene must reset it.
		Time.timeScale = 1.0f;
		StartCoroutine(EnvironmentZoom ());
		// A missing key yields 9; any index >= levels.Length activates no level and runs free
		// mode.
		currentLevel = PlayerPrefs.GetInt (GameConstants.LevelSelected, 9);
		if (currentLevel < levels.Length) {
			for (int i = 0; i < levels.Length; i++) {
				levels [i].levelObject.SetActive (i == currentLevel ? true : false);
			}
		} else 
		{
			ConsoliPELDERIXUtills.logScreen ("Free Mode Started");
		}
		keyControls = FindObjectOfType<keyboardControls> ();
		hub = FindObjectOfType<controlHub> ();
		// Keyboard input is switched off, so the on-screen buttons and the methods below drive the
		// hub.
		keyControls.enabled = false;
		BikeButtons.SetActive (true);
		MapCanvas = GameObject.FindGameObjectWithTag (GameConstants.MapTag);
		Bike = GameObject.FindGameObjectWithTag (GameConstants.PlayerTag);
		soundManager = FindObjectOfType<SoundManager> ();
	}

	IEnumerator showBannerAd()
	{
		yield return new WaitForSeconds (2.0f);
		ConsoliPELDERIXUtills.showBanner ();
	}

	IEnumerator EnvironmentZoom()
	{
		// The camera follower is found before the wait; after 1 s of scaled time its height is set
		// to 1.65.
		UnityStandardAssets.Utility.SmoothFollow smoothFollow = FindObjectOfType<UnityStandardAssets.Utility.SmoothFollow> ();
		yield return new WaitForSeconds (1.0f);
		smoothFollow.height = 1.65f;
	}
	void Start () 
	{
		StartCoroutine (showBannerAd ());
		StartCoroutine (showLevelObjective ());
		if (currentLevel < levels.Length) {
			Bike.transform.position = levels [currentLevel].startingLocation.position;
			Bike.transform.rotation = levels [currentLevel].startingLocation.rotation;
			// Starting at 1 leaves child 0, the first checkpoint, active while all later ones are
			// hidden.
			for (int i = 1; i < levels[currentLevel].checkPoints.transform.childCount; i++) {
				levels[currentLevel].checkPoints.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		// In level mode the text goes into the Level, and showLevelObjective displays it 2.5 s
		// later; in free mode the UI text is written at once.
		GenerateObjective ();
	}

	void GenerateObjective()
	{
		if (currentLevel < levels.Length) {
			levels [currentLevel].ObjectiveText = "Go to the location shown in map";
		} else {
			objectiveText.text = "Roam free in the city and perform stunts";
		}
	}

	void Update () 
	{
		if (currentLevel < levels.Length) {
			// Completion is checked before crash, so if both happen in one frame the first branch
			// clears the latch and only LevelComplete runs.
			CheckLevelObjectiveCompleted ();
			if (levels [currentLevel].objectiveCompleted && shouldCallCompleteOrFailed) {
				StartCoroutine (LevelComplete ());
				StartCoroutine (SlowDownTime ());
				shouldCallCompleteOrFailed = false;
			}
			if (hub.crashed && shouldCallCompleteOrFailed) {
				StartCoroutine (LevelFailed ());
				StartCoroutine (SlowDownTime ());
				shouldCallCompleteOrFailed = false;
			}
		}
		// Holding brake at exactly zero speed switches to reverse and releases the rear brake. In
		// the same frame the next block sets reverse throttle, and releasing brake leaves reverse
		// with zero throttle. Example: brake held at speed 10 keeps rearBrakeOn true; when speed
		// reaches 0, reverse becomes true and Vertical becomes 0.899.
		if (brakePressed && hub.bikeSpeed == 0f) {
			hub.reverse = true;
			hub.rearBrakeOn = false;
		}
		if (!brakePressed && hub.reverse) {
			hub.reverse = false;
			hub.Vertical = 0f;
		}
		if (brakePressed && hub.reverse) {
			// Equals 1 / 1.112, the same value AccelerationDown produces for full forward input
			// 1.0.
			hub.Vertical = 0.8992806f;
		}
		// Controls hide under pause dialogs (0.00001), after SlowDownTime (0.25) and during
		// ActivateScene (0.45).
		MapCanvas.SetActive (Time.timeScale < 0.5f ? false : true);
		BikeButtons.SetActive (Time.timeScale < 0.5f ? false : true);
		StuntsButtons.SetActive (Time.timeScale < 0.5f ? false : true);
		// The 360 flip button appears only while the bike is above y = 2.5.
		stunts.Flip360.SetActive (Bike.transform.position.y > 2.5f ? true : false);
	}

	/// <summary>
	/// ANDs checkPointCompleted over every checkpoint child; a level with zero children counts as
	/// completed on the first Update.
	/// </summary>
	void CheckLevelObjectiveCompleted()
	{
		bool _levelObjectiveCompleted = true;
		for (int i = 0; i < levels [currentLevel].checkPoints.transform.childCount; i++) {
			_levelObjectiveCompleted = _levelObjectiveCompleted && levels [currentLevel].checkPoints.transform.GetChild (i).GetComponent<Checkpoint> ().checkPointCompleted;
			
		}
		if (_levelObjectiveCompleted) {
			levels [currentLevel].objectiveCompleted = true;
		}
	}

	IEnumerator showLevelObjective()
	{
		// Scaled-time wait; the dialog then freezes play with a near-zero timeScale until
		// HideObjectiveDialog restores 1.0.
		yield return new WaitForSeconds (2.5f);
		if (currentLevel < levels.Length) {
			objectiveText.text = levels [currentLevel].ObjectiveText;
		}
		dialogs.levelObjective.SetActive (true);
		Time.timeScale = 0.00001f;
	}
	public void HideObjectiveDialog()
	{
		dialogs.levelObjective.SetActive (false);
		Time.timeScale = 1.0f;
		startTimer = true;
	}

	public void SettingsClicked()
	{
		dialogs.settings.Settings.SetActive (true);
		// A missing key reads as 1, which means on.
		dialogs.settings.musicImage.sprite = PlayerPrefs.GetInt (GameConstants.Music, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
		dialogs.settings.soundImage.sprite = PlayerPrefs.GetInt (GameConstants.Sound, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
	}
	public void HideSettings()
	{
		dialogs.settings.Settings.SetActive (false);
	}

	public void toggleMusic()
	{
		// Flips 0 to 1 and any other value to 0; with no key saved yet, the first toggle writes 0
		// (off).
		PlayerPrefs.SetInt (GameConstants.Music, PlayerPrefs.GetInt (GameConstants.Music, 1) == 0 ? 1 : 0);
		dialogs.settings.musicImage.sprite = PlayerPrefs.GetInt (GameConstants.Music, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
	}

	public void toggleSound()
	{
		PlayerPrefs.SetInt (GameConstants.Sound, PlayerPrefs.GetInt (GameConstants.Sound, 1) == 0 ? 1 : 0);
		dialogs.settings.soundImage.sprite = PlayerPrefs.GetInt (GameConstants.Sound, 1) == 1 ? dialogs.settings.ON : dialogs.settings.OFF;
	}

	/// <summary>
	/// Shows the ad with the given id and logs the level number with the label; it finishes after
	/// one frame.
	/// </summary>
	IEnumerator showTheAds(int id , string functionName)
	{
		ConsoliPELDERIXUtills.showAd (id);
		ConsoliPELDERIXUtills.logScreen ("Level " + currentLevel + " " + functionName);
		yield return null;
	}
	public void PauseButtonPressed()
	{
		StartCoroutine (showTheAds (3,"Paused"));
		dialogs.PauseMenu.SetActive (true);
		BikeButtons.SetActive (false);
		StuntsButtons.SetActive (false);
		Time.timeScale = 0.00001f;
	}

	public void ResumeButtonPressed()
	{
		dialogs.PauseMenu.SetActive (false);
		BikeButtons.SetActive (true);
		StuntsButtons.SetActive (true);
		Time.timeScale = 1.0f;
	}

	public void HomeClicked()
	{
		dialogs.loadingScreen.SetActive (true);
		// Activation is held back so ActivateScene decides when the new scene replaces this one.
		AsyncOperation operation = SceneManager.LoadSceneAsync (GameConstants.MainMenuScene);
		operation.allowSceneActivation = false;
		StartCoroutine (ActivateScene (operation));
	}

	public void RestartClicked()
	{
		dialogs.loadingScreen.SetActive (true);
		AsyncOperation operation = SceneManager.LoadSceneAsync (GameConstants.GamePlayScene);
		operation.allowSceneActivation = false;
		StartCoroutine (ActivateScene (operation));
	}

	/// <summary>
	/// Steps down 0.25 per frame: 1.0 becomes 0.75, then 0.5, then 0.25, and stops because 0.25 is
	/// not &gt; 0.26.
	/// </summary>
	IEnumerator SlowDownTime()            
	{
		while (Time.timeScale > 0.26f) 
		{
			Time.timeScale -= 0.25f;
			yield return null;
		}
	}

	IEnumerator LevelComplete()
	{
		// This wait runs in scaled time, so after SlowDownTime brings the scale to 0.25 it lasts
		// roughly 4 real seconds.
		yield return new WaitForSeconds (1.0f);
		// Unlocks only when the highest unlocked level is beaten: with LevelsUnlocked = 3,
		// finishing index 2 writes 4, while replaying index 0 changes nothing.
		if (currentLevel + 1 == PlayerPrefs.GetInt (GameConstants.LevelsUnlocked, 1)) {
			PlayerPrefs.SetInt (GameConstants.LevelsUnlocked, PlayerPrefs.GetInt (GameConstants.LevelsUnlocked, 1) + 1);
		}
		StartCoroutine (showTheAds (3,"Completed"));
		soundManager.PlayMusic (3);
		Time.timeScale = 0.00001f;
		dialogs.levelComplete.SetActive (true);
		BikeButtons.SetActive (false);
		StuntsButtons.SetActive (false);
	}

	IEnumerator LevelFailed()
	{
		yield return new WaitForSeconds (1.5f);
		soundManager.PlayMusic (2);
		Time.timeScale = 0.00001f;
		StartCoroutine (showTheAds (3,"Failed"));
		dialogs.levelFailed.SetActive (true);
		BikeButtons.SetActive (false);
		StuntsButtons.SetActive (false);
	}
		
	public void NextLevelClicked()
	{
		dialogs.loadingScreen.SetActive (true);
		// Advances LevelSelected while the next index stays below NumberOfLevels; otherwise it
		// wraps to 0.
		if (PlayerPrefs.GetInt (GameConstants.LevelSelected, 0) + 1 < GameConstants.NumberOfLevels) {
			PlayerPrefs.SetInt (GameConstants.LevelSelected, PlayerPrefs.GetInt (GameConstants.LevelSelected, 1) + 1);
		} else {
			PlayerPrefs.SetInt (GameConstants.LevelSelected, 0);
		}
		AsyncOperation operation = SceneManager.LoadSceneAsync (GameConstants.GamePlayScene);
		operation.allowSceneActivation = false;
		// Runs until the new scene replaces this object, cycling the loader image.
		StartCoroutine (SpriteChanger ());
		StartCoroutine (ActivateScene (operation));
	}

	IEnumerator ActivateScene(AsyncOperation operation)
	{
		if (currentLevel >= levels.Length) {
			ConsoliPELDERIXUtills.logScreen ("Free Mode Ended");
		}
		// 0.45 keeps the controls hidden through Update. While activation is disallowed, progress
		// stops at 0.9, so the loop waits for that; the 1 s scaled wait then lasts about 2.2 real
		// seconds.
		Time.timeScale = 0.45f;
		while (operation.progress < 0.9f) {
			yield return null;
		}
		yield return new WaitForSeconds (1.0f);
		operation.allowSceneActivation = true;
	}

	IEnumerator SpriteChanger()
	{
		int i = 0;
		while (true) {
			yield return new WaitForSeconds (0.5f);
			i++;
			// i = 1 shows Two, i = 2 shows Three, i = 3 shows One, and the cycle repeats.
			imageLoader.sprite = i % 3 == 0 ? One : i % 3 == 1 ? Two : Three;
		}
	}

	public void Accelerate(float val)
	{
		StartCoroutine (AccelerationDown (val));
	}
	IEnumerator AccelerationDown(float val)
	{
		// Positive input is scaled down, so 1.0 becomes about 0.899; negative input passes through
		// unchanged.
		if (val > 0) {
			hub.Vertical = val / 1.112f;
		} else {
			hub.Vertical = val;
		}
		yield return null;
	}

	public void Brake(bool val)
	{
		// Besides setting the brake, this feeds brakePressed, which Update uses to enter and leave
		// reverse.
		hub.rearBrakeOn = val;
		brakePressed = val;
	}

	public void Steer(float val)
	{
		hub.Horizontal = val;
	}

	public void DoAFlip360()
	{
		StartCoroutine (CheckFlip360Finish ());
		soundManager.PlayVoiceOverSound ();
	}

	public void DoAFlip180()
	{
		StartCoroutine (CheckFlip180Finish ());
		soundManager.PlayVoiceOverSound ();
	}


	public void DoABunnyHop()
	{
		// The bunny hop button stays hidden until CheckBunnyHopFinish shows it again; the flip
		// buttons are not hidden this way.
		stunts.BunnyHop.SetActive (false);
		StartCoroutine (CheckBunnyHopFinish ());
		soundManager.PlayVoiceOverSound ();
	}

	/// <summary>
	/// After 0.1 s it polls hub.inStunt each frame until the stunt ends, then waits 0.5 s. The
	/// stunt counts only if there was no crash, and the appreciation text is shown either way.
	/// </summary>
	IEnumerator CheckBunnyHopFinish()
	{
		yield return new WaitForSeconds (0.1f);
		while (hub.inStunt) {
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		if (!hub.crashed) {
			BunnyHopCount++;
		}
		AppreciationTextObj.SetActive (true);
		stunts.BunnyHop.SetActive (true);
	}

	IEnumerator CheckFlip360Finish()
	{
		yield return new WaitForSeconds (0.1f);
		while (hub.inStunt) {
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		if (!hub.crashed) {
			Flip360Count++;
		}
		AppreciationTextObj.SetActive (true);
	}

	IEnumerator CheckFlip180Finish()
	{
		yield return new WaitForSeconds (0.1f);
		while (hub.inStunt) {
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		if (!hub.crashed) {
			Flip180Count++;
		}
		AppreciationTextObj.SetActive (true);
	}
}
