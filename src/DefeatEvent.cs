using UnityEngine;

/// <summary>
/// Trigger zone that raises the speed the player must keep to stop the eagle closing in.
/// </summary>
public class DefeatEvent : MonoBehaviour
{
    public float EvolveMinSpeed = 5f;
    public EagleHeighBase Eagle;
   

    void OnTriggerEnter(Collider Player)
    {
        // The player object must carry the "Tatoo" tag.
        if (Player.CompareTag("Tatoo"))
        {
            // A higher VitesseMin means the eagle dives at higher player speeds.
            Eagle.VitesseMin = EvolveMinSpeed;
        }
    }

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
