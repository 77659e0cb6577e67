/*
 * Ends level 1 when the Tatoo-tagged collider enters this trigger. It shows the win canvas that
 * Start hid, freezes time, and has FinishLevel stop the timer and save any new record. It then
 * focuses the canvas's first button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class WinLIne : MonoBehaviour
{
    public GameObject WinCanva;
    public ScoreBoardSaveLvl1 Score;
    public GameObject FirstSelectedDefeat;

    void OnTriggerEnter(Collider Player)
    {
        Debug.Log("Touche");

        if (Player.CompareTag("Tatoo"))
        {
            WinCanva.SetActive(true); 
            Time.timeScale = 0f;

            WinCanva.SetActive(true);

            Score.FinishLevel();
            EventSystem.current.SetSelectedGameObject(FirstSelectedDefeat);

        }

    }


    void Start()
    {
        WinCanva.SetActive(false);
    }
}
