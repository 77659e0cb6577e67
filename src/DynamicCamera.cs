using UnityEngine;
using System.Collections;

/// <summary>
/// Start fetches the Camera with GetComponent, so it must sit on this same object.
/// </summary>
[RequireComponent(typeof(Camera))]
public class DynamicCamera : MonoBehaviour
{
    [Header("Références")]
    [Tooltip("Glissez ici l'objet qui contient le script PlayerController")]
    public PlayerController playerController;
    [Tooltip("La cible que la caméra doit suivre (ex: le joueur ou un pivot)")]
    public Transform target;

    [Header("Distance (Vitesse)")]
    public float minDistance = 4f;
    public float maxDistance = 12f;
    public float maxPlayerSpeed = 20f;
    public float distanceLerpSpeed = 3f;
    public float heightOffset = 2f;

    [Header("Impression de Vitesse (QTE FOV)")]
    public float baseFOV = 60f;
    public float qteFOV = 85f;
    public float fovDuration = 1.5f;
    public float fovLerpSpeed = 8f;

    [Header("Mouvement de Caméra (Virages)")]
    public float maxTiltAngle = 8f;
    public float tiltLerpSpeed = 5f;
    [Tooltip("Nom de l'axe de rotation dans le Input Manager (ex: Horizontal)")]
    public string turnAxis = "Horizontal";

    [SerializeField]
    public ParticleSystem speedLineParticle;

    private Camera cam;
    private bool isQTEActive = false;
    private float currentDistance;
    private float currentTiltZ;

    private void Start()
    {
        cam = GetComponent<Camera>();
        cam.fieldOfView = baseFOV;
        currentDistance = minDistance;

        // Ensure particles are reset on start
        if (speedLineParticle != null)
        {
            var emission = speedLineParticle.emission;
            emission.rateOverTime = 0f;
            Debug.Log("Initial Particle Emission Rate: " + emission.rateOverTime.constant);
        }
    }

    /// <summary>
    /// Runs after every Update, so the player has already moved this frame before the camera
    /// follows.
    /// </summary>
    private void LateUpdate()
    {
        if (target == null || playerController == null) return;

        HandleDistanceAndFollow();
        HandleTilt();
        HandleNormalFOV();
    }

    private void HandleDistanceAndFollow()
    {
        // 1. Calcul de la distance en fonction de la vitesse du joueur
        float speedRatio = Mathf.Clamp01(playerController.currentSpeed / maxPlayerSpeed);
        // speedRatio is clamped to 0..1, so speeds above maxPlayerSpeed stay at maxDistance. With
        // the defaults, speed 10 gives 0.5 and a distance of 8.
        float targetDistance = Mathf.Lerp(minDistance, maxDistance, speedRatio);
        // This smoothing depends on frame rate. Each frame closes deltaTime * 3 of the gap, which
        // is about 5% at 60 fps.
        currentDistance = Mathf.Lerp(currentDistance, targetDistance, Time.deltaTime * distanceLerpSpeed);

        // 2. Positionnement fluide derrière le joueur
        Vector3 desiredPosition = target.position - (target.forward * currentDistance) + (Vector3.up * heightOffset);
        // Position eases at a fixed rate of 10 per second, on top of the separate distance easing,
        // so the two lags add up.
        transform.position = Vector3.Lerp(transform.position, desiredPosition, Time.deltaTime * 10f);

        // 3. Regarde pile le joueur
        transform.LookAt(target.position + Vector3.up * (heightOffset / 2f));

        // 4. Linéaire speed lines
        if (speedLineParticle != null && !isQTEActive)
        {
            var emission = speedLineParticle.emission;
            // Emission scales from 0 to 100 with speedRatio, except while a QTE routine drives it.
            // HandleNormalFOV runs after this in the same LateUpdate and reads this value.
            emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(0f, 100f, speedRatio));
            Debug.Log("HandleDistanceAndFollow Particle Emission Rate: " + emission.rateOverTime.constant);
        }
    }

    private void HandleTilt()
    {
        // Calcul de l'inclinaison latérale
        float targetTiltZ = -playerController.rotationInput * maxTiltAngle;
        Vector3 currentRotation = transform.localEulerAngles;
        // LookAt has just reset the roll, so the tilt eases from the value kept from the last frame.
        currentTiltZ = Mathf.LerpAngle(currentTiltZ, targetTiltZ, Time.deltaTime * tiltLerpSpeed);
        transform.localEulerAngles = new Vector3(currentRotation.x, currentRotation.y, currentTiltZ);
    }

    /// <summary>
    /// Eases back only while no QTE routine is running, because during one the routine drives the
    /// field of view.
    /// </summary>
    private void HandleNormalFOV()
    {
        // Retour doux au FOV normal si le QTE n'est plus actif
        if (!isQTEActive)
        {
            Debug.Log("HandleNormalFOV Returning to Base FOV: " + baseFOV);
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, baseFOV, Time.deltaTime * fovLerpSpeed);

            if (speedLineParticle != null)
            {
                var emission = speedLineParticle.emission;
                emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(emission.rateOverTime.constant, 0f, Time.deltaTime * 5f));
                Debug.Log("HandleNormalFOV Particle Emission Rate: " + emission.rateOverTime.constant);
            }

        }
    }

    /// <summary>
    /// Appelez cette fonction depuis votre script de jauge/boost quand le joueur réussit le QTE.
    /// </summary>
    public void TriggerQTESuccess()
    {
        // Each call starts a new routine. Overlapping routines share isQTEActive, so the first one
        // to finish clears it.
        StartCoroutine(QTESuccessRoutine());
        Debug.Log("QTE Success Triggered");
    }

    public IEnumerator QTESuccessRoutine()
    {
        isQTEActive = true;
        float timer = 0f;

        Debug.Log("QTESuccessRoutine Started");

        // Only a third of fovDuration is spent zooming in, 0.5 s with the default of 1.5 s. The
        // return to baseFOV happens afterwards in HandleNormalFOV.
        while (timer < fovDuration / 3)
        {

            if (speedLineParticle != null)
            {
                var emission = speedLineParticle.emission;
                emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(emission.rateOverTime.constant, 100f, Time.deltaTime * 5f));
                Debug.Log("QTESuccessRoutine Particle Emission Rate: " + emission.rateOverTime.constant);
            }

            // Effet choc : montée brutale et rapide du FOV
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, qteFOV, Time.deltaTime * (fovLerpSpeed * 2.5f));

            timer += Time.deltaTime;
            yield return null;
        }
        isQTEActive = false;
    }
}
