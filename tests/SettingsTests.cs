/*
 * Checks that Context loads Settings from settings.xml beside the program, or uses the defaults
 * when that file is absent. Both tests use the same path, so one deletes the file afterwards and
 * the other deletes it before reading.
 */
using System;
using System.IO;
using Xunit;

namespace NetRadioJukebox.Tests
{
    public class SettingsTests
    {
        private static readonly string path = Path.Combine(AppContext.BaseDirectory, Settings.FILE_NAME);

        [Fact]
        public void SettingsComeFromTheFileBesideTheProgram()
        {
            File.WriteAllText(path,
                "<Settings><Output><Folder>/tmp/radio</Folder><Type>FLAC</Type></Output></Settings>");
            try
            {
                // Creating a Context runs Settings.Load through its field initializer.
                Settings settings = new Context().settings;
                Assert.Equal("/tmp/radio", settings.Output.Folder);
                Assert.Equal(FormatType.FLAC, settings.Output.Type);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void WithoutAFileSettingsAreTheDefaults()
        {
            // Deleting first makes Load take its no-file branch.
            File.Delete(path);
            Settings settings = new Context().settings;
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), settings.Output.Folder);
            Assert.Equal(FormatType.MP3_128, settings.Output.Type);
        }
    }
}
