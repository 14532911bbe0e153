/*
 * Checks how RecordingInfo names its output file. The helper builds a request with a fixed output
 * folder, and each case varies the target, station, title and format to choose the file name and
 * extension.
 */
using System.IO;
using Xunit;

namespace NetRadioJukebox.Tests
{
    public class RecordingInfoTests
    {
        private static string OutPath(RecordTarget target, string station, string title, FormatType format)
        {
            RecordRequest req = new RecordRequest();
            req.recordTarget = target;
            req.stationName = station;
            req.title = title;
            req.format = format;
            req.outputFolder = Path.Combine("music", "radio");
            return new RecordingInfo(req).outPath;
        }

        [Fact]
        public void OutPathIsNamedFromTitleElseStationElseSpeaker()
        {
            string folder = Path.Combine("music", "radio");
            Assert.Equal(Path.Combine(folder, "Morning.mp3"), OutPath(RecordTarget.REC_STATION, "FM", "Morning", FormatType.MP3_64));
            // An empty title falls back to the station name.
            Assert.Equal(Path.Combine(folder, "FM.wav"), OutPath(RecordTarget.REC_STATION, "FM", "", FormatType.WAV));
            // With the speaker target and no title, the station is ignored and the fixed speaker
            // name is used.
            Assert.Equal(Path.Combine(folder, "内蔵スピーカー.m4a"), OutPath(RecordTarget.REC_SPEAKER, "", "", FormatType.M4A_32));
            Assert.Equal(Path.Combine(folder, "FM.flac"), OutPath(RecordTarget.REC_STATION, "FM", "", FormatType.FLAC));
        }
    }
}
