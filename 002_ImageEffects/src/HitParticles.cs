/*
 * Spawns the hit_particles prefab at every contact point of each collision this object enters, and
 * destroys each spawned copy two seconds later.
 */
#region Namespaces



using UnityEngine;

#endregion



public class HitParticles : MonoBehaviour
{

    #region Variables

    public GameObject hit_particles;

    #endregion



    #region Builtin Methods    

    void OnCollisionEnter(Collision col)
    {

        foreach (ContactPoint contact in col.contacts)
        {

            GameObject hit_particleObj = Instantiate(hit_particles, contact.point, Quaternion.identity);

            Destroy(hit_particleObj, 2f);

        }

    }

    #endregion

}
