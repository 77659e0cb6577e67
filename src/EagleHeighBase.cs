/*
 * Moves a chaser toward the object tagged Tatoo each frame and ends the run on contact. Start
 * caches that object's transform and hides the defeat canvas. Update first runs SpeedTest, which
 * lunges straight at the player at EagleSpike speed whenever the hero's currentSpeed is below
 * VitesseMin. It then glides toward a point above the player at the fixed Height and sets isAttack
 * on every listed animator while the chaser is above that height. Touching the player shows the
 * defeat canvas and sets time scale to zero, which stops all deltaTime-driven movement.
 */
using UnityEngine;

public class EagleHeighBase : MonoBehaviour
{
    public PlayerController MyHero;
    public float EagleSpeed = 4f;
    public float Height = 14f;
    Transform playerTransform;
    GameObject Tatoo;
    public GameObject DefeatCanva;

    public float VitesseMin;
    public float EagleSpike;
    float TatooSpeed;

    public Animator[] eagleAnimator;


    Vector3 Toward;

    void SpeedTest()
    {
        TatooSpeed = MyHero.currentSpeed;

        if(TatooSpeed < VitesseMin)
        {
            transform.position = Vector3.MoveTowards(transform.position, playerTransform.position, EagleSpike * Time.deltaTime);
        }

    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Tatoo"))
        {
            DefeatCanva.SetActive(true);
            Time.timeScale = 0f;
        }
    }
    void Start()
    {
        DefeatCanva.SetActive(false);
        Tatoo = GameObject.FindGameObjectWithTag("Tatoo");

        if(Tatoo != null)
        {
            playerTransform = Tatoo.transform;
        }

    }


    void Update()
    {
        SpeedTest();

        Toward = new Vector3(Tatoo.transform.position.x, Height, Tatoo.transform.position.z);

        if (playerTransform != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, Toward, EagleSpeed * Time.deltaTime);

            if(transform.position.y > Toward.y)
            {
                foreach(Animator anim in eagleAnimator)
                {
                    anim.SetBool("isAttack", true);
                }
                    
            }
            else
            {
                foreach (Animator anim in eagleAnimator)
                {
                    anim.SetBool("isAttack", false);
                }
            }
        }
    }
}
