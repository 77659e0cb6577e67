/*
 * Shows each level's saved best time on the scoreboard whenever this object is enabled.
 * RefreshScoreboard reads the JSON files that ScoreBoardSaveLvl1 and ScoreBoardSaveLvl2 write
 * under persistentDataPath. It reads them through SaveData, which shares their bestTime field
 * name, and prints each time as minutes, seconds and hundredths.
 */
using UnityEngine;
using TMPro;
using System.IO;

[System.Serializable]
public class SaveData
{
    public float bestTime;
}


public class ScoreBoardDisplay : MonoBehaviour
{

    [Header("Éléments UI TextMeshPro")]

    public TextMeshProUGUI lvl1BestTimeText;
    public TextMeshProUGUI lvl2BestTimeText;


    private void OnEnable()
    {
        RefreshScoreboard();
    }


    public void RefreshScoreboard()
    {

        float time1 = LoadTimeFromJSON("time_save_lvl1.json");
        float time2 = LoadTimeFromJSON("time_save_lvl2.json");


        if (lvl1BestTimeText != null)
        {
            lvl1BestTimeText.text = "LEVEL 1 : " + FormatTime(time1);
        }

        if (lvl2BestTimeText != null)
        {
            lvl2BestTimeText.text = "LEVEL 2 : " + FormatTime(time2);
        }
    }


    private float LoadTimeFromJSON(string fileName)
    {
        string saveFilePath = Path.Combine(Application.persistentDataPath, fileName);

        if (File.Exists(saveFilePath))
        {
            string jsonString = File.ReadAllText(saveFilePath);
            SaveData data = JsonUtility.FromJson<SaveData>(jsonString);
            return data.bestTime;
        }

        // A missing file yields zero, which FormatTime turns into the dashed placeholder rather
        // than 00:00.00.
        return 0f;
    }


    private string FormatTime(float timeInSeconds)
    {
        if (timeInSeconds <= 0f)
        {
            return "--:--.--";
        }

        int minutes = Mathf.FloorToInt(timeInSeconds / 60f);
        int seconds = Mathf.FloorToInt(timeInSeconds % 60f);
        // Hundredths come from the time scaled by 100, modulo 100; for example, 125.5 s gives 2
        // minutes, 5 seconds and 12550 % 100 = 50, so "02:05.50".
        int hundredths = Mathf.FloorToInt((timeInSeconds * 100f) % 100f);

        return string.Format("{0:00}:{1:00}.{2:00}", minutes, seconds, hundredths);
    }
}
