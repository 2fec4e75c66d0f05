using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// this script controls the buttons of Level selection scene, when we click the levels and buttons of this scene
///  this script play the relevant sound and load the relevant scene.
/// </summary>
public class UILevelSelection : MonoBehaviour
{
    AndroidJavaObject currentActivity;
	public GameObject levelsSelection;
	public int totalLevels;
	int unLockedLevels;
	int levelNo;
	public bool isLevelClicked;


	public GameObject loadingScreen;


	public Image[] levelCircles;
	int oldLevel = -1;


    public GameObject locked_Panel;

    #region Unity CallBacks

    void Start ()
	{
        MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        // A missing key reads as 0, so a first run is seeded with one unlocked level before the
        // value is read again.
        unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");
        if (unLockedLevels == 0)
        {
            PlayerPrefs.SetInt("unlockedLevels", 1);
        }
        unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");
        // levelNumber is reset to 1 each time this scene opens, so pressing Next without a click
        // plays level 1.
        PlayerPrefs.SetInt("levelNumber", 1);
        isLevelClicked = true;
        // The loop starts at 1 because child 0 is level 1, which stays open; children below
        // unLockedLevels lose their "Lock" object.
        for (int i = 1; i < unLockedLevels; i++) 
		{
			levelsSelection.transform.GetChild (i).FindChild ("Lock").gameObject.SetActive (false);
		}
	}

    #endregion

    #region On Button Click Methods

    /// <summary>
    /// Called when a level is clicked, this method set the value for each level, when the level is clicked
    /// this method play the audio clip 
    /// </summary>
    /// <param name="levelNo"></param>
    public void OnLevelClick (int levelNo)
	{
        MySoundManager.Instance.ButtonSound();

        /// <summary>
        /// Thid for Loop remove all the images i.e background images are removed.
        /// </summary>
        foreach (Image img in levelCircles) 
		{
			img.gameObject.SetActive (false);
			// isLevelClicked is cleared on every click and set again only for an unlocked level,
			// so Next then shows the locked panel.
			isLevelClicked = false;

		}
        


        /// <summary>
        ///  Here we select the image of the clicked image.
        /// </summary>
		levelsSelection.transform.GetChild (levelNo - 1).FindChild ("Selected").gameObject.SetActive (true);

        // The previous level's "Selected" marker is hidden only when a different level is clicked;
        // clicking the same level again keeps it shown.
        if (oldLevel == -1 || oldLevel != levelNo)
        {
            if (oldLevel > -1)
            {
                levelsSelection.transform.GetChild(oldLevel - 1).FindChild("Selected").gameObject.SetActive(false);
            }
            oldLevel = levelNo;
        }

        // Only an unlocked level is written to levelNumber, so a locked click leaves the earlier
        // choice in place.
        if (levelNo <= unLockedLevels)
        {
            isLevelClicked = true;
            PlayerPrefs.SetInt("levelNumber", levelNo);

        }
    }


	/// <summary>
    /// Loads the objective scene when an unlocked level is selected, otherwise shows the locked panel.
    /// </summary>

	public void OnNextClick ()
	{

        MySoundManager.Instance.ButtonSound();
        if (isLevelClicked) {
            // The flag is cleared before loading so a second press during the load does not queue
            // another load.
            isLevelClicked = false;
            Application.LoadLevel("Objective Scene");
        }
        else {
              locked_Panel.SetActive(true);
             
        }
	}

	/// <summary>
    /// Goes back to the item selection scene.
    /// </summary>

	public void OnBackClick ()
	{
        MySoundManager.Instance.ButtonSound();
        Application.LoadLevel("UIItemSelection");
	}
    #endregion

    #region Other Methods
    /// <summary>
    /// Called when a image is clicked we set the url of the game in playstore that is top free game.
    /// </summary>
    /// <param name="iconNo"></param>
    public void OnImageClicked(int iconNo)
    {
        MySoundManager.Instance.ButtonSound();
        if (iconNo == 1)
        {
            Application.OpenURL("market://details?id=com.example.game.one");
        }
        else if (iconNo==2)
        {
            Application.OpenURL("market://details?id=com.example.game.two");
        }
        else if (iconNo == 3)
        {
            Application.OpenURL("market://details?id=com.example.game.three");
        }
        else if (iconNo == 4)
        {
            Application.OpenURL("market://details?id=com.example.game.four");
        }
        else if (iconNo == 5)
        {
            Application.OpenURL("market://details?id=com.example.game.five");
        }
	}

    public void MyShowToastMethod()
    {
        showToastOnUiThread("Your Balance is Insufficient");
    }

	#region Android Toast Method

    string toastString;

    /// <summary>
    /// this method show the taost 
    /// </summary>
    /// <param name="toastString"></param>

    private void showToastOnUiThread(string toastString)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");  //Current Activity
        this.toastString = toastString;
        // Android toasts must be created on the UI thread, so the text is kept in a field and
        // showToast runs through runOnUiThread.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
    }

    private void showToast()
    {

        Debug.Log("Running on UI thread");

        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
    }
	#endregion
    
	#endregion

	/// <summary>
	/// The OK button of the locked panel closes it.
	/// </summary>
	public void OkButtonOfLockedPanel(){
		locked_Panel.SetActive (false);
	}

}
