using System;
using System.IO;

// SellazaLog implementation...

internal static class SellazaLog
{
    /// <summary>
    /// The log file in the temp folder.
    /// </summary>
    public static readonly string m_sLogFile = Path.Combine(Path.GetTempPath(), "tables.log");

    /// <summary>
    /// Appends the line, time-stamped, to the log file.
    /// </summary>
    public static void SellazaLogWrite(string sText)
    {
        File.AppendAllText(m_sLogFile, DateTime.Now.ToString("s") + " " + sText + Environment.NewLine);
    }
}
