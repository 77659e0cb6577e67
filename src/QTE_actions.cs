using UnityEngine;
using UnityEngine.InputSystem;

public class QTE_actions : MonoBehaviour
{
    [SerializeField] public float qteDuration = 5f;

    [SerializeField] private GameObject startQTESprite;
    [SerializeField] private GameObject qteSuccessSprite;
    [SerializeField] private DynamicCamera dynamicCamera; // Référence à la caméra dynamique

    private bool qteActive = false;
    private float qteTimer = 0f;

    private int perfectQTECount;

    private bool IsSpacebar;

    private void Start()
    {
        // Both sprites must be assigned, because they are used here without null checks.
        startQTESprite.SetActive(false);
        qteSuccessSprite.SetActive(false);

        // Auto-assign if not manually linked in the Inspector
        if (dynamicCamera == null)
        {
            dynamicCamera = GetComponent<DynamicCamera>();
        }
    }

    private void Update()
    {
        HandleQTE();
    }

    private void OnQTE(InputValue value)
    {
        // isPressed stays true while the key is held, so holding it completes the next QTE at
        // once.
        IsSpacebar = value.isPressed;
        Debug.Log("Spacebar jump Input: " + IsSpacebar);

    }

    /// <summary>
    /// Runs every frame. A QTE starts when the balance is between 22 and 33 and none is running, so
    /// its timer runs from that start.
    /// </summary>
    private void HandleQTE()
    {
        // QTE en attente
        if (!qteActive && GetComponent<Gauge>().currentBalance < 33f && GetComponent<Gauge>().currentBalance > 22f)
        {
            StartQTE(); // QTE parfait possible uniquement entre 30 et 25
            Debug.Log("QTE parfait en attente !");
        }

        if (qteActive)
        {
            qteTimer -= Time.deltaTime;

            if (IsSpacebar)
            {
                SuccessQTE();
                Debug.Log("QTE effectué !");
            }

            if (qteTimer <= 0f)
            {
                FailQTE();
            }
        }
    }

    /// <summary>
    /// QTE apparaît quand la balance est entre 22 et 33
    /// et disparaît quand la balance est pleine
    /// </summary>
    private void StartQTE()
    {
        // A full gauge hides the prompt but leaves qteActive and the timer as they are.
        if (GetComponent<Gauge>().currentBalance >= GetComponent<Gauge>().maxBalance)
        {
            startQTESprite.SetActive(false);
            return;
        }
        qteActive = true;
        qteTimer = qteDuration;

        startQTESprite.SetActive(true);

        Debug.Log("QTE commencé ! Appuie sur X !");
    }

    private void SuccessQTE()
    {
        qteActive = false;

        // The 25..30 band is narrower than the 22..33 start window. A press outside it still
        // reaches the recharge, boost and camera calls below.
        if (GetComponent<Gauge>().currentBalance < 30f && GetComponent<Gauge>().currentBalance > 25f)
        {
            perfectQTECount++;
            // Raises the cap by 20 on each perfect QTE. The slider maxValue set in Gauge.Awake is
            // not updated here.
            GetComponent<Gauge>().maxBalance += 20f; // Add extra jauge
            qteSuccessSprite.SetActive(true);
            Debug.Log($"QTE parfait ! max balance = {GetComponent<Gauge>().maxBalance} et {perfectQTECount}");

        }

        else
        {
            FailQTE();
        }

        dynamicCamera.TriggerQTESuccess(); // Camera Sprint

        GetComponent<Gauge>().RechargeBalance();
        GetComponent<Boost>().StartBoost();           // Speed boost

        Debug.Log("QTE réussi ! BOOST !");
        startQTESprite.SetActive(false);
    }

    private void FailQTE()
    {
        qteActive = false;
        startQTESprite.SetActive(false);
        Debug.Log("QTE raté !");
    }
}
