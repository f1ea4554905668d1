using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TALVITOR.LuceneDesktop.Client
{
    /// <summary>
    /// Tells when the user has left the computer alone for IdleThreshold seconds, from MinDate on
    /// (SystemIdle), and when he comes back (SystemReturnFromIdle). It looks every CheckInterval
    /// seconds, on the UI thread, while Enabled.
    /// </summary>
    public class IdleDetect
    {
        struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll")]
        static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        readonly Timer timer = new Timer();
        bool idle;

        public IdleDetect()
        {
            timer.Tick += new EventHandler(timer_Tick);
        }

        public event EventHandler SystemIdle;
        public event EventHandler SystemReturnFromIdle;

        /// <summary>Seconds without input that count as idle.</summary>
        public int IdleThreshold { get; set; }

        /// <summary>
        /// Seconds between two looks. The indexing thread sets it too, so the timer takes it at its
        /// next tick, on the UI thread.
        /// </summary>
        public int CheckInterval { get; set; }

        public bool Enabled
        {
            get { return timer.Enabled; }
            set { timer.Enabled = value; }
        }

        /// <summary>No SystemIdle before this time.</summary>
        public DateTime MinDate { get; set; }

        /// <summary>Milliseconds since the last input, from user32's GetLastInputInfo.</summary>
        static long IdleTime
        {
            get
            {
                LASTINPUTINFO info = new LASTINPUTINFO();
                info.cbSize = (uint)Marshal.SizeOf(info);
                GetLastInputInfo(ref info);
                return Environment.TickCount - (int)info.dwTime;
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            timer.Interval = Math.Max(1, CheckInterval) * 1000;
            bool idleNow = IdleTime >= IdleThreshold * 1000L;
            if (idleNow && !idle && DateTime.Now >= MinDate)
            {
                idle = true;
                SystemIdle?.Invoke(this, EventArgs.Empty);
            }
            else if (!idleNow && idle)
            {
                idle = false;
                SystemReturnFromIdle?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
