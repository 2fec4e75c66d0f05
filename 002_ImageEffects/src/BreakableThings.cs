/*
 * Breaks a crate when a collider tagged "Player" enters its trigger. It strips the crate's
 * physics, hides the "Parts" child and starts a coroutine that shows the "Frag" child. The
 * coroutine also raises the shared GameManager crate count, its label and the level cash, then
 * destroys the crate after a delay. On the tenth crate in level 1, a delayed call marks the level
 * complete and pays a bonus into the saved total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BreakableThings : MonoBehaviour
{
	public Transform fragments;
	public ParticleSystem breakParticles;
	private Transform fragmentd;
	private bool broken;

	public float waitForRemoveCollider=1f;
	public float waitForRemoveRigid = 10f;
	private float waitForDestroy=8.5f;
	private float explosiveForce = 20f;
	private float explosiveForce2 = 10f;
	private int i = 0;

	public float durability=0.2f;
	public void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.CompareTag ("Player")) {
			triggerBreak ();
		}
	}

    public void triggerBreak()
    {
        // Removing the collider first stops further Player contacts from reaching OnTriggerEnter.
        Destroy(transform.GetComponent<Collider>());
        Destroy(transform.GetComponent<Rigidbody>());
        transform.FindChild("Parts").gameObject.SetActive(false);
        StartCoroutine(breakObject());
    }

    public IEnumerator breakObject()
    {

        if (!broken)
        {
            Transform frags = this.transform.FindChild("Frag");
            frags.gameObject.SetActive(true);
            GameManager.Instance.box_count++;
            GameManager.Instance.level_box_count.text = GameManager.Instance.box_count.ToString();
            // Each crate adds 1000, so ten crates give 10000.
            GameManager.Instance.levelCash += 1000;
            // The tenth crate schedules completion, two seconds later on this crate's object.
            if (GameManager.Instance.box_count == 10)
            {
                if (PlayerPrefs.GetInt("levelNumber") == 1)
                {
                    Invoke("Level1Complete", 2f);
                }
            }

            // The 8.5 second wait outlasts the 2 second Invoke, so completion runs before the
            // crate is destroyed.
            yield return new WaitForSeconds(waitForDestroy);
            Destroy(transform.gameObject);
        }
    }

    IEnumerator WaitAndActiveHitText()
    {
        
        yield return new WaitForSeconds(3.0f);
        
    }
    private void DestroyParts()
    {
        Destroy(transform.gameObject);
    }

    void Level1Complete()
    {
        MySoundManager.Instance.LevelCompleteSound();
        // A missing key reads as 0, so the first completion stores 5000.
        PlayerPrefs.SetInt("PlayerTotalCash", PlayerPrefs.GetInt("PlayerTotalCash") + 5000);
        GameManager.Instance.box_count = 0;
        GamePlayValues.islevelCompleted = true;
    }
}
