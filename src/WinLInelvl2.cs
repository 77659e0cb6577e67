/*
 * Ends level 2 when the Tatoo-tagged collider enters this trigger. It shows the win canvas hidden
 * at Start, freezes time, and lets ScoreBoardSaveLvl2 stop its timer and save a new record. It
 * then focuses the first button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WinLInelvl2 : MonoBehaviour
{
    public GameObject WinCanva;
    public ScoreBoardSaveLvl2 Scorelvl2;
    public GameObject FirstSelectedDefeat;

    void OnTriggerEnter(Collider Player)
    {
        Debug.Log("Touche");

        if (Player.CompareTag("Tatoo"))
        {
            WinCanva.SetActive(true);
            Time.timeScale = 0f;

            WinCanva.SetActive(true);

            Scorelvl2.FinishLevel();
            EventSystem.current.SetSelectedGameObject(FirstSelectedDefeat);

        }

    }


    void Start()
    {
        WinCanva.SetActive(false);
    }
}
