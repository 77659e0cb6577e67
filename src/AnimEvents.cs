/*
 * Deactivates the GameObject this component is on whenever DesactivateEvent is called.
 */
using UnityEngine;

public class AnimEvents : MonoBehaviour
{
    public void DesactivateEvent()
    {
        gameObject.SetActive(false);
    }
}
