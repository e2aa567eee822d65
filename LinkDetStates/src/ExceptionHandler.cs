/*
 * Writes Unity exception log messages to an hourly text file under persistentDataPath and echoes
 * them to NGUIDebug. Initialize registers the log callback, and Uninitialize closes the writer and
 * unregisters the callback. The file is opened lazily on the first exception and then kept open,
 * so later exceptions go to that same file even after the hour changes.
 */
using UnityEngine;
using System;
using System.IO;

public class ExceptionHandler : Singleton<ExceptionHandler>
{
    private StreamWriter _exceptionWriter;

    public void Initialize()
    {
        Application.RegisterLogCallback(ExceptionLogCallback);
    }

    public void Uninitialize()
    {
        if (_exceptionWriter != null)
            _exceptionWriter.Close();
        Application.RegisterLogCallback(null);
    }

    private void InitExceptionFile()
    {
        if (_exceptionWriter != null)
            return;

        DateTime now = DateTime.Now;
        // The name resolves only to the hour, so a second run within the same hour appends to the
        // existing file instead of replacing it.
        string dir = string.Format("{0}/exception_{1}_{2}_{3}_{4}.txt", Application.persistentDataPath, now.Year, now.Month, now.Day, now.Hour);
        string exceptionPath = dir;
        try
        {
            if (!File.Exists(exceptionPath))
            {
                FileStream exceptionFs = new FileStream(exceptionPath, FileMode.OpenOrCreate);
                _exceptionWriter = new StreamWriter(exceptionFs);
            }
            else
            {
                FileStream exceptionFs = new FileStream(exceptionPath, FileMode.Append);
                _exceptionWriter = new StreamWriter(exceptionFs);
            }
        }
        catch (System.Exception)
        {

        }
    }

    void ExceptionLogCallback(string condition, string stackTrace, LogType type)
    {
        // Only LogType.Exception entries are recorded; errors, warnings and plain logs pass
        // through untouched.
        if (type == LogType.Exception)
        {
            InitExceptionFile();
            DateTime now = DateTime.Now;


            _exceptionWriter.WriteLine(string.Format(">> [{0}:{1}:{2}] ========================================", now.Hour, now.Minute, now.Second));
            _exceptionWriter.WriteLine("condition :");
            _exceptionWriter.WriteLine(condition);
            _exceptionWriter.WriteLine("stackTrace :");
            _exceptionWriter.WriteLine(stackTrace);
            _exceptionWriter.WriteLine(">> ==================================================");
            _exceptionWriter.Flush();

            NGUIDebug.Log(condition + " => \n" + stackTrace);


        }
    }
}
