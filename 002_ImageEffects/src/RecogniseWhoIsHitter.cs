/*
 * Marks the parent vehicle as the hitter when an AI or SimpleAI collider enters this trigger.
 */
using UnityEngine;

public class RecogniseWhoIsHitter : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		
		
	
		
		if (other.transform.tag == "AI" || other.transform.tag == "SimpleAI") 
		{			
			transform.GetComponentInParent<PartsSeparation> ().isRecognisedForHitter = true;
			
		}
		
		
	}


}
