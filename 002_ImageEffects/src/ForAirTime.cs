/*
 * Measures a vehicle's time in the air with two rays cast forward from castPoint and castPoint2,
 * each up to castRange. When the first ray finds nothing, GameManager starts the
 * "ForAirTimeCalculations" coroutine. When that ray hits "Track" again, the coroutine stops, the
 * live airtime is added to the total, and the display is reset. The second ray hitting "Track"
 * also ends the air period and sets upsidedown. That flag blocks a new air period until the first
 * ray lands on Track.
 */
using UnityEngine;

public class ForAirTime : MonoBehaviour
{
    public GameObject castPoint;
    public GameObject castPoint2;
    RaycastHit hit;
    RaycastHit hit2;
    public float castRange;
    public bool upsidedown;
    public bool forOneTime;
    public bool forSecTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 fwd = castPoint.transform.TransformDirection(Vector3.forward) * castRange;
        Vector3 fwd2 = castPoint2.transform.TransformDirection(Vector3.forward) * castRange;

        Debug.DrawRay(castPoint.transform.position, fwd, Color.red);
        Debug.DrawRay(castPoint2.transform.position, fwd2, Color.green);

        // forOneTime and forSecTime are always set together and mark an air period in progress.
        if (Physics.Raycast(castPoint.transform.position, fwd, out hit, castRange))
        {
            if (hit.transform.gameObject.tag == "Track" && forOneTime == true && forSecTime == true)
            {                                
                forSecTime = false;
                forOneTime = false;
                upsidedown = false;
                // Stopping by string name matches the string used to start the coroutine when the
                // air period began.
                GameManager.Instance.StopCoroutine("ForAirTimeCalculations");
                GameManager.Instance.AddLiveAirTimeToTotal();
                GameManager.Instance.liveAirTimeText.text = "0";   
            }
        }
        else if(forOneTime == false && upsidedown == false)
        {            
            // Any frame with no hit within castRange counts as leaving the ground, and the flags
            // keep the coroutine from restarting every frame.
            forSecTime = true;
            forOneTime = true;
            GameManager.Instance.StartCoroutine("ForAirTimeCalculations");
        }

        if (Physics.Raycast(castPoint2.transform.position, fwd2, out hit2, castRange))
        {            
            // Checking upsidedown first means the second ray adds airtime only once until the
            // first ray lands and clears the flag.
            if (hit2.transform.gameObject.tag == "Track" && upsidedown == false)
            {                
                upsidedown = true;
                GameManager.Instance.StopCoroutine("ForAirTimeCalculations");
                GameManager.Instance.AddLiveAirTimeToTotal();
                GameManager.Instance.liveAirTimeText.text = "0";                
            }
        }
    }
}
