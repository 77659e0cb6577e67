/*
 * Trigger pad that launches the player. When a collider tagged Player enters, it finds the
 * PlayerController in that collider's parents and sets its vertical velocity through Jump.
 */
using UnityEngine;

public class Jump : MonoBehaviour
{
    [SerializeField] private float jumpForce = 10f;

    private void OnTriggerEnter(Collider other)
    {

        if (!other.CompareTag("Player")) return;

        PlayerController controller = other.GetComponentInParent<PlayerController>();

        if (controller == null)
        {
            Debug.LogWarning("Jump: Player collided but no PlayerController found in root/parents.", other);
            return;
        }

        // A zero or negative jumpForce falls back to the controller's own jumpForce.
        if (jumpForce > 0f)
        {
            controller.Jump(jumpForce);
        }
        else
        {
            controller.Jump();
        }
        Debug.Log("Force Jump Activated");

    }
}
