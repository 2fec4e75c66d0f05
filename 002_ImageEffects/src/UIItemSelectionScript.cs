using UnityEngine;

/// <summary>
///this UIItemSelectionScript will help us to select and un select the item selected by the player 
///which intern load the different scene.
/// </summary>
public class UIItemSelectionScript : MonoBehaviour
{
	public GameObject[] goItemSelection;
	int startCounter;
	int endCounter;

	// Use this for initialization
	void Start ()
	{
		// endCounter is the array length, so the forward step stops at the last index and never
		// runs past the end of goItemSelection.
		endCounter = goItemSelection.Length;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnSelectClick ()
	{
		Application.LoadLevel("LevelSelectionScene");
	}

	public void OnBackClick ()
	{
		Application.LoadLevel("UIMainMenu");
	}

	public void OnForwardClick ()
	{
		// Only one item is active at a time: the current one is hidden before the index moves and
		// the new one is shown after it.
		if (startCounter < endCounter - 1) {
			
			goItemSelection [startCounter].SetActive (false);
			startCounter += 1;
			goItemSelection [startCounter].SetActive (true);
		}
	}

	public void OnPreviousClick ()
	{
		if (startCounter > 0) {
			
			goItemSelection [startCounter].SetActive (false);
			startCounter -= 1;
			goItemSelection [startCounter].SetActive (true);
		}
	}


}
