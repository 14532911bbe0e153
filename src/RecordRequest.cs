namespace NetRadioJukebox
{
    public enum RecordTarget
    {
        REC_STATION,
        REC_SPEAKER
    }

    /// <summary>
    /// The order of the formats matches RecordForm's formatCombo. NONE means no format was chosen.
    /// </summary>
    public enum FormatType
    {
        NONE,
        MP3_128, MP3_64, MP3_32,
        WAV,
        M4A_128, M4A_64, M4A_32,
        FLAC
    }

    /// <summary>
    /// What RecordForm.GetRecordInfo asks to record. duration is in minutes.
    /// </summary>
    public class RecordRequest
    {
        public RecordTarget recordTarget;
        public string stationName;
        public int duration;
        public bool live;
        public FormatType format;
        public string outputFolder;
        public string title;
        public string artist;
        public string genre;
        public string album;
        public string artwork;
    }
}
