/*
 * Holds the balance meter the player spends while rolling as a ball, and copies it to an optional
 * UI slider. Awake fills it to maxBalance. Each Update drains it while PlayerController is in ball
 * mode with sprint held, and forces an exit from ball mode when it empties. Otherwise it refills
 * passively while sprint is released. RechargeBalance adds a fixed amount when called.
 */
using UnityEngine;
using UnityEngine.UI;   // IMPORTANT pour le slider

public class Gauge : MonoBehaviour
{
    [SerializeField] public float balanceRechargeAmount = 40f;

    [SerializeField] public float maxBalance = 100f;
    [SerializeField] public float balanceDrainSpeed = 10f;
    [SerializeField] public float balancePassiveRechargeSpeed = 15f;
    [Header("Équilibre")]
    public float currentBalance;


    [SerializeField] public Slider balanceSlider;

    /// <summary>
    /// Fetched from the same GameObject in Awake and read every frame by HandleBalance without a
    /// null check.
    /// </summary>
    private PlayerController playerController;

    public void Awake()
    {
        playerController = GetComponent<PlayerController>();
        currentBalance = maxBalance;

        if (balanceSlider != null)
        {
            balanceSlider.maxValue = maxBalance;
            balanceSlider.value = currentBalance;
        }
    }

    public void Update()
    {
        HandleBalance();
    }


    public void RechargeBalance()
    {
        currentBalance += balanceRechargeAmount;
        // Clamped to 0..maxBalance, so with 90 of 100 a recharge of 40 stops at 100.
        currentBalance = Mathf.Clamp(currentBalance, 0f, maxBalance);
        UpdateBalanceUI();
    }

    public void UpdateBalanceUI()
    {
        if (balanceSlider != null)
        {
            balanceSlider.value = currentBalance;
        }
    }

    public void HandleBalance()
    {
        // Vidage de la balance en mode boule
        if (playerController.isBall && playerController.IsSprinting)
        {
            currentBalance -= balanceDrainSpeed * Time.deltaTime;
            currentBalance = Mathf.Clamp(currentBalance, 0f, maxBalance);
            UpdateBalanceUI();
            // Checked after clamping. ExitBallMode clears isBall, so the drain branch stops on
            // later frames, and PlayerController will not re-enter at zero balance.
            if (currentBalance <= 0f)
            {
                // Sortie de la boule
                playerController.ExitBallMode();
                Debug.Log("Jauge vide : sortie du mode boule.");
            }
            Debug.Log("Current Balance: " + currentBalance);
        }
        // Recharge passive
        else if (!playerController.IsSprinting && currentBalance < maxBalance)
        {
            // Refills only while sprint is released. Holding sprint outside ball mode neither
            // drains nor refills the meter.
            currentBalance += balancePassiveRechargeSpeed * Time.deltaTime;
            currentBalance = Mathf.Clamp(currentBalance, 0f, maxBalance);
            UpdateBalanceUI();
        }
    }
}
