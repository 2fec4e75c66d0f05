/*
 * Runs a vehicle shop screen. The shared LiveManager.Instance.vehicle_index picks the vehicle,
 * spec panel and price shown, and the same index drives LiveManager's camera. Cash and owned
 * vehicles are kept in PlayerPrefs, and a vehicle counts as owned when a car_<index> key exists. A
 * failed purchase shows an Android toast through the Java bridge.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemSelectionScript : MonoBehaviour {


	public Text your_Balnce;
	public Text car_price;


	public GameObject[] goItemSelection;	
	public GameObject[] Item_Spec_Panel;

	/// <summary>
	/// Prices by vehicle index, read with the same index as goItemSelection and Item_Spec_Panel, so
	/// entries line up by position; index 0 costs nothing.
	/// </summary>
	private int[] goItemSelectionPrice = new int[] {0, 10000, 20000, 30000 };

	private int endCounter;

	public GameObject Nobalance_Panel;
	public GameObject forwardButton;
	public GameObject previousButton;
	public GameObject buy_button;
	public GameObject select_button;



	private string toastString;
	private AndroidJavaObject currentActivity;

	
	/// <summary>
	/// Creates the saved balance key with 0 on first run.
	/// </summary>
	private void OnEnable(){
		
		if(!PlayerPrefs.HasKey("PlayerTotalCash")){
			
			PlayerPrefs.SetInt("PlayerTotalCash", 0);
		}

	}

	// Use this for initialization
	void Start () {

	
		endCounter = goItemSelection.Length;


		LiveManager.Instance.vehicle_index = 0;



	}

	
	// Update is called once per frame
	void Update () {
	



		// Zero and negative balances both display as "$00"; for example, a saved total of -2000
		// still shows $00.
		if(PlayerPrefs.GetInt ("PlayerTotalCash")<=0)
		{
			your_Balnce.text = "$00";
		}
		else{


			your_Balnce.text = "$"+PlayerPrefs.GetInt ("PlayerTotalCash").ToString();

		}



		// With four vehicles endCounter is 4, so the forward arrow hides at index 3 and the back
		// arrow hides at index 0.
		if (LiveManager.Instance.vehicle_index >= endCounter -1) 
		{
			forwardButton.SetActive(false);

		} else {

			forwardButton.SetActive(true);
		}
		
		if (LiveManager.Instance.vehicle_index <= 0) 
		{
			previousButton.SetActive(false);
		} else {
			previousButton.SetActive(true);
		}
		

	}
	
	
	
	public void OnSelectClick()
	{
		MySoundManager.Instance.ButtonSound();
		
		Application.LoadLevel("LevelSelectionScene");
		

		
		PlayerPrefs.SetInt("VehicleId",LiveManager.Instance.vehicle_index);
		
		
	}
	

	public void OnBuyClick()
	{
		MySoundManager.Instance.ButtonSound();
		int currentCashValue = 0;
		// Example: a balance of 25000 buying index 2 (price 20000) leaves 5000, swaps Buy for
		// Select and saves car_2 = 1. With 15000, nothing is charged and the toast appears
		// instead.
		if (PlayerPrefs.GetInt ("PlayerTotalCash") >= goItemSelectionPrice[LiveManager.Instance.vehicle_index])
		{
			currentCashValue = PlayerPrefs.GetInt("PlayerTotalCash") - goItemSelectionPrice[LiveManager.Instance.vehicle_index];
			PlayerPrefs.SetInt("PlayerTotalCash",currentCashValue);
			
			select_button.SetActive(true);
			buy_button.SetActive(false);

			PlayerPrefs.SetInt("car_" +LiveManager.Instance.vehicle_index ,1);
			
			
		} 
		
		else{

			MyShowToastMethod();
			
		}
		
		
	}

	IEnumerator showToastPanel()
	{
		yield return new WaitForSeconds(2.8f);
	
	}
	
	public void OnBackClick()
	{
		MySoundManager.Instance.ButtonSound();
		Application.LoadLevel("UIMainMenu");
		
	}	
	
	public void OnForwardClick()
	{
		MySoundManager.Instance.ButtonSound();
		// Steps forward only below the last index. The old spec panel is hidden, the new vehicle
		// and its panel are shown, and the price text is updated.
		if (LiveManager.Instance.vehicle_index < endCounter -1) 
		{
			
			Item_Spec_Panel[LiveManager.Instance.vehicle_index].SetActive(false);
			LiveManager.Instance.vehicle_index ++;
			goItemSelection[LiveManager.Instance.vehicle_index].SetActive(true);
			Item_Spec_Panel[LiveManager.Instance.vehicle_index].SetActive(true);
			
			//Show Cost Panel
			car_price.text = "$" + goItemSelectionPrice[LiveManager.Instance.vehicle_index].ToString ();
			
			//Show Buy Button
			
			if(LiveManager.Instance.vehicle_index != 0)
			{
				// A non-zero index defaults to Buy; the ownership check below can switch it back
				// to Select.
				select_button.SetActive(false);
				buy_button.SetActive(true);
			}
			
			
			//Checking For Already Purchase
			if(PlayerPrefs.HasKey("car_"+LiveManager.Instance.vehicle_index))
			{
				
				select_button.SetActive(true);
				buy_button.SetActive(false);
				
			}
			
		}
		
	}
	
	
	
	public void OnPreviousClick()
	{
		MySoundManager.Instance.ButtonSound();
		if (LiveManager.Instance.vehicle_index > 0) 
		{

			Item_Spec_Panel[LiveManager.Instance.vehicle_index].SetActive(false);
			LiveManager.Instance.vehicle_index --;

			goItemSelection[LiveManager.Instance.vehicle_index].SetActive(true);

			Item_Spec_Panel[LiveManager.Instance.vehicle_index].SetActive(true);
			

			
			//Show Cost Panel
			car_price.text = "$" + goItemSelectionPrice[LiveManager.Instance.vehicle_index].ToString ();
			
			//Show Buy Button

			if(LiveManager.Instance.vehicle_index != 0)
			{	
				select_button.SetActive(true);
				buy_button.SetActive(false);
				select_button.SetActive(false);
				buy_button.SetActive(true);
			}
			else{

				// Index 0 is free, so it shows Select.
				select_button.SetActive(true);
				buy_button.SetActive(false);
			}
			
			
			//Checking For Already Purchase
			if(PlayerPrefs.HasKey("car_"+LiveManager.Instance.vehicle_index))
			{
				
				select_button.SetActive(true);
				buy_button.SetActive(false);
				
			}
			
		}
		
	}


	///////////////////TOAST FOR IN SUFFICIENT CAR CASH //////////


	public void MyShowToastMethod(){

		showToastOnUiThread("Your Balance is Insufficient");
				
	}

	/// <summary>
	/// AndroidJavaRunnable takes no arguments, so the message is kept in toastString and the
	/// activity in currentActivity for showToast to read. Android shows toasts only from its UI
	/// thread, hence runOnUiThread.
	/// </summary>
	void showToastOnUiThread(string toastString) {
		
		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		this.toastString = toastString;
		currentActivity.Call( "runOnUiThread", new AndroidJavaRunnable( showToast ) );
	}

	void showToast(){
		Debug.Log( "Running on UI thread" );
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
		AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", 
		                                                              context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
		toast.Call("show");
	}


}
