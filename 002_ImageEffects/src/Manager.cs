/*
 * Cycles the main camera through three vehicle views, switching every five seconds after a
 * one-second start. Each switch schedules the next through Invoke, and Update follows whichever
 * index is current.
 */
using UnityEngine;

public class Manager : MonoBehaviour {


private	int cam_index;

	
	public GameObject[] vehicle_array;
	
	public GameObject[] CameraLocations;
	
	public Camera MainCamera;
	
	public float timesec;




	// Use this for initialization
	void Start () {


		Invoke ("ChangeCamera0", 1.0f);



	}
	
	// Update is called once per frame
	void Update () {

		// cam_index starts at 0, so index 0 is used before the first switch.
		MainCamera.transform.LookAt (vehicle_array [cam_index].transform);
		MainCamera.transform.position = Vector3.MoveTowards (MainCamera.transform.position, CameraLocations [cam_index].transform.position, timesec * Time.deltaTime);







	}



	void ChangeCamera0(){

		cam_index = 0;

		Invoke("ChangeCamera1",5.0f);


	}

	void ChangeCamera1(){

		cam_index = 1;

		
		Invoke("ChangeCamera2",5.0f);

	}

	void ChangeCamera2(){

		cam_index = 2;

		
		Invoke("ChangeCamera0",5.0f);

	}
	
	void ChangeCamera3(){


		cam_index = 3;

		Invoke("ChangeCamera0",5.0f);


	}
}
