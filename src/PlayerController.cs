/*
 * Moves a CharacterController player that either walks or rolls as a ball, with move and sprint
 * input arriving as Input System messages. Each Update runs three steps in order. HandleGravity
 * sets verticalVelocity. HandleMovement applies the walking or ball speed rules, turns the body
 * and makes one Move along its forward axis. HandleBallTransformation then switches mode from the
 * sprint state. Ball speed reacts to input, drag, and slope angle and direction taken from a
 * downward raycast. Its cap shrinks uphill and grows while a Boost is active, and the Gauge on the
 * same object controls entry into ball mode.
 */
using UnityEngine;
using UnityEngine.InputSystem;


[RequireComponent(typeof(CharacterController))]
public class PlayerController : MonoBehaviour
{
    [Header("Déplacement")]
    [SerializeField] public float walkSpeed = 4f;
    /// <summary>
    /// Turn rates are in degrees per second; ApplyTurn scales them by deltaTime.
    /// </summary>
    [SerializeField] public float rotationSpeed = 180f;

    [Header("Boule - Pentes")]
    [SerializeField] public float downhillAcceleration = 10f;
    [SerializeField] public float uphillDeceleration = 3f;
    /// <summary>
    /// Multiplier on ballMaxSpeed when climbing at maxSlopeAngle or steeper; 0.5 halves the cap
    /// there.
    /// </summary>
    [SerializeField] public float uphillMaxSpeedReduction = 0.5f;
    /// <summary>
    /// Divides the slope angle into the factor used for slope acceleration and the uphill cap. The
    /// acceleration factor is not clamped, so ground steeper than this gives a factor above 1.
    /// </summary>
    [SerializeField] public float maxSlopeAngle = 45f;

    [Header("Boule - Vitesse")]
    [SerializeField] public float ballStartSpeed = 5f;
    [SerializeField] public float ballAcceleration = 8f;
    [SerializeField] public float ballMaxSpeed = 20f;

    [Header("Boule - Inertie")]
    [SerializeField] public float ballDeceleration = 2f;
    [SerializeField] public float ballRotationSpeed = 120f;
    [SerializeField] public float ballDrag = 2f;
    [Tooltip("Vitesse de décroissance de l'inertie quand le joueur ne pousse plus l'input (en boule).")]
    [SerializeField] public float idleInputDeceleration = 6f;
    [Tooltip("Fraction de la vitesse conservée lors de la sortie du mode boule (0 = lose all, 1 = keep all).")]
    [SerializeField, Range(0f, 1f)] public float exitBallInertiaRetention = 0.2f;

    [Header("Physique")]
    [SerializeField] public float gravity = -20f;
    [SerializeField] public float groundStickForce = -2f;

    [Header("Turn / Inertie")]
    [Tooltip("Multiplicateur minimum appliqué à la rotation quand on va très vite (0..1).")]
    [SerializeField] public float minTurnMultiplier = 0.25f;
    [Tooltip("Temps (s) pour lisser la rotation (inertie).")]
    [SerializeField] public float turnSmoothTime = 0.12f;
    /// <summary>
    /// Current yaw rate in degrees per second, eased toward the target by SmoothDamp. yawSpeedRef
    /// is the velocity state SmoothDamp carries between calls, so it must persist from frame to
    /// frame.
    /// </summary>
    public float currentYawSpeed = 0f;
    public float yawSpeedRef = 0f;

    [Header("Références")]
    [SerializeField] public GameObject characterModel;

    [SerializeField] public GameObject ballModel;
    [SerializeField] public float jumpForce = 8f;

    [SerializeField] public Animator characterAnimator;

    /// <summary>
    /// Assigned in Awake from the required component, which replaces any value set in the
    /// Inspector.
    /// </summary>
    public CharacterController controller;

    /// <summary>
    /// Forward speed along transform.forward. Walking sets it to 0 or walkSpeed, and ball mode
    /// clamps it between 0 and the frame's cap.
    /// </summary>
    public float currentSpeed = 0f;
    /// <summary>
    /// Vertical speed for the next Move. Gravity adds to it in the air, and Jump overwrites it.
    /// </summary>
    public float verticalVelocity = 0f;
    public bool isBall = false;

    public Vector2 moveInput;
    /// <summary>
    /// Set only from Sprint input. Gauge reads it to drain or refill balance, and
    /// HandleBallTransformation reads it to enter or leave ball mode.
    /// </summary>
    public bool IsSprinting = false;

    /// <summary>
    /// Both are optional: a missing one only logs a warning in Awake, and every use here is
    /// null-checked.
    /// </summary>
    private Gauge gauge;
    private Boost boost;
    /// <summary>
    /// Copied from moveInput.x each frame in HandleMovement; DynamicCamera reads it for its roll
    /// tilt.
    /// </summary>
    public float rotationInput;

    /// <summary>
    /// Receives the Move action value as an Input System message. The vector is kept until the next
    /// message, so a held input keeps applying every frame.
    /// </summary>
    private void OnMove(InputValue value)
    {
        moveInput = value.Get<Vector2>();
        Debug.Log("Move Input: " + moveInput);
    }

    private void OnSprint(InputValue value)
    {
        IsSprinting = value.isPressed;
        Debug.Log("Sprint Input: " + IsSprinting);
    }


    /// <summary>
    /// Time of the last accepted jump; Jump(float) uses it for a 0.2 s cooldown.
    /// </summary>
    private float previousJump = 0f;

    public void Awake()
    {
        controller = GetComponent<CharacterController>();
        gauge = GetComponent<Gauge>();
        boost = GetComponent<Boost>();

        // Starts in walking form, with the character shown and the ball hidden, to match isBall
        // being false.
        if (characterModel != null)
            characterModel.SetActive(true);

        if (ballModel != null)
            ballModel.SetActive(false);

        if (gauge == null)
            Debug.LogWarning("PlayerController: pas de component Gauge trouvé sur le même GameObject.");
        if (boost == null)
            Debug.LogWarning("PlayerController: pas de component Boost trouvé sur le même GameObject.");
    }
    public void Update()
    {
        // Gravity runs before the Move so this frame's motion includes it. isGrounded reflects the
        // previous frame's Move.
        HandleGravity();
        HandleMovement();
        HandleBallTransformation();
    }


    /// <summary>
    /// Uses the serialized jumpForce with the same cooldown.
    /// </summary>
    public void Jump()
    {
        Jump(jumpForce);
    }


    public void Jump(float force)
    {
        // Jumps less than 0.2 s apart are ignored, so a trigger firing at 1.00 s and again at 1.15
        // s jumps once. There is no ground check here, so a jump is also accepted in the air.
        if (Time.time - previousJump > 0.2f)
        {
            previousJump = Time.time;
            // A positive value survives the next HandleGravity even when grounded, because that
            // step only resets downward velocity.
            verticalVelocity = force;
            Debug.Log("Jump Activated, verticalVelocity set to: " + verticalVelocity);


        }



    }

    public void HandleMovement()
    {
        // Input is in local space, with x turning and y moving forward. HandleGravity has already
        // set verticalVelocity, and the single Move at the end is driven by currentSpeed in both
        // modes.
        float forwardInput = moveInput.y;
        rotationInput = moveInput.x;

        if (!isBall && characterAnimator != null)
        {
            // The Walk flag is driven here only in walking mode; in ball mode, HandleBallMovement
            // clears it when the ball stops.
            characterAnimator.SetBool("Walk", forwardInput > 0.1f);
        }

        // Gestion de la vitesse de chaque modes
        if (isBall)
        {
            HandleBallMovement(forwardInput, rotationInput);
            Debug.Log("Current Speed: " + currentSpeed);
        }

        else
        {
            HandleWalking(forwardInput, rotationInput);

        }

        // Déplacement horizontal
        Vector3 forwardMove = transform.forward * currentSpeed;
        // Vertical speed replaces the y part of the forward vector, so any pitch in
        // transform.forward does not add vertical motion.
        forwardMove.y = verticalVelocity;

        // Move takes a displacement, so the per-second velocity is scaled by deltaTime.
        controller.Move(forwardMove * Time.deltaTime);
    }

    public void HandleWalking(float forwardInput, float rotationInput)
    {

        // Turning uses last frame's speed because currentSpeed is set after this call. At
        // walkSpeed the rate drops to minTurnMultiplier of rotationSpeed, so 180 × 0.25 = 45
        // degrees per second.
        ApplyTurn(rotationInput, rotationSpeed, walkSpeed);

        // Mouvement en marchant
        if (forwardInput > 0)
            currentSpeed = walkSpeed;
        else
            currentSpeed = 0f;
    }

    public void HandleBallMovement(float forwardInput, float rotationInput)
    {

        // Speed is normalized by ballMaxSpeed. At 10 of 20, SmoothStep gives 0.5, the multiplier
        // is Lerp(1, 0.25, 0.5) = 0.625, and the turn rate is 75 degrees per second with
        // ballRotationSpeed 120.
        ApplyTurn(rotationInput, ballRotationSpeed, ballMaxSpeed);
        // Pentes
        float slopeAngle = GetSlopeAngle();
        // Both slope queries cast the same ray and return 0 when airborne, so slope effects stop
        // in the air.
        float slopeDirection = GetSlopeDirection();

        // Accélération / Décélération de la boule
        if (IsSprinting && forwardInput > 0.1f)
        {
            // Acceleration needs both sprint and forward input. Sprint with no forward input still
            // drains the Gauge but goes to the idle branch below.
            currentSpeed += ballAcceleration * Time.deltaTime;
        }
        else if (forwardInput > 0.1f)
        {
            // Friction
            currentSpeed *= Mathf.Exp(-ballDrag * Time.deltaTime);
        }
        else
        {
            // Pas d'input: la boule ralentit progressivement vers 0 si le joueur ne pousse plus
            currentSpeed = Mathf.MoveTowards(currentSpeed, 0f, idleInputDeceleration * Time.deltaTime);
            // Idle braking is linear, then exponential. From 10 with deltaTime 0.02, MoveTowards
            // gives 9.88, and drag 2 multiplies by e^-0.04 ≈ 0.961, giving about 9.49.
            currentSpeed *= Mathf.Exp(-ballDrag * Time.deltaTime);

            // when nearly zero, stop running/walking animations
            if (currentSpeed < 0.01f)
            {
                // Snaps to zero below 0.01, because exponential decay alone never reaches zero.
                currentSpeed = 0f;
                if (characterAnimator != null)
                {
                    characterAnimator.SetBool("Run", false);
                    characterAnimator.SetBool("Walk", false);
                }
            }

        }

        // Accélération / Déccélération Pentes
        if (slopeAngle > 0.5f)
        {
            // The sign of the direction chooses the case. A direction exactly 0 changes nothing,
            // but one near 0 across the slope still adds or removes a little speed.
            if (slopeDirection < 0)
            {
                // Pente descendante
                float downhillFactor = slopeAngle / maxSlopeAngle;
                // With downhillAcceleration 10 on a 22.5 degree slope and maxSlopeAngle 45, the
                // factor is 0.5, so speed grows by 5 per second.
                currentSpeed += downhillAcceleration * downhillFactor * Time.deltaTime;
            }
            else if (slopeDirection > 0)
            {
                // Pente montante
                float uphillFactor = slopeAngle / maxSlopeAngle;
                currentSpeed -= uphillDeceleration * uphillFactor * Time.deltaTime;
            }
        }

        // Limite de vitesse maximale sur montée, + curve
        float effectiveMaxSpeed = ballMaxSpeed;

        // Unlike the acceleration block, this has no 0.5 degree threshold. Lerp clamps the factor,
        // so climbing 30 degrees gives Lerp(1, 0.5, 0.667) ≈ 0.667 and a cap of about 13.3 from
        // 20.
        if (slopeDirection > 0)
        {
            float uphillFactor = slopeAngle / maxSlopeAngle;
            float multiplier = Mathf.Lerp(1f, uphillMaxSpeedReduction, uphillFactor);
            effectiveMaxSpeed = ballMaxSpeed * multiplier;
        }

        // Boost
        if (boost != null && boost.speedBoostActive)
        {
            // Boost raises the cap, not the speed itself; acceleration or slopes still have to
            // reach it.
            effectiveMaxSpeed *= boost.boostMultiplier;
            if (characterAnimator != null)
            {
                characterAnimator.SetBool("Run", true);
            }
        }

        // A floor of 1 keeps the cap positive when ballMaxSpeed or uphillMaxSpeedReduction is set
        // very low.
        effectiveMaxSpeed = Mathf.Max(effectiveMaxSpeed, 1f);

        // Limiter la vitesse
        currentSpeed = Mathf.Clamp(currentSpeed, 0f, effectiveMaxSpeed);
    }

    // Virages
    public void ApplyTurn(float input, float baseRotationSpeed, float maxSpeedForNormalization)
    {
        // Réduction en fonction de la vitesse
        float speedFactor = (maxSpeedForNormalization <= 0f) ? 0f : Mathf.Clamp01(currentSpeed / maxSpeedForNormalization);
        // SmoothStep eases the speed factor, so the multiplier runs from 1 at standstill down to
        // minTurnMultiplier at or above the normalizing speed, changing gently near both ends.
        float multiplier = Mathf.Lerp(1f, minTurnMultiplier, Mathf.SmoothStep(0f, 1f, speedFactor));

        // Inertie de virage, + rotation speed plus grande
        float desiredRotation = input * baseRotationSpeed * multiplier;
        // SmoothDamp approaches the target rate over about turnSmoothTime, so rotation builds up
        // and coasts briefly after input is released.
        currentYawSpeed = Mathf.SmoothDamp(currentYawSpeed, desiredRotation, ref yawSpeedRef, turnSmoothTime);

        // Applique la rotation
        transform.Rotate(Vector3.up, currentYawSpeed * Time.deltaTime);
    }



    // Fonctions pentes
    public float GetSlopeAngle()
    {
        // Reads the grounded flag from the last Move, so airborne frames report flat ground.
        if (!controller.isGrounded) return 0f;

        RaycastHit hit;
        // The ray starts 0.2 above the pivot and reaches 2 down, so ground more than 1.8 below the
        // pivot is not found.
        if (Physics.Raycast(
            transform.position + Vector3.up * 0.2f,
            Vector3.down,
            out hit,
            2f))
        {
            // The angle between the surface normal and up is the slope angle: 0 on flat ground, 90
            // on a wall.
            return Vector3.Angle(hit.normal, Vector3.up);
        }

        return 0f;
    }

    /// <summary>
    /// The result lies in -1..1: negative when moving downhill, positive uphill, as
    /// HandleBallMovement reads it, and near 0 when moving across the slope. On flat ground the
    /// projection is zero, so it returns 0.
    /// </summary>
    public float GetSlopeDirection()
    {
        if (!controller.isGrounded) return 0f;

        RaycastHit hit;
        if (Physics.Raycast(
                transform.position + Vector3.up * 0.2f,
                Vector3.down,
                out hit,
                2f))
        {
            // Direction de la pente (descendante vers le bas)
            Vector3 slopeDir = Vector3.ProjectOnPlane(Vector3.down, hit.normal).normalized;

            // Produit scalaire avec la direction du joueur, négatif en descente
            return -Vector3.Dot(transform.forward, slopeDir);
        }

        return 0f;
    }

    // Transformation
    public void HandleBallTransformation()
    {
        // Entry needs sprint held, ball mode off and some balance left. With no Gauge component,
        // ball mode is never entered from here.
        if (IsSprinting && !isBall && gauge != null && gauge.currentBalance > 0f)
        {
            EnterBallMode();
        }
        else if (!IsSprinting && isBall)
        {
            if (characterAnimator != null)
            {
                characterAnimator.SetBool("Run", false);
            }
            ExitBallMode();
        }
    }

    public void EnterBallMode()
    {
        if (characterAnimator != null)
        {
            characterAnimator.SetBool("Run", true);
        }
        // Repeats the balance check so a direct call is also refused when the gauge is empty.
        if (gauge != null && gauge.currentBalance <= 0f)
            return;

        // Speed above ballStartSpeed is kept, so entering while walking at 4 starts the ball at 5.
        isBall = true;

        // La boule commence à une vitesse sinon elle ne bougera pas
        currentSpeed = Mathf.Max(currentSpeed, ballStartSpeed);
        if (characterModel != null)
            characterModel.SetActive(false);

        if (ballModel != null)
            ballModel.SetActive(true);
    }

    public void ExitBallMode()
    {
        // With retention 0.2, leaving the ball at speed 20 keeps 4.
        isBall = false;

        // Préserve une fraction de l'inertie en sortie de boule
        currentSpeed *= exitBallInertiaRetention;

        if (characterModel != null)
            characterModel.SetActive(true);
        if (ballModel != null)
            ballModel.SetActive(false);

        if (characterAnimator != null)
        {
            characterAnimator.SetBool("Run", false);
        }
    }

    // Gravité
    public void HandleGravity()
    {
        // When grounded and moving down, velocity is set to groundStickForce so the controller
        // keeps pressing into the ground. A positive value from Jump is left alone, so the jump
        // can lift off.
        if (controller.isGrounded)
        {
            if (verticalVelocity < 0)
            {
                // Collage au sol
                verticalVelocity = groundStickForce;
            }
        }
        else
        {
            // Application de la gravité
            verticalVelocity += gravity * Time.deltaTime;
        }
    }
}
