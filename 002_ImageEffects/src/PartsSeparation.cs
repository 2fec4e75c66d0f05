/*
 * Handles damage when a player vehicle and an AI vehicle collide. If this vehicle was flagged as
 * the hitter, the other car loses 0.4 health, and a destroyed AI pays 2000 level cash. Otherwise,
 * when the other car is the player, it loses 0.03 health, and an empty bar fails the level. A
 * two-second coroutine gates health changes, and at most every five seconds a random part breaks
 * off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PartsSeparation : MonoBehaviour {

		
	public  GameObject door_left;
	public  GameObject door_right;
	public	GameObject bonut;
	public GameObject front_grill;
	public GameObject skull; 
	public  GameObject drum1;
	public  GameObject drum2;

	/// <summary>
	/// Time after which the next part may break off; starting at 0 lets the first collision
	/// qualify.
	/// </summary>
	float nextPartSeparate = 0.0f;
	
	
	public  Image healthbar;

	bool isAllowedHealthChange1 = true;

	/// <summary>
	/// Set by RecogniseWhoIsHitter when an AI enters this vehicle's trigger, and cleared when it is
	/// used.
	/// </summary>
	public bool isRecognisedForHitter = false;
	



		/// <summary>
		/// One flag per part, so each part is detached at most once.
		/// </summary>
		bool left_door_rigidbody = true;
		bool right_door_rigidbody = true;
		bool skull_rigidbody = true;
		bool bonut_rigidbody = true;
		bool front_grill_rigidbody = true;
		bool drum1_rigidbody = true;
		bool drum2_rigidbody = true;

	void OnCollisionEnter(Collision col)
	{
		
		
		
		if ((transform.tag == "Player" && col.transform.tag == "AI" )|| (transform.tag == "AI" && col.transform.tag == "Player" )||(transform.tag == "Player" && col.transform.tag == "SimpleAI" ) || (transform.tag == "SimpleAI" && col.transform.tag == "Player") )
			
		{
			
			if (healthbar && isAllowedHealthChange1 && isRecognisedForHitter) 
			{
				// Clearing the cooldown flag here also keeps the second branch below from running
				// on the same collision.
				isAllowedHealthChange1 = false;
				isRecognisedForHitter = false;
				
				if (col.transform.tag == "AI" || col.transform.tag == "SimpleAI" ) {
					
					// fillAmount is clamped to 0..1, so three hits empty a full bar: 1, 0.6, 0.2,
					// then 0.
					col.transform.GetComponentInParent<PartsSeparation> ().healthbar.fillAmount -= 0.4f;
					
					if (col.transform.GetComponentInParent<PartsSeparation> ().healthbar.fillAmount <= 0)
					{
										
	
						GameManager.Instance.levelCash += 2000;
						GameManager.Instance.DestroyVehicle(col.gameObject);

					
					}
				}



				StartCoroutine ("WaitAndActiveHealthVariable");
				
				
				
			}

			if (healthbar && isAllowedHealthChange1 && !isRecognisedForHitter) {
				isAllowedHealthChange1 = false;
				
				if (col.transform.tag == "Player") {
					
					// From full, the player's bar reaches 0 on about the 34th such hit, since 33
					// steps of 0.03 leave 0.01.
					col.transform.GetComponentInParent<PartsSeparation> ().healthbar.fillAmount -= 0.03f;
						
					if (col.transform.GetComponentInParent<PartsSeparation> ().healthbar.fillAmount <= 0) {


						Debug.Log ("Fail bcz Health Down");





						MySoundManager.Instance.LevelFailSound ();	


						// The penalty comes off the saved total, which can go below zero.
						PlayerPrefs.SetInt ("PlayerTotalCash" , PlayerPrefs.GetInt ("PlayerTotalCash") - 2000);

						if(GameManager.Instance.levelCash <= 0)
						{

							GameManager.Instance.levelCash = 0;

						}


						GamePlayValues.isLevelFailed =true;
					}
				}
				
				// StartCoroutine cannot run on an inactive object, so the cooldown restart is
				// skipped then.
				if (gameObject.activeSelf) {
					
					StartCoroutine ("WaitAndActiveHealthVariable");
				
				}
				}

			if (Time.time > nextPartSeparate) 
			{


				
				if(transform.tag =="Player")
				{
					

					
					// Each part event costs the player 100 level cash, kept at or above 0.
					GameManager.Instance.levelCash -= 100;

						if(GameManager.Instance.levelCash <=0)
						{
						
							GameManager.Instance.levelCash=0;
							
						}					

				}

				

				
				// The next part event waits 5 seconds from this one.
				nextPartSeparate = Time.time + 5;
				
				
				
				// Random.Range with ints excludes the upper bound, giving 0 to 6, one case per
				// part. Picking a part that is already detached does nothing but still starts the
				// five-second wait.
				switch (Random.Range (0, 7)) 
				{
					
					
				case 0:
					
					
					if (left_door_rigidbody) 
						{

							

							left_door_rigidbody = false;
							// A new Rigidbody and no parent let physics drop the part away from
							// the vehicle.
							door_left.AddComponent<Rigidbody> ();
							door_left.transform.parent = null;
						}
					
					break;
					
					
				case 1:
					
										if (right_door_rigidbody)
					{
							
							
							right_door_rigidbody = false;
							door_right.AddComponent<Rigidbody> ();
							door_right.transform.parent = null;
						}
					
					break;
					
					
					
				case 2:
					
				
						
						if (bonut_rigidbody) 
					{

						

							bonut_rigidbody = false;
							bonut.AddComponent<Rigidbody> ();
							bonut.transform.parent = null;
						}
					
					break;
					
				case 3:
					
				

						if (front_grill_rigidbody) 
						{

				
							front_grill_rigidbody = false;
							front_grill.AddComponent<Rigidbody> ();
							front_grill.transform.parent = null;
						}
					

					
				
						
						break;

			
							
							
						case 4:
							
							// These three parts may be unassigned, so they are null-checked first.
							if(skull)
						{

							if (skull_rigidbody) 
								{
								
					
									skull_rigidbody = false;
									skull.AddComponent<Rigidbody> ();
									skull.transform.parent = null;
								}
							}	
							
							break;

						case 5:
							
							if(drum1)
						{

							if (drum1_rigidbody)
							{

			
								drum1_rigidbody = false;
								drum1.AddComponent<Rigidbody> ();
								drum1.transform.parent = null;
							}
						}			

							break;
							

						case 6:
							
							if(drum2)
						{

		
			

							if (drum2_rigidbody) 
							{

								drum2_rigidbody = false;
								drum2.AddComponent<Rigidbody> ();
								drum2.transform.parent = null;
							}
						}

						break;

				}



				
			}
			
			
			
			}
		
		}

	IEnumerator WaitAndActiveHealthVariable() 
	{
		
		// Health can change again two seconds after a hit.
		yield return new WaitForSeconds (2);		
				
				
		isAllowedHealthChange1 = true;
		
		
	}







	}
