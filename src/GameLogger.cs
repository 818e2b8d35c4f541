using System;
using System.IO;
using UnityEngine;


/// <summary>
/// Mirrors every Unity log message into a file under the persistent data path and can upload and
/// then reset that file.
/// </summary>
public class GameLogger : MonoBehaviour
{
    public static GameLogger instance;
    public string logFileName = "GameClientLog.txt"; // Hardcoded log file name
    private string logFolder = "";
    private StreamWriter logWriter;

    private void Awake()
    {
        // The newest instance wins: an older logger is destroyed rather than the new one.
        if (instance != null)
        {
            // The older one is destroyed only at the end of the frame, so its file is let go now
            // for this one to open.
            Application.logMessageReceived -= instance.HandleLog;
            instance.logWriter?.Close();
            Destroy(instance.gameObject);
            instance = this;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(this.gameObject);

        logFolder = Application.persistentDataPath + "/GameLogs";
        if (!Directory.Exists(logFolder))
        {
            Directory.CreateDirectory(logFolder);
        }

        InitializeLogger();
    }

    private void InitializeLogger()
    {
        try
        {
            string logFilePath = Path.Combine(logFolder, logFileName);
            logWriter = new StreamWriter(logFilePath, true); // Open the log file in append mode
            logWriter.AutoFlush = true;
            // Removing first keeps the handler from being subscribed twice when the logger is
            // re-initialized after clearing.
            Application.logMessageReceived -= HandleLog;
            Application.logMessageReceived += HandleLog;
            Debug.Log($"Logging initialized. Log file path: {logFilePath}");
        }
        catch (Exception ex)
        {
            Debug.LogError($"Error initializing logging: {ex.Message}");
        }
    }

    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        logWriter.WriteLine($"[{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}] [{type}] {logString}");
        // Stack traces are kept only for errors and exceptions, to keep the file small.
        if (type == LogType.Exception || type == LogType.Error)
        {
            logWriter.WriteLine(stackTrace);
        }
    }

    // Function to clear old log file and initialize a new one
    public void ClearLogs()
    {
        if (logWriter != null)
        {
            Application.logMessageReceived -= HandleLog;
            logWriter.Close();
        }

        string logFolder = Application.persistentDataPath + "/GameLogs";
        string logFilePath = Path.Combine(logFolder, logFileName);
        if (File.Exists(logFilePath))
        {
            File.Delete(logFilePath);
            Debug.Log("Log file cleared.");
        }

        InitializeLogger(); // Re-initialize with a new file
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= HandleLog;
        logWriter.Close();
    }


    /// <summary>
    /// Stops logging to the file and closes the writer so the file can be read for upload; the log
    /// is cleared only if the server returns a non-empty response, otherwise logging goes on in it.
    /// </summary>
    public async void UploadLogFile()
    {
        if(logWriter != null)
        {
            Application.logMessageReceived -= HandleLog;
            logWriter.Close();
        }
        

        var response = await PlayerRepository.UploadLoggerFile(UserRegisterationManager.currentAPI + "client/create-log", PlayerPrefs.GetString("LoginToken"));

        Debug.Log("==> UploadLogFile Respo : " + response);
        if (!string.IsNullOrEmpty(response))
        {
            ClearLogs();
        }
        else
        {
            InitializeLogger();
        }
    }
}
