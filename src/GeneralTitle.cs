/*
 * Exposes the title-screen panels through a static instance that TitleScreen switches between.
 * Awake logs an error when a second instance appears but still overwrites it, and Start shows only
 * the title panel.
 */
using UnityEngine;

public class GeneralTitle : MonoBehaviour
{
    public static GeneralTitle instance;

    public GameObject guiTitleScreen;
    public GameObject guiSettings;
    public GameObject guiScoreboard;
    public GameObject guiCredit;

    private void Awake()
    {
        if(instance != null)
        {
            Debug.LogError("double singleton");
        }
        instance = this;
    }
    
    void Start()
    {
        guiTitleScreen.SetActive(true);
        guiSettings.SetActive(false);
        guiScoreboard.SetActive(false);
        guiCredit.SetActive(false);
    }
    
    void Update()
    {
       
    }
}
