/*
 * Handles the title-screen buttons by toggling the panels held in GeneralTitle.instance and moving
 * EventSystem focus so that keyboard or gamepad navigation starts on the right button. Each Enter
 * handler hides the title panel, shows its own panel and focuses that panel's first button. Each
 * Leave handler reverses this and returns focus to FirstSelectedTitle. PlayButon loads the level
 * selector scene, and QuitGame closes the application.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour
{
    //First Selected On the UI's
    public GameObject FirstSelectedTitle;
    public GameObject FirstSelectedSettings;
    public GameObject FirstSelectedScoreBoard;
    public GameObject FirstSelectedCredit;


    public void QuitGame()
    {
        // Application.Quit has no effect in the editor and only closes a built player.
        Application.Quit();
    }

    public void EnterSettings()
    {
        GeneralTitle.instance.guiSettings.SetActive(true);
        GeneralTitle.instance.guiTitleScreen.SetActive(false);

        EventSystem.current.SetSelectedGameObject(FirstSelectedSettings);
    }
    public void LeaveSettings()
    {
        GeneralTitle.instance.guiSettings.SetActive(false);
        GeneralTitle.instance.guiTitleScreen.SetActive(true);
        EventSystem.current.SetSelectedGameObject(FirstSelectedTitle);
    }

    public void PlayButon()
    {
        // The scene is loaded by name, so it must be listed in the build settings.
        SceneManager.LoadScene("LevelSelector");
    }

    public void EnterScoreboard()
    {
        GeneralTitle.instance.guiTitleScreen.SetActive(false);
        GeneralTitle.instance.guiScoreboard.SetActive(true);
        EventSystem.current.SetSelectedGameObject(FirstSelectedScoreBoard);
    }
    public void LeaveScoreboard()
    {
        GeneralTitle.instance.guiTitleScreen.SetActive(true);
        GeneralTitle.instance.guiScoreboard.SetActive(false);
        EventSystem.current.SetSelectedGameObject(FirstSelectedTitle);
    }

    public void EnterCredit()
    {
        GeneralTitle.instance.guiCredit.SetActive(true);
        GeneralTitle.instance.guiTitleScreen.SetActive(false);
        EventSystem.current.SetSelectedGameObject (FirstSelectedCredit);
    }

    public void LeaveCredit()
    {
        GeneralTitle.instance.guiCredit.SetActive(false);
        GeneralTitle.instance.guiTitleScreen.SetActive(true);
        EventSystem.current.SetSelectedGameObject(FirstSelectedTitle);
    }

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        EventSystem.current.SetSelectedGameObject(FirstSelectedTitle);    }
}
