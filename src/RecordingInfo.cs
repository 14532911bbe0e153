using System.IO;

namespace NetRadioJukebox
{
    public enum RecordMode
    {
        None, Idle, Recording
    }

    /// <summary>
    /// A recording started from a request. status is 0 or more when it has completed, else one of
    /// RecordForm's STRM_ERROR codes; it means nothing while recording.
    /// </summary>
    public class RecordingInfo
    {
        public RecordRequest request;
        public int status;
        public string outPath;

        /// <summary>
        /// The file lies in the request's output folder and is named from the title, else the
        /// station, else the speaker, with the extension of the format.
        /// </summary>
        public RecordingInfo(RecordRequest request)
        {
            this.request = request;
            string name = request.title;
            if (string.IsNullOrEmpty(name))
            {
                name = request.recordTarget == RecordTarget.REC_SPEAKER ? "内蔵スピーカー" : request.stationName;
            }
            outPath = Path.Combine(request.outputFolder, name + GetExtension(request.format));
        }

        private static string GetExtension(FormatType format)
        {
            switch (format)
            {
                case FormatType.MP3_128:
                case FormatType.MP3_64:
                case FormatType.MP3_32:
                    return ".mp3";
                case FormatType.WAV:
                    return ".wav";
                case FormatType.M4A_128:
                case FormatType.M4A_64:
                case FormatType.M4A_32:
                    return ".m4a";
                case FormatType.FLAC:
                    return ".flac";
                default:
                    return "";
            }
        }
    }
}
