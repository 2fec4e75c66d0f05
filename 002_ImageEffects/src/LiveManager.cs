/*
 * Keeps the selected vehicle index in a lazily created singleton. Each frame it aims the main
 * camera at that vehicle while sliding the camera toward the matching location; the arrow methods
 * step the index within 0 to 3 and activate the vehicle there.
 */
using UnityEngine;

public class LiveManager : MonoBehaviour {
	
	public GameObject[] vehicle_array;

	public GameObject[] CameraLocations;

	public Camera MainCamera;

	public float timesec;

	public int vehicle_index ;

	private int temp_index;
	
	private static LiveManager _instance;
	
	public static LiveManager Instance
	{
		get
		{
			// AddComponent runs Awake at once, which stores the new component in _instance, so the
			// getter returns it.
			if(_instance == null)
			{
				GameObject g = new GameObject("GameManager");
				g.AddComponent<LiveManager>();
			}
			
			return _instance;
		}
	}

	void Awake(){
		_instance = this;

	}


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if (vehicle_index < 4 && vehicle_index >=0) {
						MainCamera.transform.LookAt (vehicle_array [vehicle_index].transform);
						// MoveTowards moves at most timesec * deltaTime per frame, so timesec is a
						// speed in units per second.
						MainCamera.transform.position = Vector3.MoveTowards (MainCamera.transform.position, CameraLocations [vehicle_index].transform.position, timesec * Time.deltaTime);
				} 
	}
	
	public void NextNutton(){

		vehicle_index ++;

		
		if(vehicle_index >3){
			vehicle_index=3;
		}
		if (vehicle_index < vehicle_array.Length) {


			Debug.Log("Index For:"+vehicle_index);


			vehicle_array[vehicle_index].SetActive(true);


			
		}




		
	}
	
	public void PreviousNutton(){

		vehicle_index --;
		
		if (vehicle_index < 0) {
			vehicle_index =0;		
		}

		
		
		if (vehicle_index >= 0) {
			
			Debug.Log("Index Back:"+vehicle_index);
		
			if(vehicle_index==3){


				vehicle_array[vehicle_index].SetActive(true);
			}
			else{

				vehicle_array[vehicle_index].SetActive(true);
			}
			vehicle_array[vehicle_index].SetActive(true);

			

		}

		


	}


}
