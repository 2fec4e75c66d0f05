using UnityEngine;
using System.Collections;

/// <summary>
/// After the splash screen the game loads the main menu scene.
/// </summary>
public class UISplashScreen : MonoBehaviour
{

	void Awake ()
	{
	}

	void Start ()
	{
		// The main menu loads after 2 seconds; WaitForSeconds uses scaled time and would not
		// finish while timeScale is 0.
		StartCoroutine (NextScene(2f));
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	IEnumerator NextScene (float waitTime)
	{
		Debug.Log ("I am in this method");
		yield return new WaitForSeconds (waitTime);
		Application.LoadLevel ("UIMainMenu");
	}

}
