using UnityEngine;
using UnityEngine.UI;
using IAB;
/// <summary>
/// this UINController script have the different buttons which we will be controlled to get adi=equate 
/// control of the game using this script we are also playing the different sounds, when the game will 
/// play and get completed, this script also shows the interstitial ads.
/// </summary>
public class UINController : MonoBehaviour
{
	public GameObject gamePaused;
	public GameObject levelCompleted;
	public GameObject levelFailed;
	public GameObject gamePlay;

    public GameObject btn_next,restart_next;
    public GameObject canvasforrcc_Demo;

	public Sprite[] musicImages;

	int forRateUs;
	public GameObject RateUsPanel;
	int total_Pesy;
	int currentScoreValue;
	int unLockedLevels;
	int levelNo;
	bool isMessageShown;
	bool isPaused;
	bool isLevelWasComplete;

	// Use this for initialization
	void Start ()
	{
		// A previous scene may have left time frozen at 0, so it is reset when this scene starts.
		Time.timeScale = 1;
		unLockedLevels = PlayerPrefs.GetInt ("unlockedLevels");

		levelNo = PlayerPrefs.GetInt ("levelNumber");

		currentScoreValue = GameManager.Instance.levelCash;

		GameManager.Instance.GamePlay_Score_Text.text = currentScoreValue.ToString ();

        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);

	}

	// Update is called once per frame
	void Update ()
	{

		// isMessageShown lets each branch run once, on the first frame its flag is set, and is
		// cleared again by the resume, menu, restart and next handlers.
		if (GamePlayValues.isGamePaused && !isMessageShown) {
			isMessageShown = true;
			Time.timeScale = 0;

			currentScoreValue = GameManager.Instance.levelCash;

			GameManager.Instance.paused_Level_Score_Text.text = currentScoreValue.ToString ();

			GameManager.Instance.paused_Total_Score_Text.text = PlayerPrefs.GetInt ("PlayerTotalCash").ToString ();

			gamePlay.SetActive (false);
			gamePaused.SetActive (true);

		} else if (GamePlayValues.islevelCompleted && !isMessageShown) {
			// The counter goes up on every completed level, so the rate prompt shows on every
			// second one until the user has rated.
			forRateUs=PlayerPrefs.GetInt("Rating");
			forRateUs+=1;
			PlayerPrefs.SetInt("Rating",forRateUs);

			if(forRateUs%2==0 && !PlayerPrefs.HasKey ("RatingDoneByUser")){
				RateUsPanel.SetActive(true);
			}

			isLevelWasComplete = true;
			MySoundManager.Instance.LevelCompleteSound ();
			isMessageShown = true;
			Time.timeScale = 0;

			currentScoreValue = GameManager.Instance.levelCash;
           
			// The total shown adds the level cash to the stored total, but the stored total itself
			// is not changed here.
			GameManager.Instance.complete_Total_Score_Text.text = (PlayerPrefs.GetInt ("PlayerTotalCash") + currentScoreValue).ToString ();
			GameManager.Instance.complete_Level_Score_Text.text = currentScoreValue.ToString ();

			// Level 5 has no next level, so the restart button moves to the next button's place
			// and the next button is hidden.
			if(PlayerPrefs.GetInt("levelNumber").Equals(5))
			{
				restart_next.transform.position = btn_next.transform.position;
				btn_next.SetActive(false);
			}

			levelCompleted.SetActive (true);
			// levelNumber moves on to the following level, and the unlock count rises only when
			// that level is above the current count.
			PlayerPrefs.SetInt ("levelNumber", levelNo + 1);
			if (levelNo + 1 > unLockedLevels) 
			{
				PlayerPrefs.SetInt("unlockedLevels", levelNo +1);
			}

            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		} else if (GamePlayValues.isLevelFailed && !isMessageShown) {

			MySoundManager.Instance.LevelFailSound ();

			isMessageShown = true;
			Time.timeScale = 0;

			currentScoreValue = GameManager.Instance.levelCash;

            total_Pesy = PlayerPrefs.GetInt ("PlayerTotalCash") + currentScoreValue; 

			// When the stored total plus level cash is zero or less, the level score shows "0" and
			// the total text is left as it was.
			if (total_Pesy <= 0) {
				GameManager.Instance.failed_Level_Score_Text.text = "0";
			} else {
			GameManager.Instance.failed_Level_Score_Text.text = currentScoreValue.ToString ();
			GameManager.Instance.failed_Total_Score_Text.text = (PlayerPrefs.GetInt ("PlayerTotalCash") + currentScoreValue).ToString ();
			}

			levelFailed.SetActive (true);
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);



		}

	

	}

	#region RestartMenu, Next Buttons

	/// <summary>
    /// Called when Menu button in level completed is clicked. This 
    /// method will load the main menu
    /// </summary>
    public void OnMenuClick ()
	{
       
		MySoundManager.Instance.ButtonSound ();
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		// The ad is shown only when the pause menu was opened first, not from the complete or fail
		// screens.
		if (isPaused) {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}
		isPaused = false;
		isMessageShown = false;
		Time.timeScale = 1;

		gamePaused.SetActive (false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);
		Application.LoadLevel ("UIMainMenu");

    }

	/// <summary>
    /// Called when Restart button in level completed is clicked. This 
    /// method will load the same level 
    /// </summary>
    public void OnRestartClick ()
	{
       
		MySoundManager.Instance.ButtonSound ();
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		if (isPaused) {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}
		isPaused = false;
		isMessageShown = false;
		Time.timeScale = 1;

		gamePaused.SetActive (false);
		levelFailed.SetActive (false);
		levelCompleted.SetActive (false);

		gamePlay.SetActive (true);

		// After a win levelNumber was already raised, so it is set back to levelNo so that the
		// restart plays the same level.
		if (isLevelWasComplete) {
			isMessageShown = true;
			GamePlayValues.islevelCompleted = false;
			PlayerPrefs.SetInt ("levelNumber", levelNo);
			PlayerPrefs.Save ();
			Debug.Log ("levelNumber in UIN controller : " + PlayerPrefs.GetInt ("levelNumber"));
		}

		Application.LoadLevel ("Objective Scene");

    }

	/// <summary>
    /// Called when Resume button in level completed is clicked. This 
    /// method will resume the game play
    /// </summary>
    public void OnResumeClick ()
	{
		MySoundManager.Instance.UnPauseGameSound ();
		MySoundManager.Instance.ButtonSound ();
		isPaused = false;
		isMessageShown = false;
		Time.timeScale = 1;

		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;

		gamePaused.SetActive (false);
		gamePlay.SetActive (true);

	}

    #endregion

    /// <summary>
    /// OnButton Control Click, Steering control click, Accelerometer control click methdos will 
    /// control the control of the car. onbutton control... only give us the ocntrol by the own
    ///  3d buttons but the Steerign control and Accelerometer control use the phone in differnt 
    /// maere. the method rename as the approrate  name as per their task
    /// </summary>
    #region On Control Methods

    /// <summary>
    /// Play the sound and set the button control interactable false to indicate the bresnput.
    /// </summary>
    public void OnButtonControlClick ()
	{
		MySoundManager.Instance.ButtonSound ();
        GamePlayValues.isButtonsConrtol = true;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = false;


		// GameObject.Find sees only active objects, so these three buttons must be active when
		// this runs.
		GameObject.Find ("Buttons").GetComponent<Button> ().interactable = false;
		GameObject.Find ("Steering").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Accelerometer").GetComponent<Button> ().interactable = true;

	}

	/// <summary>
    /// Play the sound and set the steering control interactable false to indicate the bresnput.
    /// </summary>
    public void OnSteeringControlClick ()
	{
        MySoundManager.Instance.ButtonSound ();
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = true;
		GamePlayValues.isAccelerometerConrtol = false;

		GameObject.Find ("Buttons").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Steering").GetComponent<Button> ().interactable = false;
		GameObject.Find ("Accelerometer").GetComponent<Button> ().interactable = true;

	}

	/// <summary>
    /// Play the sound and set the Accelerometer control interactable false to indicate the bresnput.
    /// </summary>
    public void OnAccelerometerControlClick ()
	{
        MySoundManager.Instance.ButtonSound ();
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = true;

		GameObject.Find ("Buttons").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Steering").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Accelerometer").GetComponent<Button> ().interactable = false;

	}

    #endregion


    #region OTher Onclicked Methods

    /// <summary>
    /// Called when Music button is clicked. this method will set the musi ON and OFF by the player 
    /// </summary>
    public void OnMusicOnClick ()
	{
		MySoundManager.Instance.ButtonSound ();
		GamePlayValues.isMusicOn = !GamePlayValues.isMusicOn;
		// musicImages[0] is the sprite for music on and musicImages[1] for music off, so the array
		// needs at least two entries.
		GameObject.Find ("On").GetComponent<Button> ().image.overrideSprite = GamePlayValues.isMusicOn ? musicImages [0] : musicImages [1];

    }

	/// <summary>
	/// when clicked it will take to the player on more games play store
	/// </summary>
	public void OnMoreGamesClick ()
	{
		MySoundManager.Instance.ButtonSound ();
  
		Application.OpenURL ("https://games.example/more");

	}

	/// <summary>
	/// ont next button clicked it will again takt he player to level selection screen
	/// </summary>
	public void OnNextClick ()
	{
		MySoundManager.Instance.ButtonSound ();
		Time.timeScale = 1;
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		isMessageShown = false;

		levelNo = PlayerPrefs.GetInt ("levelNumber");
		Application.LoadLevel ("LevelSelectionScene");
	}


    /// <summary>
    /// Plays the button sound and resets the game state flags.
    /// </summary>
    public void OnNextVideoClick ()  
	{
		MySoundManager.Instance.ButtonSound ();
        
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;

		isMessageShown = false;
	}

    public void OnNextVideoCompleted(string str)
    {
        MySoundManager.Instance.ButtonSound();
        Debug.Log("here");
        // The unlock is raised only when the current level is at or past the unlocked count, to
        // one above the current level.
        if (levelNo >= unLockedLevels) {
            PlayerPrefs.SetInt ("unlockedLevels", levelNo + 1);
        }
        print("KSAds I am in video completed");
        levelNo = PlayerPrefs.GetInt("levelNumber"); 
        Application.LoadLevel("ItemSelectionScene");
    }

        /// <summary>
        /// this will be called when pause button wiLL be pressed. This method ill do sound and 
        /// playback staff with the game
        /// </summary>
    public void OnPauseClick ()
	{
		MySoundManager.Instance.PauseGameSound ();
		MySoundManager.Instance.ButtonSound ();
		GamePlayValues.isGamePaused = true;
		isPaused = true;
    }


		
	public void OnCameraClick ()
	{
		MySoundManager.Instance.ButtonSound ();



	}

	public void OnRespawnClick ()
	{
		MySoundManager.Instance.ButtonSound ();

        canvasforrcc_Demo.transform.GetComponent<RCC_Demo>().Spawn();
		

    }

	public void OnBrakeClick ()
	{

	}

	public void OnRaceClick ()
	{

       
    }

	public void OnReverseClick ()
	{

        
    }

	public void OnLeftClick ()
	{

		
    }

	public void OnRightClick ()
	{

       
    }

	/// <summary>
	/// islevelCompleted is static and outlives the scene, so it is cleared here to keep the next
	/// scene from reading a stale win.
	/// </summary>
	void OnDisable ()
	{
		GamePlayValues.islevelCompleted = false;
	}
    #endregion


    /// <summary>
    /// On click on rate us pop up panel
    /// </summary>
    #region bug fixing

    public void OnRateUsClickUINController()
    {
        PlayerPrefs.SetInt("RatingDoneByUser", 1);
        MySoundManager.Instance.ButtonSound();
        PlayerPrefs.SetInt("isRateUsDone", 1);
        // The panel is closed before the store link opens, in the same way as the "later" button.
        OnLaterClickUINController();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.kick.demolition.derby.car.rally.racing.extreme.driving");
    }

    public void OnLaterClickUINController()
    {
        RateUsPanel.SetActive(false);
    }

    #endregion
}
