using System;
using System.Windows;

namespace NetRadioJukebox
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The longest recording, in minutes, that a trial user can request.
        /// </summary>
        public const int TRIAL_MAX_MINUTES = 30;

        private RecordMode recordMode = RecordMode.None;
        private RecordingInfo recordingInfo;
        private RecordEngine recordEngine;
        private RecordForm recordForm;
        private bool live = false;

        public MainWindow()
        {
            // A second copy is shut down before Context and the logger exist, so neither is used
            // here.
            InitializeComponent();
        }

        /// <summary>
        /// Before any recording only a new request can be made. While one runs only its status
        /// shows; after it has ended its result shows beside a new request.
        /// </summary>
        private void RecordButton_Click(object sender, RoutedEventArgs e)
        {
            RecordForm form = new RecordForm();
            form.Owner = this;
            form.StationName = stationNameText.Text;
            if (recordMode == RecordMode.None)
            {
                form.ShowRecordTabMode = RecordForm.ShowMode.NewRecordOnly;
            }
            else
            {
                form.SetStatus(recordMode, recordingInfo, live);
                form.ShowRecordTabMode = recordMode == RecordMode.Recording ? RecordForm.ShowMode.StatusOnly : RecordForm.ShowMode.Both;
            }
            recordForm = form;
            bool ok = form.ShowDialog() == true;
            recordForm = null;
            if (ok)
            {
                StartRecord(form.GetRecordInfo());
            }
        }

        private void StartRecord(RecordRequest req)
        {
            recordingInfo = new RecordingInfo(req);
            live = req.live;
            recordEngine = new RecordEngine(recordingInfo, RecordEnded);
            recordMode = RecordMode.Recording;
            AppLog.logger.Info("Record Start: " + recordingInfo.outPath + " (" + req.duration + " min)");
            recordEngine.Start();
        }

        /// <summary>
        /// Does nothing when no recording runs. The engine's stand-in stops at once, so wait
        /// changes nothing.
        /// </summary>
        public void StopRecord(bool wait)
        {
            if (recordEngine != null)
            {
                recordEngine.Stop();
            }
        }

        public void SetLive(bool live)
        {
            this.live = live;
            if (recordEngine != null)
            {
                recordEngine.live = live;
            }
        }

        /// <summary>
        /// The engine calls this off the UI thread, so the work is handed to the dispatcher.
        /// </summary>
        private void RecordEnded(int status)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                recordingInfo.status = status;
                recordMode = RecordMode.Idle;
                recordEngine = null;
                AppLog.logger.Info("Record End: status " + status);
                if (recordForm != null)
                {
                    recordForm.StatusChanged(RecordMode.Idle, status);
                }
            }));
        }
    }
}
