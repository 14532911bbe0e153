namespace NetRadioJukebox
{
    public enum LicenseStatus
    {
        TRIAL
    }

    /// <summary>
    /// State shared by the whole program. App creates the one instance at start.
    /// </summary>
    public class Context
    {
        public static Context context;

        public Settings settings = Settings.Load();
        // There is no licence key, so the program always runs as a trial.
        public LicenseStatus licenseStatus = LicenseStatus.TRIAL;
    }
}
