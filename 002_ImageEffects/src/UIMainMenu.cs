using UnityEngine;
using IAB;

/// <summary>
/// This script will do all the buttons and the feature sound that this main menu contains.
/// when the relevant buttons will be clicked the relevant fucntoin and the relevant sound 
/// will be played by this script.
/// </summary>
public class UIMainMenu : MonoBehaviour {

    public GameObject exitPanel;
    public GameObject rateUsPanel;
    public GameObject gamePanel;
    public GameObject rmoveAdbtn;
	// Use this for initialization
	void Start ()
    {
        // A stored value of 1 means the remove-ads purchase was made, so its button is hidden.
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1)
        {
            rmoveAdbtn.SetActive(false);
        }
        // The interstitial is loaded here and shown later from the exit paths and from the level
        // selection scene.
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // GetKeyDown is true only on the frame Escape is pressed, so a held key shows the ad once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gamePanel.SetActive(false);
            exitPanel.SetActive(true);
            MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        }

	}

    
	public void OnPlayClick ()
    {
        MySoundManager.Instance.ButtonSound();
		Application.LoadLevel("UIItemSelection");
	}


	public void OnMoreGamesClick ()
	{
        
		MySoundManager.Instance.ButtonSound();
        Application.OpenURL("https://games.example/more");
	}

	public void OnRateUsClick ()
	{
        MySoundManager.Instance.ButtonSound();
        // This key differs from "RatingDoneByUser", which is the one that hides the prompt after a
        // completed level.
        PlayerPrefs.SetInt("isRateUsDone", 1);

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.kick.impossible.car.smash.derby");
	}

	public void OnExitClick ()
	{
        MySoundManager.Instance.ButtonSound();
        gamePanel.SetActive(false);
        exitPanel.SetActive(true);
        MoPubAds.showAd(MoPubAds._interstitialOnStartId);
	}

    public void OnNoClick()
    {
        MySoundManager.Instance.ButtonSound();
        exitPanel.SetActive(false);
        gamePanel.SetActive(true);
    }

    public void OnYesClick()
    {
        MySoundManager.Instance.ButtonSound();
        Application.Quit();
    }


    public void RemoveAds()
    {
        IAPPlugin.BuyProduct("com.ralnetro.removeads");
    }

    public void ReStore()
    {
        IAPPlugin.RestorePurchases();
    }


}
