/*
 * Checks that AppLog appends each message as a line tagged with its level, after whatever the log
 * file beside the program already holds.
 */
using System;
using System.IO;
using Xunit;

namespace NetRadioJukebox.Tests
{
    public class AppLogTests
    {
        [Fact]
        public void InfoAndErrorAppendTheirLines()
        {
            string path = Path.Combine(AppContext.BaseDirectory, AppLog.FILE_NAME);
            // Overwriting the file first fixes its starting content, so exactly three lines are
            // expected.
            File.WriteAllText(path, "earlier line" + Environment.NewLine);

            AppLog logger = new AppLog();
            logger.Info("NetRadioJukebox Version 1.0");
            logger.Error("System.Exception: boom");

            string[] lines = File.ReadAllLines(path);
            Assert.Equal(3, lines.Length);
            Assert.Equal("earlier line", lines[0]);
            // EndsWith skips the leading timestamp, which changes between runs.
            Assert.EndsWith(" [INFO] NetRadioJukebox Version 1.0", lines[1]);
            Assert.EndsWith(" [ERROR] System.Exception: boom", lines[2]);
        }
    }
}
