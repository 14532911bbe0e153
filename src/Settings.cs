using System;
using System.IO;
using System.Xml.Serialization;

namespace NetRadioJukebox
{
    /// <summary>
    /// Read from settings.xml beside the program. A value the file leaves out keeps its default.
    /// </summary>
    public class Settings
    {
        public const string FILE_NAME = "settings.xml";

        public OutputSettings Output = new OutputSettings();

        public static Settings Load()
        {
            string path = Path.Combine(AppContext.BaseDirectory, FILE_NAME);
            if (!File.Exists(path))
            {
                return new Settings();
            }
            using (FileStream stream = File.OpenRead(path))
            {
                return (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
            }
        }
    }

    public class OutputSettings
    {
        /// <summary>
        /// The folder at which the recording dialog's folder tree starts.
        /// </summary>
        public string Folder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
        /// <summary>
        /// The format the recording dialog preselects.
        /// </summary>
        public FormatType Type = FormatType.MP3_128;
    }
}
