/*
 * Runs the main menu. Start counts launches to offer the rate-us dialog, hides purchase buttons
 * already bought, and locks level buttons beyond LevelsUnlocked. Mode selection writes
 * LevelSelected (0 for levels, 20 for free mode), and level selection overwrites it. Bike
 * selection saves a colour index and shows the loading screen. Update sees that screen and,
 * guarded by shouldLoadScene, starts one async load of the gameplay scene. Purchase results return
 * through the IGSSInAppPurchases callbacks, which persist the effect and hide the in-app sheet.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour,IGSSInAppPurchases
{
	[System.Serializable]
	public class PrivacyPolicies
	{
		public string PELDERIX = "http://studio-one.example/privacy-policy/";
		public string ELRITRO = "http://studio-two.example/privacy-policy/";
		public string VG = "http://studio-three.example/privacy-policy/";
		public string IXVORIO = "http://studio-four.example/privacy/";
		public string MELROVIK = "http://studio-five.example/privacy-policy";
		public string SELVATIX = "http://studio-six.example/privacy-policy/";
	}
	public GameObject mainMenuObj,levelSelectionObj,levels,vehicleSelectionObj,loadingScreenObj,modeSelectionObj,rateUsDialogObj,aboutUsDialogObj,PreviousBikeButton,NextBikeButton;
	public GameObject UnlockAllObj,RemoveAdsObj,InAppSheet;
	public Color[] bikeColors;
	public Material bikeMaterial;
	/// <summary>
	/// levelVisible is the index of the shown level page, bikeVisible indexes bikeColors, and mode
	/// is 0 for level play and any other value for free mode.
	/// </summary>
	int levelVisible,bikeVisible,mode;
	public PELDERIXInAppPurchases pelderixInApp;
	public Image imageLoader;
	public Sprite One,Two,Three;
	[SerializeField] public PrivacyPolicies policies;
	/// <summary>
	/// Latch so Update starts loading only once; BikeSelected sets it again.
	/// </summary>
	public bool shouldLoadScene = true;

	IEnumerator ShowRateUsDialog()
	{
		yield return new WaitForSeconds (1.0f);
		RateUsDialog ();
	}

	void Start()
	{
		Time.timeScale = 1.0f;
		// The counter defaults to 0. Launches 3, 6, 9 and so on show the dialog unless RateUs has
		// been set to 1.
		PlayerPrefs.SetInt (GameConstants.RateUsCounter, PlayerPrefs.GetInt (GameConstants.RateUsCounter) + 1);
		if (PlayerPrefs.GetInt (GameConstants.RateUsCounter)%3 == 0 && PlayerPrefs.GetInt (GameConstants.RateUs) == 0) {
			StartCoroutine (ShowRateUsDialog ());
		}
		StartCoroutine(ShowBannerAd());
		if (PlayerPrefs.GetInt (GameConstants.RemoveAds, 0) == 1) {
			RemoveAdsObj.SetActive (false);
		}
		// 10 is the value the unlock-all purchase writes.
		if (PlayerPrefs.GetInt (GameConstants.LevelsUnlocked, 1) == 10) {
			UnlockAllObj.SetActive (false);
		}
		int levelsUnlocked = PlayerPrefs.GetInt (GameConstants.LevelsUnlocked, 1);
		// With levelsUnlocked = 3, children 0 to 2 get their second child hidden, and later level
		// buttons become non-interactable.
		for (int i = 0; i < levels.transform.childCount; i++) {
			if (i < levelsUnlocked) {
				levels.transform.GetChild (i).transform.GetChild(1).gameObject.SetActive (false);
			} else {
				levels.transform.GetChild (i).GetComponent<Button> ().interactable = false;
			}
		}
	}
	IEnumerator ShowBannerAd()
	{
		yield return new WaitForSeconds (2.0f);
		ConsoliPELDERIXUtills.showBanner ();
		ConsoliPELDERIXUtills.logScreen ("Main Menu");
	}

	public void PlayGame()
	{
		modeSelectionObj.SetActive (true);
	}

	public void RateUs()
	{
		Application.OpenURL (ConsoliAds.Instance.RateUsURL());
		PlayerPrefs.SetInt (GameConstants.RateUs, 1);
	}

	public void MoreApps()
	{
		Application.OpenURL (ConsoliAds.Instance.MoreFunURL());
	}
		
	public void RateUsDialog()
	{
		rateUsDialogObj.SetActive (!rateUsDialogObj.activeInHierarchy);
	}

	public void AboutUsDialog()
	{
		aboutUsDialogObj.SetActive (!aboutUsDialogObj.activeInHierarchy);
	}

	public void PrivacyPolicy()
	{
		string identifier = ConsoliAds.Instance.bundleIdentifier;
		// The first matching prefix wins; if none matches, no page opens.
		if (identifier.Contains ("com.pelderix")) {
			Application.OpenURL (policies.PELDERIX);
		} else if (identifier.Contains ("com.ixvorio"))
		{
			Application.OpenURL (policies.IXVORIO);
		}else if(identifier.Contains("com.vg")){
			Application.OpenURL (policies.VG);
		}else if(identifier.Contains("com.elritro"))
		{
			Application.OpenURL (policies.ELRITRO);
		}else if(identifier.Contains("com.melrovik"))
		{
			Application.OpenURL (policies.MELROVIK);
		}else if(identifier.Contains("com.ids"))
		{
			Application.OpenURL (policies.SELVATIX);
		}
	}

	public void ModeSelected(int val)
	{
		// Level mode stores 0 until LevelSelected overwrites it; free mode stores 20.
		PlayerPrefs.SetInt (GameConstants.LevelSelected, val == 0 ? 0 : 20);
		if (val == 0) {
			levelSelectionObj.SetActive (true);
		} else {
			// Free mode skips level selection, so the bike preview resets to the first colour
			// here.
			bikeVisible = 0;
			bikeMaterial.color = bikeColors [bikeVisible];
			vehicleSelectionObj.SetActive (true);
			modeSelectionObj.SetActive (false);
		}
		mode = val;
	}

	public void BackToMainMenuFromModeSelection()
	{
		ConsoliPELDERIXUtills.showAd(1);
		modeSelectionObj.SetActive (false);
	}

	public void PreviousBike()
	{
		// Update hides the previous and next buttons at the ends, which keeps bikeVisible inside
		// bikeColors.
		bikeVisible--;
		// The colour is written into the shared material, so every renderer using it changes.
		bikeMaterial.color = bikeColors [bikeVisible];
	}
	public void NextBike()
	{
		bikeVisible++;
		bikeMaterial.color = bikeColors [bikeVisible];
	}
	public void BikeSelected()
	{
		PlayerPrefs.SetInt (GameConstants.VehicleSelected, bikeVisible);
		loadingScreenObj.SetActive (true);
		shouldLoadScene = true;
	}

	public void BackToLevelSelection()
	{
		if (mode == 0) {
			levelSelectionObj.SetActive (true);
			// Returning resets paging: the current page is hidden and page 0 is shown.
			levels.transform.GetChild (levelVisible).gameObject.SetActive (false);
			levelVisible = 0;
			levels.transform.GetChild (levelVisible).gameObject.SetActive (true);
		} else {
			modeSelectionObj.SetActive (true);
		}
		vehicleSelectionObj.SetActive (false);
	}

	public void LevelSelected(int val)
	{
		bikeVisible = 0;
		bikeMaterial.color = bikeColors [bikeVisible];
		PlayerPrefs.SetInt (GameConstants.LevelSelected, val);
		vehicleSelectionObj.SetActive (true);
		levelSelectionObj.SetActive (false);
		modeSelectionObj.SetActive (false);
	}

	public void Back()
	{
		if (levelSelectionObj.activeInHierarchy) {
			levelSelectionObj.SetActive (false);
		}
		modeSelectionObj.SetActive (true);
	}

	public void Left()
	{
		// Passes the current page and its neighbour; MoveLeft and MoveRight swap which one is
		// active and shift levelVisible.
		StartCoroutine (MoveLeft (levels.transform.GetChild (levelVisible).gameObject.GetComponent<RectTransform> (), levels.transform.GetChild (levelVisible - 1).gameObject.GetComponent<RectTransform> ()));
	}

	public void Right()
	{
		StartCoroutine (MoveRight (levels.transform.GetChild (levelVisible).gameObject.GetComponent<RectTransform> (), levels.transform.GetChild (levelVisible + 1).gameObject.GetComponent<RectTransform> ()));
	}

	IEnumerator MoveLeft(RectTransform objOut, RectTransform objIn)
	{
		objIn.gameObject.SetActive (true);
		objOut.gameObject.SetActive (false);
		levelVisible--;
		yield return null;
	}

	IEnumerator MoveRight(RectTransform objOut, RectTransform objIn)
	{
		objIn.gameObject.SetActive (true);
		objOut.gameObject.SetActive (false);
		levelVisible++;
		yield return null;
	}

	public void RestorePurchases()
	{
		// The sheet stays up while the store works; PurchaseCanceled and PurchaseSuccessful hide
		// it.
		InAppSheet.SetActive (true);
		PELDERIXInAppPurchases.restorePurchases (this);
	}
	public void InAppButtonClicked(int no)
	{
		InAppSheet.SetActive (true);
		PELDERIXInAppPurchases.PurchaseItem (pelderixInApp.SKUS [no].ID , this);
	}

	public void PurchaseCanceled (string Id )
	{
		// SKUS index 0 is remove-ads and index 1 is unlock-all, in both callbacks.
		if (pelderixInApp.SKUS [0].ID.Equals (Id)) {
			Debug.Log ("######################## Remove Ads InApp Canceled ###########################");
		}
		if (pelderixInApp.SKUS [1].ID.Equals (Id)) {
			Debug.Log ("######################## Unlock All(Levels) InApp Canceled ###########################");
		}
		InAppSheet.SetActive (false);
	}

	public void PurchaseSuccessful (string Id )
	{
		if (Id.Equals (pelderixInApp.SKUS [0].ID)) {
			ConsoliPELDERIXUtills.logScreen ("Remove Ads In Apps Purchased Successfully");
			ConsoliPELDERIXUtills.removeAds ();
			PlayerPrefs.SetInt (GameConstants.RemoveAds, 1);
			RemoveAdsObj.SetActive (false);
		}

		if (Id.Equals (pelderixInApp.SKUS [1].ID)) {
			ConsoliPELDERIXUtills.logScreen ("Unlock All(Levels) In Apps Purchased Successfully");
			PlayerPrefs.SetInt (GameConstants.LevelsUnlocked, 10);
			// Writes the unlock to disk at once instead of waiting for an automatic save.
			PlayerPrefs.Save ();
			UnlockAllObj.SetActive (false);
		}
		InAppSheet.SetActive (false);
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ConsoliPELDERIXUtills.showAd (1);
		}
		// The arrow buttons hide at the first and last colour.
		PreviousBikeButton.SetActive (bikeVisible == 0 ? false : true);
		NextBikeButton.SetActive (bikeVisible == bikeColors.Length - 1 ? false : true);
		if (loadingScreenObj.activeInHierarchy && shouldLoadScene) {
			StartCoroutine (LoadTheScene ());
			StartCoroutine (SpriteChanger ());
			shouldLoadScene = false;
		}
	}

	IEnumerator SpriteChanger()
	{
		int i = 0;
		while (true) {
			yield return new WaitForSeconds (0.5f);
			i++;
			imageLoader.sprite = i % 3 == 0 ? One : i % 3 == 1 ? Two : Three;
		}
	}

	/// <summary>
	/// Activation is held until loading reaches 0.9, then allowed at once.
	/// </summary>
	IEnumerator LoadTheScene()
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync (GameConstants.GamePlayScene);
		operation.allowSceneActivation = false;
		while (operation.progress < 0.9f) {
			yield return null;
		}
		operation.allowSceneActivation = true;
	}
}
