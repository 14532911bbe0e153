// Stand-in for the recording engine. The real one captures a station's stream or the built-in
// speaker, encodes and tags it, with a radio server and a sound device behind it. This one only
// times the recording and writes an empty (silent) file at outPath when it ends.
using System;
using System.IO;
using System.Threading;

namespace NetRadioJukebox
{
    public class RecordEngine
    {
        public bool live;

        private readonly RecordingInfo info;
        private readonly Action<int> ended;
        private Timer timer;
        private int stopped = 0;

        /// <summary>
        /// ended receives the status code on the engine's own thread, or on the thread that calls
        /// Stop.
        /// </summary>
        public RecordEngine(RecordingInfo info, Action<int> ended)
        {
            this.info = info;
            this.ended = ended;
            live = info.request.live;
        }

        public void Start()
        {
            timer = new Timer(_ => Stop(), null, TimeSpan.FromMinutes(info.request.duration), Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            // The timer and an abort may both arrive; only the first ends the recording.
            if (Interlocked.Exchange(ref stopped, 1) == 1)
            {
                return;
            }
            timer.Dispose();
            ended(Finish());
        }

        private int Finish()
        {
            if (info.request.recordTarget == RecordTarget.REC_STATION && string.IsNullOrEmpty(info.request.stationName))
            {
                return RecordForm.STRM_ERROR_FAILED_TO_CONNECT;
            }
            try
            {
                File.WriteAllBytes(info.outPath, new byte[0]);
            }
            catch (Exception)
            {
                return RecordForm.STRM_ERROR_INTERNAL;
            }
            return 0;
        }
    }
}
