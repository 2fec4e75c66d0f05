/*
 * Lets only one group of AI cars drive at a time: when the player enters this trigger, its own
 * object name picks which group gets control. A trigger named "Phase 1" gives control to the first
 * group and takes it from the second. A trigger named "Phase 2" does the reverse. Start takes
 * control from the second group at load. The two WaitAndActivate methods instead switch on the car
 * and AI controller components from the fourth car of each group onward.
 */
using UnityEngine;

public class AISwichHandling : MonoBehaviour
{
    public GameObject[] ai_array_phase1;
    public GameObject[] ai_array_phase2;
    public string phase_name;
    public string to_disable;

    // Start is called before the first frame update
    void Start()
    {
        // Second-group cars cannot drive until the player reaches the "Phase 2" trigger.
        for (int i = 0; i < ai_array_phase2.Length; i++)
        {
            ai_array_phase2[i].transform.GetComponent<RCC_CarControllerV3>().canControl = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged "Player" switch phases; every other collider is ignored.
        if(other.transform.tag == "Player")
        {
            // The branch depends on this trigger's own GameObject name, so a trigger with any
            // other name does nothing.
            if(transform.name == "Phase 1")
            {
                // Control is taken from the other group before it is given to this one, so only
                // one group drives at a time.
                for (int i = 0; i < ai_array_phase2.Length; i++)
                {
                    ai_array_phase2[i].transform.GetComponent<RCC_CarControllerV3>().canControl = false;
                }
                for (int i = 0; i < ai_array_phase1.Length; i++)
                {
                    ai_array_phase1[i].transform.GetComponent<RCC_CarControllerV3>().canControl = true;
                }
            }
            else if(transform.name == "Phase 2")
            {
                for (int i = 0; i < ai_array_phase1.Length; i++)
                {
                    ai_array_phase1[i].transform.GetComponent<RCC_CarControllerV3>().canControl = false;
                }
                for (int i = 0; i < ai_array_phase2.Length; i++)
                {
                    ai_array_phase2[i].transform.GetComponent<RCC_CarControllerV3>().canControl = true;
                }
            }
        }              
    }

    void WaitAndActivate1()
    {                
        // Indices 0–2 are skipped, so the first three cars are left as they are; with three or
        // fewer cars the loop does nothing.
        for (int i = 3; i < ai_array_phase1.Length; i++)
        {
                ai_array_phase1[i].transform.GetComponent<RCC_CarControllerV3>().enabled = true;
                ai_array_phase1[i].transform.GetComponent<RCC_AICarController>().enabled = true;
        }
    }

    void WaitAndActivate2()
    {
        // Same as the first group: cars from index 3 onward are enabled, and indices 0–2 are
        // untouched.
        for (int i = 3; i < ai_array_phase2.Length; i++)
        {
            ai_array_phase2[i].transform.GetComponent<RCC_CarControllerV3>().enabled = true;
            ai_array_phase2[i].transform.GetComponent<RCC_AICarController>().enabled = true;
        }
    }

}
