using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Collects everything printed since the test began; tests clear it before checking for a line
	/// that must be absent or newly printed.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public GameTests()
	{
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		ConsoliPELDERIXUtills.adsRemoved = false;
		// Reset because a test can end with the objective dialog up and time nearly stopped.
		Time.timeScale = 1f;
		Host.RegisterScenes ();
	}

	/// <summary>
	/// Engine.Load runs the builder and the Awake pass, and the extra frame runs Start and the
	/// first Update. The result is null when no active object holds a T.
	/// </summary>
	static T Load<T>(string scene) where T : Object
	{
		Engine.Load (scene);
		Engine.Frame ();
		return Object.FindObjectOfType<T> ();
	}

	/// <summary>
	/// The level number reaches the scene through PlayerPrefs, the same key the menu writes when a
	/// level is picked.
	/// </summary>
	static Gameplay Play(int level)
	{
		PlayerPrefs.SetInt (GameConstants.LevelSelected, level);
		return Load<Gameplay> (GameConstants.GamePlayScene);
	}

	bool Printed(string text)
	{
		return output.ToString ().Contains (text);
	}

	/// <summary>
	/// Host.Do prints a "Can't follow" line instead of throwing, so only the output of each line is
	/// searched for it, and any rejected line fails the test.
	/// </summary>
	void Tap(params string[] lines)
	{
		foreach (string line in lines) {
			int before = output.GetStringBuilder ().Length;
			Host.Do (line);
			Assert.DoesNotContain ("Can't follow", output.ToString ().Substring (before));
		}
	}

	[Fact]
	public void SplashPlaysTheMovieThenBringsUpTheMainMenu()
	{
		// The splash scene holds no menu, so null is expected here. The 0.2 seconds are six frames
		// of 1/30 s; the engine raises an async load's progress to 0.9 one frame after the request
		// and switches scenes on a later frame.
		Assert.Null (Load<MainMenu> (Host.SplashScene));
		Assert.True (Printed ("Playing movie intro.mp4"));
		Engine.Run (0.2f);
		Assert.NotNull (Object.FindObjectOfType<MainMenu> ());
	}

	[Fact]
	public void MenuOpeningPromptsRatingShowsBannerAndLocksLevels()
	{
		// With a counter of 2, three unlocked levels and ads removed, the test expects the rating
		// prompt within 2.1 s, the remove-ads offer hidden and the unlock-all offer still shown.
		PlayerPrefs.SetInt (GameConstants.RateUsCounter, 2);
		PlayerPrefs.SetInt (GameConstants.LevelsUnlocked, 3);
		PlayerPrefs.SetInt (GameConstants.RemoveAds, 1);
		MainMenu menu = Load<MainMenu> (GameConstants.MainMenuScene);
		Engine.Run (2.1f);
		Assert.True (menu.rateUsDialogObj.activeSelf);
		Assert.True (Printed ("Banner ad shown"));
		Assert.False (menu.RemoveAdsObj.activeSelf);
		Assert.True (menu.UnlockAllObj.activeSelf);
		Transform levels = menu.levels.transform;
		// GetChild(1) of a level button is its lock image, so level index 2 is the last open level
		// and index 3 the first locked one.
		Assert.False (levels.GetChild (2).GetChild (1).gameObject.activeSelf);
		Assert.True (levels.GetChild (2).GetComponent<Button> ().interactable);
		Assert.True (levels.GetChild (3).GetChild (1).gameObject.activeSelf);
		Assert.False (levels.GetChild (3).GetComponent<Button> ().interactable);

		// With all ten levels unlocked, the unlock-all offer hides and the next opening of the
		// menu shows no rating prompt.
		PlayerPrefs.SetInt (GameConstants.LevelsUnlocked, 10);
		menu = Load<MainMenu> (GameConstants.MainMenuScene);
		Engine.Run (1.1f);
		Assert.False (menu.rateUsDialogObj.activeSelf);
		Assert.False (menu.UnlockAllObj.activeSelf);
	}

	[Fact]
	public void CareerBrowsesAndPicksALevelThenShowsTheBikes()
	{
		MainMenu menu = Load<MainMenu> (GameConstants.MainMenuScene);
		// Right twice and then Left leaves the page on level 1, with its button shown and level
		// 2's hidden.
		Tap ("MainMenu.PlayGame", "MainMenu.ModeSelected 0", "MainMenu.Right", "MainMenu.Right", "MainMenu.Left");
		Assert.True (menu.levelSelectionObj.activeSelf);
		Assert.True (menu.levels.transform.GetChild (1).gameObject.activeSelf);
		Assert.False (menu.levels.transform.GetChild (2).gameObject.activeSelf);
		// Picking level 1 saves it and moves on to the bike page, hiding both earlier pages.
		Tap ("MainMenu.LevelSelected 1");
		Assert.Equal (1, PlayerPrefs.GetInt (GameConstants.LevelSelected));
		Assert.True (menu.vehicleSelectionObj.activeSelf);
		Assert.False (menu.levelSelectionObj.activeSelf || menu.modeSelectionObj.activeSelf);
	}

	[Fact]
	public void FreeRideSavesLevel20AndGoesToTheBikes()
	{
		MainMenu menu = Load<MainMenu> (GameConstants.MainMenuScene);
		Tap ("MainMenu.PlayGame", "MainMenu.ModeSelected 1");
		// Free ride is mode 1 and stores 20 as the level, the value that gets the roaming
		// objective in the level-start test.
		Assert.Equal (20, PlayerPrefs.GetInt (GameConstants.LevelSelected));
		Assert.True (menu.vehicleSelectionObj.activeSelf);
		Assert.False (menu.modeSelectionObj.activeSelf);
	}

	[Fact]
	public void BikeColourCyclesAndSelectingLoadsTheGame()
	{
		MainMenu menu = Load<MainMenu> (GameConstants.MainMenuScene);
		// "wait 0.04" runs two frames, because Engine.Run loops while the count is below 0.04 × 30
		// = 1.2. On the first bike the previous-bike button is hidden.
		Tap ("MainMenu.ModeSelected 1", "wait 0.04");
		Assert.False (menu.PreviousBikeButton.activeSelf);
		// Two steps from bike 0 reach the last of the three colours Host gives, so the material
		// takes bikeColors[2] and the next-bike button hides.
		Tap ("MainMenu.NextBike", "MainMenu.NextBike", "wait 0.04");
		Assert.Equal (menu.bikeColors [2], menu.bikeMaterial.color);
		Assert.False (menu.NextBikeButton.activeSelf);
		Tap ("MainMenu.PreviousBike", "wait 0.04");
		Assert.Equal (menu.bikeColors [1], menu.bikeMaterial.color);
		Assert.True (menu.NextBikeButton.activeSelf && menu.PreviousBikeButton.activeSelf);
		// Selecting saves the bike index, 1, and shows the loading screen; 0.2 s later the
		// gameplay scene has loaded.
		Tap ("MainMenu.BikeSelected");
		Assert.Equal (1, PlayerPrefs.GetInt (GameConstants.VehicleSelected));
		Assert.True (menu.loadingScreenObj.activeSelf);
		Engine.Run (0.2f);
		Assert.NotNull (Object.FindObjectOfType<Gameplay> ());
	}

	[Fact]
	public void BackButtonsAndTheBackKeyNavigate()
	{
		MainMenu menu = Load<MainMenu> (GameConstants.MainMenuScene);
		// Leaving mode selection is expected to show ad 1.
		Tap ("MainMenu.PlayGame", "MainMenu.BackToMainMenuFromModeSelection");
		Assert.True (Printed ("Ad 1 shown"));
		Assert.False (menu.modeSelectionObj.activeSelf);
		// Going back from the bike page returns to level selection, reset to the first level's
		// button.
		Tap ("MainMenu.ModeSelected 0", "MainMenu.Right", "MainMenu.LevelSelected 1", "MainMenu.BackToLevelSelection");
		Assert.True (menu.levelSelectionObj.activeSelf);
		Assert.True (menu.levels.transform.GetChild (0).gameObject.activeSelf);
		Assert.False (menu.levels.transform.GetChild (1).gameObject.activeSelf);
		Assert.False (menu.vehicleSelectionObj.activeSelf);
		// Back steps from level selection to mode selection.
		Tap ("MainMenu.Back");
		Assert.False (menu.levelSelectionObj.activeSelf);
		Assert.True (menu.modeSelectionObj.activeSelf);
		// In free ride, going back from the bike page lands on mode selection rather than on the
		// level page.
		Tap ("MainMenu.ModeSelected 1", "MainMenu.BackToLevelSelection");
		Assert.True (menu.modeSelectionObj.activeSelf);
		Assert.False (menu.vehicleSelectionObj.activeSelf || menu.levelSelectionObj.activeSelf);
		// Output is cleared so that the ad line can only come from Escape. Engine.Press queues the
		// key, and Input.GetKeyDown reports it during the next frame.
		output.GetStringBuilder ().Clear ();
		Tap ("key Escape", "wait 0.04");
		Assert.True (Printed ("Ad 1 shown"));
	}

	[Fact]
	public void LinksOpenStoreAndPolicyAddressesAndRatingStopsThePrompt()
	{
		MainMenu menu = Load<MainMenu> (GameConstants.MainMenuScene);
		// MoreApps cuts the bundle id at its last dot, so com.pelderix.bikerider searches for
		// com.pelderix; the trailing newline checks that nothing longer was printed.
		Tap ("MainMenu.MoreApps", "MainMenu.PrivacyPolicy", "MainMenu.AboutUsDialog", "MainMenu.RateUs");
		Assert.True (Printed ("Opening market://search?q=pub:com.pelderix\n"));
		Assert.True (Printed ("Opening " + menu.policies.PELDERIX));
		Assert.True (Printed ("Opening market://details?id=com.pelderix.bikerider"));
		Assert.True (menu.aboutUsDialogObj.activeSelf);
		// A second bundle id opens the SELVATIX address, and a third opens nothing at all.
		ConsoliAds.Instance.bundleIdentifier = "com.ids.rider";
		Tap ("MainMenu.PrivacyPolicy");
		Assert.True (Printed ("Opening " + menu.policies.SELVATIX));
		ConsoliAds.Instance.bundleIdentifier = "org.other.rider";
		output.GetStringBuilder ().Clear ();
		Tap ("MainMenu.PrivacyPolicy");
		Assert.Equal ("", output.ToString ());

		// Reloading rebuilds the menu through Host, which resets the shared bundle id. Having
		// rated, a counter of 2 no longer brings up the prompt.
		PlayerPrefs.SetInt (GameConstants.RateUsCounter, 2);
		menu = Load<MainMenu> (GameConstants.MainMenuScene);
		Engine.Run (1.1f);
		Assert.False (menu.rateUsDialogObj.activeSelf);
	}

	[Fact]
	public void PurchasesGrantOnlyWhatIsPaid()
	{
		MainMenu menu = Load<MainMenu> (GameConstants.MainMenuScene);
		Tap ("MainMenu.InAppButtonClicked 0", "MainMenu.InAppButtonClicked 1", "MainMenu.RestorePurchases");
		Assert.True (Printed ("InAppSheet shown") && Printed ("Unlock All(Levels) InApp Canceled"));
		Assert.False (menu.InAppSheet.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt (GameConstants.RemoveAds) + PlayerPrefs.GetInt (GameConstants.LevelsUnlocked));

		// Calling the listener directly stands for a paid purchase: SKU 0 removes ads, SKU 1
		// unlocks all ten levels, and both offers hide.
		menu.PurchaseSuccessful (menu.pelderixInApp.SKUS [0].ID);
		menu.PurchaseSuccessful (menu.pelderixInApp.SKUS [1].ID);
		Assert.Equal (1, PlayerPrefs.GetInt (GameConstants.RemoveAds));
		Assert.Equal (10, PlayerPrefs.GetInt (GameConstants.LevelsUnlocked));
		Assert.False (menu.RemoveAdsObj.activeSelf || menu.UnlockAllObj.activeSelf);
		output.GetStringBuilder ().Clear ();
		// With ads removed, leaving mode selection no longer shows ad 1.
		Tap ("MainMenu.BackToMainMenuFromModeSelection");
		Assert.False (Printed ("Ad 1 shown"));
	}

	[Fact]
	public void MenuSoundsFollowTheirSettings()
	{
		Load<MainMenu> (GameConstants.MainMenuScene);
		// The clip names printed are the field names that Host's Fill gave the placeholder clips.
		Tap ("MainMenuSoundManager.PlaySound 0", "MainMenuSoundManager.PlaySound 1", "wait 0.04");
		Assert.True (Printed ("Playing menuMusic") && Printed ("Playing buttonClickSound") && Printed ("Playing Bell"));

		// With both switches off, the reloaded menu plays nothing, so no "Playing" line follows
		// the cleared output.
		PlayerPrefs.SetInt (GameConstants.Music, 0);
		PlayerPrefs.SetInt (GameConstants.Sound, 0);
		output.GetStringBuilder ().Clear ();
		Load<MainMenu> (GameConstants.MainMenuScene);
		Tap ("MainMenuSoundManager.PlaySound 0", "wait 0.1");
		Assert.False (Printed ("Playing"));
	}

	[Fact]
	public void LevelStartsAtItsLocationWithItsFirstCheckpointAndObjective()
	{
		// Only level 2 is shown, the bike sits on its start at (200, 0, 0), and only the first
		// checkpoint is active.
		Gameplay game = Play (2);
		Gameplay.Level level = game.levels [2];
		Assert.True (level.levelObject.activeSelf);
		Assert.False (game.levels [0].levelObject.activeSelf);
		Assert.Equal (level.startingLocation.position, game.Bike.transform.position);
		Assert.True (level.checkPoints.transform.GetChild (0).gameObject.activeSelf);
		Assert.False (level.checkPoints.transform.GetChild (1).gameObject.activeSelf);
		// After 2.6 s the objective dialog is up and time is held near zero; hiding the dialog
		// sets the time scale back to 1.
		Engine.Run (2.6f);
		Assert.True (game.dialogs.levelObjective.activeSelf);
		Assert.Equal ("Go to the location shown in map", game.objectiveText.text);
		Assert.True (Time.timeScale < 0.001f);
		Tap ("Gameplay.HideObjectiveDialog");
		Assert.False (game.dialogs.levelObjective.activeSelf);
		Assert.Equal (1f, Time.timeScale);

		// Level 20, the free-ride value, gets the roaming objective.
		game = Play (20);
		Engine.Run (2.6f);
		Assert.Equal ("Roam free in the city and perform stunts", game.objectiveText.text);
	}

	[Fact]
	public void BikeControlsDriveTheHubAndBrakingAtStandstillReverses()
	{
		Gameplay game = Play (0);
		// Full throttle is expected to arrive on the hub's Vertical as 1/1.112, while steering
		// passes through unchanged.
		Tap ("Gameplay.Accelerate 1", "Gameplay.Steer -0.5");
		Assert.Equal (1f / 1.112f, game.hub.Vertical);
		Assert.Equal (-0.5f, game.hub.Horizontal);
		// Braking while the bike still moves at speed 5 sets the rear brake and leaves reverse
		// off.
		Tap ("Gameplay.Accelerate -1", "controlHub.bikeSpeed 5", "Gameplay.Brake true", "wait 0.04");
		Assert.Equal (-1f, game.hub.Vertical);
		Assert.True (game.hub.rearBrakeOn);
		Assert.False (game.hub.reverse);
		// At speed 0 the held brake turns into reverse: the brake is released and Vertical is
		// 0.8992806, which is 1/1.112, the same value full throttle gives.
		Tap ("controlHub.bikeSpeed 0", "wait 0.04");
		Assert.True (game.hub.reverse);
		Assert.False (game.hub.rearBrakeOn);
		Assert.Equal (0.8992806f, game.hub.Vertical);
		// Releasing the brake ends reverse and zeroes the input.
		Tap ("Gameplay.Brake false", "wait 0.04");
		Assert.False (game.hub.reverse);
		Assert.Equal (0f, game.hub.Vertical);
	}

	/// <summary>
	/// Finishing level 0 with 1 level unlocked opens level 1, giving 2; with 5 already unlocked,
	/// the count stays at 5.
	/// </summary>
	[Theory, InlineData (1, 2), InlineData (5, 5)]
	public void ReachingEveryCheckpointCompletesTheLevel(int unlocked, int unlockedAfter)
	{
		PlayerPrefs.SetInt (GameConstants.LevelsUnlocked, unlocked);
		Gameplay game = Play (0);
		Transform checkPoints = game.levels [0].checkPoints.transform;
		// Value turns the tag word into that object's Collider, so the map needs one, or the call
		// would pass null.
		game.MapCanvas.AddComponent<Collider> ();
		// A collider that is not the player leaves the checkpoint untouched.
		Tap ("Checkpoint.OnTriggerEnter Map");
		Assert.False (checkPoints.GetChild (0).GetComponent<Checkpoint> ().checkPointCompleted);
		// Each Player line hits the first active checkpoint. The first tap shows checkpoint 1 and
		// hides 0, and the second shows 2. The third brings the count to 3 of 3 children, so no
		// checkpoint is shown and the level completes within 5 s, though not within 0.1 s.
		Tap ("Checkpoint.OnTriggerEnter Player");
		Assert.True (checkPoints.GetChild (1).gameObject.activeSelf);
		Assert.False (checkPoints.GetChild (0).gameObject.activeSelf);
		Tap ("Checkpoint.OnTriggerEnter Player", "wait 0.1");
		Assert.False (game.dialogs.levelComplete.activeSelf);
		Tap ("Checkpoint.OnTriggerEnter Player", "wait 5");
		Assert.True (game.dialogs.levelComplete.activeSelf);
		Assert.Equal (unlockedAfter, PlayerPrefs.GetInt (GameConstants.LevelsUnlocked));
		Assert.True (Printed ("Playing levelCompleteMusic"));
	}

	[Theory, InlineData (1), InlineData (0)]
	public void CrashFailsTheLevelWithItsMusicWhenOn(int music)
	{
		// With music on or off, a crash fails the level, and the failed-level clip is printed only
		// when music is on.
		PlayerPrefs.SetInt (GameConstants.Music, music);
		Gameplay game = Play (0);
		Tap ("controlHub.crashed true", "wait 7");
		Assert.True (game.dialogs.levelFailed.activeSelf);
		Assert.Equal (music == 1, Printed ("Playing levelFailedMusic"));
	}

	[Fact]
	public void StuntsCountOnceLandedWithoutACrash()
	{
		Gameplay game = Play (0);
		// While inStunt is set, the three stunts are counted and shown only after landing, though
		// a voice-over line is printed already. "voiceOver" matches either clip name Host set.
		game.hub.inStunt = true;
		Tap ("Gameplay.DoAFlip360", "Gameplay.DoAFlip180", "Gameplay.DoABunnyHop", "wait 1");
		Assert.False (game.stunts.BunnyHop.activeSelf || game.stunts.Flip360.activeSelf);
		Assert.Equal (0, game.Flip360Count);
		Assert.True (Printed ("Playing voiceOver"));
		// Landing counts each stunt once and shows the appreciation text.
		Tap ("controlHub.inStunt false", "wait 1");
		Assert.Equal (3, game.Flip360Count + game.Flip180Count + game.BunnyHopCount);
		Assert.True (game.AppreciationTextObj.activeSelf && game.stunts.BunnyHop.activeSelf);
		// With the bike raised to y = 3, the Flip360 popup is expected on the next frames.
		game.Bike.transform.position = new Vector3 (0f, 3f, 0f);
		Tap ("wait 0.04");
		Assert.True (game.stunts.Flip360.activeSelf);
		// A flip after a crash is not counted, which leaves Flip180Count at 1.
		Tap ("controlHub.crashed true", "Gameplay.DoAFlip180", "wait 3");
		Assert.Equal (1, game.Flip180Count);
	}

	[Fact]
	public void PauseResumeAndSettingsToggles()
	{
		Gameplay game = Play (0);
		// Pausing shows ad 3 and hides the bike, stunt and map controls; resuming restores them
		// and sets the time scale back to 1.
		Tap ("Gameplay.PauseButtonPressed", "wait 0.1");
		Assert.True (game.dialogs.PauseMenu.activeSelf && Printed ("Ad 3 shown"));
		Assert.False (game.BikeButtons.activeSelf || game.StuntsButtons.activeSelf || game.MapCanvas.activeSelf);
		Tap ("Gameplay.ResumeButtonPressed", "wait 0.1");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (game.BikeButtons.activeSelf && game.MapCanvas.activeSelf);
		Assert.False (game.dialogs.PauseMenu.activeSelf);

		Gameplay.Dialogs.SettingsClass settings = game.dialogs.settings;
		Tap ("Gameplay.SettingsClicked");
		Assert.Same (settings.ON, settings.musicImage.sprite);
		Tap ("Gameplay.toggleMusic", "Gameplay.toggleSound", "Gameplay.DoABunnyHop");
		// GetInt with a default of 1 counts an unset key as on, so the sum is 0 only when both
		// toggles wrote 0. With sound off, the bunny hop prints no voice-over.
		Assert.Equal (0, PlayerPrefs.GetInt (GameConstants.Music, 1) + PlayerPrefs.GetInt (GameConstants.Sound, 1));
		Assert.Same (settings.OFF, settings.musicImage.sprite);
		Assert.Same (settings.OFF, settings.soundImage.sprite);
		Assert.False (Printed ("Playing voiceOver"));
		// A second music toggle turns music back on.
		Tap ("Gameplay.toggleMusic", "Gameplay.HideSettings");
		Assert.Same (settings.ON, settings.musicImage.sprite);
		Assert.False (settings.Settings.activeSelf);
	}

	[Fact]
	public void HomeRestartAndNextLevelLoadTheirScenes()
	{
		// Level 9 is the last of ten, so the next level wraps to 0. At 1.5 s the loading screen
		// shows sprite Two, and one more second has loaded the scene.
		Gameplay game = Play (9);
		Tap ("Gameplay.NextLevelClicked", "wait 1.5");
		Assert.True (game.dialogs.loadingScreen.activeSelf);
		Assert.Same (game.Two, game.imageLoader.sprite);
		Tap ("wait 1");
		Assert.Equal (0, Object.FindObjectOfType<Gameplay> ().currentLevel);
		Tap ("Gameplay.NextLevelClicked", "wait 3");
		game = Object.FindObjectOfType<Gameplay> ();
		Assert.Equal (1, game.currentLevel);
		// Restart builds a new Gameplay on the same level, and Home returns to the menu.
		Tap ("Gameplay.RestartClicked", "wait 3");
		Assert.NotSame (game, Object.FindObjectOfType<Gameplay> ());
		Assert.Equal (1, Object.FindObjectOfType<Gameplay> ().currentLevel);
		Tap ("Gameplay.HomeClicked", "wait 3");
		Assert.NotNull (Object.FindObjectOfType<MainMenu> ());
	}

	[Fact]
	public void FlaggedParticleSplashesOnceAtItsPlace()
	{
		// Loading an empty scene clears the engine, so the objects made next are its only ones.
		Engine.scenes ["Water"] = () => { };
		Engine.Load ("Water");
		GameObject prefabs = new GameObject ("prefabs"), splash = new GameObject ("splash");
		splash.tag = "Splash";
		splash.transform.SetParent (prefabs.transform);
		// The template lies under an inactive parent, so FindGameObjectWithTag can only find the
		// clone, which Instantiate gives the same tag and no parent.
		prefabs.SetActive (false);
		GameObject water = new GameObject ("water", typeof(ParticleEmitter), typeof(SplashScript_Legacy));
		water.GetComponent<SplashScript_Legacy> ().splash = splash.transform;
		ParticleEmitter emitter = water.GetComponent<ParticleEmitter> ();
		emitter.maxEnergy = 1f;
		// With maxEnergy at 1, the particle at energy 2 is expected to splash at (1, 2, 3) and
		// drop to 0, while the one at 0.5 is left alone.
		emitter.particles = new[] { new Particle { position = new Vector3 (1f, 2f, 3f), energy = 2f }, new Particle { energy = 0.5f } };
		Engine.Frame ();
		Assert.Equal (new Vector3 (1f, 2f, 3f), GameObject.FindGameObjectWithTag ("Splash").transform.position);
		Assert.Equal (0f, emitter.particles [0].energy);
		Assert.Equal (0.5f, emitter.particles [1].energy);
		// Half a second later the clone is expected to have been destroyed.
		Engine.Run (0.5f);
		Assert.Null (GameObject.FindGameObjectWithTag ("Splash"));
	}

	[Fact]
	public void AnUnfollowableLineIsAnsweredAndTheRunGoesOn()
	{
		MainMenu menu = Load<MainMenu> (GameConstants.MainMenuScene);
		// These lines are called through Do directly because they are meant to fail: the menu
		// scene has no active Gameplay and MainMenu has no Fly member. The tap after them must
		// still work.
		Host.Do ("Gameplay.PauseButtonPressed");
		Host.Do ("MainMenu.Fly");
		Assert.True (Printed ("Can't follow \"Gameplay.PauseButtonPressed\": no active object holds a Gameplay"));
		Assert.True (Printed ("MainMenu has no member Fly"));
		Tap ("MainMenu.PlayGame");
		Assert.True (menu.modeSelectionObj.activeSelf);
	}
}
