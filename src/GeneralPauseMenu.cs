/*
 * Exposes the pause and settings panels through a static instance set in Awake so PauseMenu can
 * reach them, and hides both panels at Start.
 */
using UnityEngine;

public class GeneralPauseMenu : MonoBehaviour
{
    public static GeneralPauseMenu instance;

    public GameObject guiPauseMenu;
    public GameObject guiSettings;

    public void Awake()
    {
        instance = this;
    }
    
    void Start()
    {
        guiPauseMenu.SetActive(false);
        guiSettings.SetActive(false);
    }
    
    void Update()
    {
        
    }
}
