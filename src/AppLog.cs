using System;
using System.IO;

namespace NetRadioJukebox
{
    /// <summary>
    /// Appends one line per message, with the time and its level, to NetRadioJukebox.log beside
    /// the program.
    /// </summary>
    public class AppLog
    {
        public const string FILE_NAME = "NetRadioJukebox.log";

        public static AppLog logger;

        private readonly string path = Path.Combine(AppContext.BaseDirectory, FILE_NAME);

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        private void Write(string level, string message)
        {
            File.AppendAllText(path, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [" + level + "] " + message + Environment.NewLine);
        }
    }
}
