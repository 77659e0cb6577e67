/*
 * Handles pausing and the pause-screen buttons through panels held by GeneralPauseMenu.instance,
 * so that component must have run Awake first. OnPause opens the pause panel only on a press.
 * Entering pause stops time, and Continue and Leave restore it. The settings handlers swap between
 * the two panels without touching time scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject firstCardToSelectPause;
    public GameObject firstCardToSelectSettings;

    private void OnPause(InputValue value)
    {

        // The isPressed check filters out the release, so one press opens the menu once.
        if (value.isPressed)
        {
            enterPause();
        }
    }

    public void enterPause()
    {
        // Clearing the selection first makes the first card selected afresh, even if it was
        // already the current selection.
        EventSystem.current.SetSelectedGameObject(null);
        GeneralPauseMenu.instance.guiSettings.SetActive(false);
        GeneralPauseMenu.instance.guiPauseMenu.SetActive(true);
        EventSystem.current.SetSelectedGameObject(firstCardToSelectPause);
        Time.timeScale = 0f;
    }

    public void Continue()
    {
        GeneralPauseMenu.instance.guiPauseMenu.SetActive(false);
        Time.timeScale = 1f;
    }

    public void EnterSettings()
    {
        EventSystem.current.SetSelectedGameObject(null);
        GeneralPauseMenu.instance.guiSettings.SetActive(true);
        GeneralPauseMenu.instance.guiPauseMenu.SetActive(false);
        EventSystem.current.SetSelectedGameObject(firstCardToSelectSettings);
    }
    public void LeaveSettings()
    {
        EventSystem.current.SetSelectedGameObject(null);
        GeneralPauseMenu.instance.guiSettings.SetActive(false);
        GeneralPauseMenu.instance.guiPauseMenu.SetActive(true);
        EventSystem.current.SetSelectedGameObject(firstCardToSelectPause);
    }

    public void Leave()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("TitleScreen");
    }
}
