/*
 * Each frame sets the dust emission rate from the player's speed: 10 above 40, and 1 for any
 * positive speed up to 40.
 */
using UnityEngine;

public class DustRun : MonoBehaviour
{

    public PlayerController playerController;
    [SerializeField] public ParticleSystem dustParticle;



    private void Update()
    {
        DustMaj();
    }
    private void DustMaj()
    {
        // At zero speed nothing is written, so the last rate stays in place.
        if (playerController.currentSpeed > 0)
        {
            Debug.Log(dustParticle.emissionRate);
            if (playerController.currentSpeed > 40)
            {
                dustParticle.emissionRate = 10f;
            }
            else
            {
                dustParticle.emissionRate = 1f;
            }
        }
    }
}
