/*
 * Shows the current level's objective one letter at a time, then loads the driving scene. Awake
 * reads the stored level number, caps it at 5 and picks one of five objective texts. Start runs a
 * coroutine that adds one character every 0.1 seconds and plays a sound for each. SkipClick shows
 * the whole text at once, and CrossButton loads the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// This class is for showing tutorial in sepereate scene.
/// </summary>
public class _Objective : MonoBehaviour
{
	public Text TutorialText;
	public GameObject skipButton;
	public GameObject crossButton;
	bool skip;
	public AudioSource source;
	public AudioClip letter;
	string ObjectiveText1;
	int level;
	public GameObject loadingScreen;

	#region Unity CallBacks

	void Awake ()
	{
		Time.timeScale = 1;
		level = PlayerPrefs.GetInt ("levelNumber");
Debug.Log("levelNumber in _Objr=ective : " + level);
		if(level>=5)
		{
			level = 5;
		}
		// Capping and then subtracting one maps levels 1 to 5 onto indices 0 to 4, so a stored 7
		// becomes 5 and then index 4.
		level--;

		if (level == 0) {
			ObjectiveText1 = "Break 10 Boxes.";
		} else if (level == 1) {
			ObjectiveText1 = "Break 5 boxes and destroy 2 vehicles.";
		} else if (level == 2) {
			ObjectiveText1 = "Break 5 boxes and score 500 airtime.";
		} else if (level == 3) {
			ObjectiveText1 = "Score 1000 drift points.";
		} else if (level == 4) {
			ObjectiveText1 = "Score 500 airtime, break 5 boxes and destroy 2 vehicle.";
		}			
	}

	// Use this for initialization
	void Start ()
	{
		skip = false;
		StartCoroutine (waitForNext ());
	}

	// Update is called once per frame
	void Update ()
	{
	}
	#endregion

	#region OnCallback Methods

	IEnumerator waitForNext ()
	{
		int length = ObjectiveText1.Length;
		// The skip flag is checked on each pass. After SkipClick the loop stops at its next resume
		// and adds no letters after the full text.
		for (int x = 0; x < length && skip == false; x++) {
			source.PlayOneShot (letter);
			TutorialText.text += ObjectiveText1 [x];
			yield return new WaitForSeconds (0.1f);
		}
		crossButton.SetActive (true);
		skipButton.SetActive (false);
		yield return new WaitForSeconds (1f);
	}

	public void SkipClick ()
	{
		TutorialText.text = string.Empty;
		skipButton.SetActive (false);
		crossButton.SetActive (true);
		skip = true;
		TutorialText.text = ObjectiveText1;
	}

	public void CrossButton ()
	{
		Time.timeScale = 1;
		transform.GetChild (0).gameObject.SetActive (false);
		SceneManager.LoadScene ("RCC City");
	}

	#endregion
}
