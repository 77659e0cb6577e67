/*
 * Times a run of level 2 and keeps the best time in time_save_lvl2.json under persistentDataPath.
 * Awake builds the path, and Start loads the record, refreshes the labels and restarts the timer.
 * Update adds scaled deltaTime while the timer runs, so the count halts while time scale is zero.
 * FinishLevel, called by the level 2 win trigger, stops the timer and saves only when the run
 * beats the record, with zero meaning none yet.
 */
using UnityEngine;
using TMPro;
using System.IO;

[System.Serializable]
public class SaveDataLvl2
{
    public float bestTime;
}

public class ScoreBoardSaveLvl2 : MonoBehaviour
{
    public float currentTime = 0f;
    public float bestTime = 0f;
    public bool isTimerRunning = false;

    [Header("UI Elements")]
    public TextMeshProUGUI currentTimeText;
    public TextMeshProUGUI bestTimeText;

    private string saveFilePath;

    private void Awake()
    {
        // The path is built in Awake so it already exists when Start loads from it.
        saveFilePath = Path.Combine(Application.persistentDataPath, "time_save_lvl2.json");
    }

    void Start()
    {
        LoadTimeFromJSON();
        UpdateUI();
        StartTimer(); 
    }

    void Update()
    {
        if (isTimerRunning)
        {
            currentTime += Time.deltaTime;
            UpdateUI();
        }
    }

    public void StartTimer()
    {
        currentTime = 0f;
        isTimerRunning = true;
    }

    public void FinishLevel()
    {
        isTimerRunning = false;

        // A bestTime of zero means no record, so the first finish always saves; with a record of
        // 58.0, a 55.2 run saves 55.2, while a 61 run keeps 58.0.
        if (bestTime == 0f || currentTime < bestTime)
        {
            bestTime = currentTime;
            SaveTimeToJSON();
        }

        UpdateUI();
    }

    private void SaveTimeToJSON()
    {
        SaveDataLvl2 data = new SaveDataLvl2();
        data.bestTime = this.bestTime;

        // Writes pretty-printed JSON with a single bestTime field, which ScoreBoardDisplay reads
        // back from the same file.
        string jsonString = JsonUtility.ToJson(data, true);
        File.WriteAllText(saveFilePath, jsonString);
    }

    private void LoadTimeFromJSON()
    {
        if (File.Exists(saveFilePath))
        {
            string jsonString = File.ReadAllText(saveFilePath);
            SaveDataLvl2 data = JsonUtility.FromJson<SaveDataLvl2>(jsonString);
            bestTime = data.bestTime;
        }
        else
        {
            // Zero stands for no record yet, so UpdateUI then shows the dashed placeholder.
            bestTime = 0f;
        }
    }

    private void UpdateUI()
    {
        if (currentTimeText != null)
        {
            currentTimeText.text = "TIME : " + FormatTime(currentTime);
        }

        if (bestTimeText != null)
        {
            if (bestTime > 0f)
            {
                bestTimeText.text = "Record : " + FormatTime(bestTime);
            }
            else
            {
                bestTimeText.text = "Record : --:--.--";
            }
        }
    }

    private string FormatTime(float timeInSeconds)
    {
        int minutes = Mathf.FloorToInt(timeInSeconds / 60f);
        int seconds = Mathf.FloorToInt(timeInSeconds % 60f);
        // 75.456 s gives "01:15.45".
        int hundredths = Mathf.FloorToInt((timeInSeconds * 100f) % 100f);

        return string.Format("{0:00}:{1:00}.{2:00}", minutes, seconds, hundredths);
    }
}
