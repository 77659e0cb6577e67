/*
 * Drives the defeat screen: Start gives keyboard or gamepad focus to the assigned button, and each
 * handler loads a scene and restores normal time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Defeat : MonoBehaviour
{
    
    public GameObject FirstSelectedDefeat;

    private void Start()
    {
        EventSystem.current.SetSelectedGameObject(FirstSelectedDefeat);
    }
    public void Retry()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(currentScene.name);
        // Time.timeScale is global and survives the load, so without this reset the scene would
        // stay frozen after the defeat pause.
        Time.timeScale = 1f;
    }

    public void Leave()
    {
        
        SceneManager.LoadScene("TitleScreen");
        Time.timeScale = 1f;
    }
}
