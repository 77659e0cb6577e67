/*
 * Keeps a timed speed-boost flag: StartBoost sets it for boostDuration seconds, and each Update
 * counts down and clears it at zero.
 */
using UnityEngine;

public class Boost : MonoBehaviour

{
    [SerializeField] public float boostDuration = 2f;
    [SerializeField] public float boostMultiplier = 1.5f;
    [SerializeField] public float qteMinimumBalance;

    public bool speedBoostActive = false;
    public float boostTimer = 0f;

    public void HandleBoost()
    {
        if (!speedBoostActive)
            return;

        // Timer
        boostTimer -= Time.deltaTime;
        if (boostTimer <= 0f)
            speedBoostActive = false;
    }
    public void StartBoost()
    {
        speedBoostActive = true;
        // A call while the boost is running restarts the full duration instead of adding to it.
        boostTimer = boostDuration;
    }
    public void Update()
    {
        HandleBoost();
    }


}
