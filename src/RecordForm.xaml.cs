/*
 * Dialog that builds a recording request from its controls and shows the state of a running
 * recording. The caller picks a tab with ShowRecordTabMode and sets StationName. After OK it reads
 * the result with GetRecordInfo, which gathers target, duration, format, folder, tags and artwork
 * into a RecordRequest. While recording, SetStatus and StatusChanged update the status tab. The
 * abort and live-toggle controls call back into the owner, so Owner must be a MainWindow.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace NetRadioJukebox
{
    /// <summary>
    /// RecordForm.xaml の相互作用ロジック
    /// </summary>
    public partial class RecordForm : Window
    {
        /// <summary>
        /// Both leaves both tabs as they are, and each other mode collapses one tab and selects the
        /// other.
        /// </summary>
        public enum ShowMode
        {
            Both,
            NewRecordOnly, StatusOnly
        }

        /// <summary>
        /// Negative recording status codes read by StatusChanged. Only -1, -2 and -9 get their own
        /// message, and any other negative value is shown as a number, so -5 appears as an error
        /// with "-5".
        /// </summary>
        public const int STRM_ERROR_NON_LIVE = -1;
        public const int STRM_ERROR_FAILED_TO_CONNECT = -2;
        public const int STRM_ERROR_DISCONNECTED = -3;
        public const int STRM_ERROR_CONNECT_STREAM = -4;
        public const int STRM_ERROR_RECV_TIMEOUT = -5;
        public const int STRM_ERROR_RECV = -6;
        public const int STRM_ERROR_SEND = -7;
        public const int STRM_ERROR_ILLEGAL_PACKET = -8;
        public const int STRM_ERROR_SILENT = -9;
        public const int STRM_ERROR_INTERNAL = -10;

        /// <summary>
        /// Set back to false when OK is accepted.
        /// </summary>
        public bool showBrowser = false;
        public RecordForm()
        {
            InitializeComponent();
            // The TimeDuration initializer has already run, so the box starts at 60. The
            // placeholder image from the XAML is saved so the artwork can be cleared back to it
            // later.
            UpdateTimeDurationText();
            SetFormatCombo();
            folderTreeView.RootFolder = Context.context.settings.Output.Folder;
            EmptyArtworkImage = artworkImage.Source;
        }

        /// <summary>
        /// Write-only. Both falls through to default and changes nothing.
        /// </summary>
        public ShowMode ShowRecordTabMode
        {
            set
            {
                switch (value)
                {
                    case ShowMode.NewRecordOnly:
                        statusTab.Visibility = Visibility.Collapsed;
                        tabControl.SelectedIndex = 0;
                        break;
                    case ShowMode.StatusOnly:
                        newRecTab.Visibility = Visibility.Collapsed;
                        tabControl.SelectedIndex = 1;
                        break;
                    default:
                        break;
                }
            }
        }

        public string StationName
        {
            set
            {
                stationNameText.Text = value;
                // A null or empty name locks the target to speaker only and turns off the live
                // request. A non-empty name leaves those controls unchanged.
                if (string.IsNullOrEmpty(value))
                {
                    targetCombo.SelectedIndex = 1;  //Speaker only
                    targetCombo.IsEnabled = false;
                    liveRequestBox.IsChecked = false;
                    liveRequestBox.IsEnabled = false;
                }
            }
        }

        private void SetFormatCombo()
        {
            // If the saved type is not in the list, -1 clears the selection, and GetFormatCombo
            // then returns NONE. The index order must match both the combo items and
            // GetFormatCombo.
            int index = -1;
            switch (Context.context.settings.Output.Type)
            {
                case FormatType.MP3_128:  index = 0; break; 
                case FormatType.MP3_64 :  index = 1; break; 
                case FormatType.MP3_32 :  index = 2; break; 
                case FormatType.WAV    :  index = 3; break; 
                case FormatType.M4A_128:  index = 4; break; 
                case FormatType.M4A_64 :  index = 5; break; 
                case FormatType.M4A_32 :  index = 6; break; 
                case FormatType.FLAC   :  index = 7; break;
                default:
                    break;
            }
            formatCombo.SelectedIndex = index;
        }
        /// <summary>
        /// Inverse of SetFormatCombo. Any index outside 0 to 7, including -1 for no selection,
        /// gives FormatType.NONE.
        /// </summary>
        private FormatType GetFormatCombo()
        {
            FormatType fmt;
            switch (formatCombo.SelectedIndex)
            {
                case 0:  fmt = FormatType.MP3_128;  break; 
                case 1:  fmt = FormatType.MP3_64 ;  break; 
                case 2:  fmt = FormatType.MP3_32 ;  break; 
                case 3:  fmt = FormatType.WAV    ;  break; 
                case 4:  fmt = FormatType.M4A_128;  break; 
                case 5:  fmt = FormatType.M4A_64 ;  break; 
                case 6:  fmt = FormatType.M4A_32 ;  break; 
                case 7:  fmt = FormatType.FLAC   ;  break;
                default:  fmt = FormatType.NONE  ;  break;
            }
            return fmt;
        }

        private void targetCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The text box can still be null if this runs while the window is being built, so
            // visibility is changed only once it exists.
            if (stationNameText != null)
            {
                switch (targetCombo.SelectedIndex)
                {
                    case 0:
                        stationNameLabel.Visibility = Visibility.Visible;
                        stationNameText.Visibility = Visibility.Visible;
                        break;
                    case 1:  //Speaker only
                        stationNameLabel.Visibility = Visibility.Collapsed;
                        stationNameText.Visibility = Visibility.Collapsed;
                        break;
                    default:
                        break;
                }
            }
        }

        private void Time_TextChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box counts as 0. Text that does not parse, such as "6a", throws, and
                // the catch writes the last valid value back. Zero, negative or too-large values
                // are let through here and rejected by OKButton_Click.
                if (string.IsNullOrEmpty(timeText.Text))
                {
                    TimeDuration = 0;
                }
                else
                {
                    TimeDuration = int.Parse(timeText.Text);
                }
            }
            catch (Exception)
            {
                UpdateTimeDurationText();
            }
        }

        private void TimeUp_Click(object sender, RoutedEventArgs e)
        {
            // The up and down buttons keep the value between 1 and 999.
            if (TimeDuration < 999)
            {
                TimeDuration++;
                UpdateTimeDurationText();
            }
        }

        private void TimeDown_Click(object sender, RoutedEventArgs e)
        {
            if (TimeDuration > 1)
            {
                TimeDuration--;
                UpdateTimeDurationText();
            }
        }

        private void UpdateTimeDurationText()
        {
            timeText.Text = TimeDuration.ToString();
        }

        /// <summary>
        /// Recording length in minutes, the same unit as MainWindow.TRIAL_MAX_MINUTES.
        /// </summary>
        private int TimeDuration = 60;
        private void artworkImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "イメージファイル(*.png;*.jpg;*.jpeg)|*.png;*.jpg;*.jpeg";
            ofd.Title = "イメージファイル選択";
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen path is kept for GetRecordInfo. The preview loads from it as an
                // absolute file URI.
                ArtworkImagePath = ofd.FileName;
                Uri uri = new Uri(ArtworkImagePath, UriKind.Absolute);
                artworkImage.Source = new BitmapImage(uri);
            }
        }

        private void artworkClearButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty path means the request carries no artwork.
            ArtworkImagePath = "";
            artworkImage.Source = EmptyArtworkImage;
        }

        private System.Windows.Media.ImageSource EmptyArtworkImage;
        private string ArtworkImagePath = "";
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The 1 to 999 range is only enforced here. On a bad value a message is shown and the
            // dialog stays open.
            if (TimeDuration <= 0 || TimeDuration > 999)
            {
                System.Windows.Forms.MessageBox.Show("録音時間は、1～999の範囲を指定してください。", "エラー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            showBrowser = false;
            this.DialogResult = true;
        }

        public RecordRequest GetRecordInfo()
        {
            RecordRequest req = new RecordRequest();
            // Speaker-only recording always sends an empty station name, whatever the hidden text
            // box holds.
            if (targetCombo.SelectedIndex == 1)  //Speaker only
            {
                req.recordTarget = RecordTarget.REC_SPEAKER;
                req.stationName = "";
            }
            else
            {
                req.recordTarget = RecordTarget.REC_STATION;
                req.stationName = stationNameText.Text;
            }
            req.duration = TimeDuration;
            // In trial mode, a duration of 0 or one above the limit becomes TRIAL_MAX_MINUTES.
            // Values within the limit are kept.
            if (Context.context.licenseStatus == LicenseStatus.TRIAL)
            {
                if (req.duration == 0 || req.duration > MainWindow.TRIAL_MAX_MINUTES)
                {
                    req.duration = MainWindow.TRIAL_MAX_MINUTES;
                }
            }
            // An unchecked or indeterminate box both mean no live request.
            req.live = liveRequestBox.IsChecked ?? false;
            req.format = GetFormatCombo();
            req.outputFolder = folderTreeView.SelectedFolder;
            req.title = titleText.Text;
            req.artist = artistText.Text;
            req.genre = genreText.Text;
            req.album = albumText.Text;
            req.artwork = ArtworkImagePath;
            return req;
        }

        public void SetStatus(RecordMode recMode, RecordingInfo info, bool live)
        {
            StatusChanged(recMode, info.status);
            liveChangeBox.IsChecked = live;
            if (info.request.recordTarget == RecordTarget.REC_SPEAKER)
            {
                sourceTextBox.Text = "内蔵スピーカー";
            }
            else
            {
                sourceTextBox.Text = info.request.stationName;
            }
            // Only the file name part of the output path is shown, not its folder.
            outTextBox.Text = System.IO.Path.GetFileName(info.outPath);
        }
        public void StatusChanged(RecordMode recMode, int status)
        {
            string txt = "";
            // Recording shows the in-progress text. Any other mode is read as finished: a status
            // of 0 or more means success, and a negative status is mapped to an error message.
            switch (recMode)
            {
                case RecordMode.Recording:
                    txt = "録音中";
                    break;
                case RecordMode.Idle:
                case RecordMode.None:
                default:
                    if (status >= 0)
                    { 
                        txt = "録音完了"; 
                    }
                    else
                    { 
                        switch (status)
                        {
                            case STRM_ERROR_NON_LIVE: txt = "録音失敗: ライブ放送ではなかった可能性があります。"; break;
                            case STRM_ERROR_FAILED_TO_CONNECT: txt = "録音失敗: ネットワーク接続に失敗しました。"; break;
                            case STRM_ERROR_SILENT: txt = "録音失敗: 無音であった可能性があります。"; break;
                            default: txt = "録音失敗: エラー " + status.ToString(); break;
                        }
                    }
                    break;
            }
            statusTextBox.Text = txt;
            // Live switching is allowed only while recording. Abort stays enabled in Idle as well,
            // and is disabled only in None.
            liveChangeBox.IsEnabled = recMode == RecordMode.Recording ;
            abortBtn.IsEnabled = recMode != RecordMode.None;
        }

        private void StopBtn_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult ret = System.Windows.Forms.MessageBox.Show("録音を中断してよろしいですか？", "確認", 
                    System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, 
                    System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (ret == System.Windows.Forms.DialogResult.OK)
            {
                // Abort is disabled before StopRecord is called so it cannot be triggered twice.
                // The cast throws if the owner is not a MainWindow.
                abortBtn.IsEnabled = false;
                ((MainWindow)Owner).StopRecord(false);
            }
        }
        /// <summary>
        /// Sends the checkbox state to the owner at once, with indeterminate treated as false.
        /// </summary>
        private void LiveChange_Click(object sender, RoutedEventArgs e)
        {
            ((MainWindow)Owner).SetLive(liveChangeBox.IsChecked ?? false);
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog, and the false result tells the caller
            // nothing was accepted.
            this.DialogResult = false;
        }
    }
}
