/*
 * Runs the level selection menu. Awake registers a static instance and logs duplicates, Start
 * shows the panel and focuses the first button, and each button handler loads a scene by name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour
{
    //First Selected On the UI
    public GameObject FirstSelectedLevelSelector;

    //Machine d'etat
    public LevelState state;

    public static LevelSelector instance;

    public GameObject guiLevelSelector;

    public void Awake()
    {
        if(instance != null)
        {
            Debug.LogError("double Singleton");
        }
        instance = this;

    }

    void Start()
    {
    
        state = LevelState.LevelSelector;
        guiLevelSelector.SetActive(true);
        EventSystem.current.SetSelectedGameObject(FirstSelectedLevelSelector);

    }

    public void Level1()
    {
        SceneManager.LoadScene("Level1");
    }

    public void Level2()
    {
        // Unlike Level1, this scene name contains a space, and it must match the build settings
        // entry exactly.
        SceneManager.LoadScene("Level 2");
    }

    public void Back()
    {
        SceneManager.LoadScene("TitleScreen");
    }


    
    void Update()
    {
        
    }
}
