using System;
using System.IO;

namespace App.Common
{
    /// <summary>
    /// Appends log entries to AppLog.txt in the application's folder.
    /// </summary>
    public static class AppLog
    {
        public enum LogMessageType { Error }

        public static void Write(string message, LogMessageType type, Exception ex, Type source)
            => File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppLog.txt"),
                DateTime.Now + " " + type + " " + source.FullName + " " + message + ex + Environment.NewLine);
    }
}
