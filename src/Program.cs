/*
 * Starts the application with the search form as the current window, hidden from launch, and holds
 * lazily created shared objects: both forms, the tray icon, the idle detector and the settings.
 * Switch and FormVisible move between forms and hide or show the current one. An idle system
 * starts an indexing run, which is interrupted on return from idle, and saving settings reapplies
 * the idle options.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace TALVITOR.LuceneDesktop.Client
{
    static class Program
    {
        static IdleDetect idleDetect;
        public static IdleDetect IdleDetect
        {
            get
            {
                if (idleDetect == null)
                {
                    idleDetect = new IdleDetect();
                    // Subscribed once, when the detector is first made; an instance given through
                    // the setter gets no SystemIdle handler here.
                    IdleDetect.SystemIdle += new EventHandler(IdleDetect_SystemIdle);
                }
                return idleDetect;
            }
            set { idleDetect = value; }
        }

        static NotifyIcon notify;
        public static NotifyIcon Notify
        {
            get
            {
                if (notify == null)
                {
                    notify = new NotifyIcon();
                }
                return notify;
            }
            set { notify = value; }
        }

        public static bool FormVisible
        {
            get
            {
                return CurrentForm.Visible;
            }
            set
            {
                // Hiding minimizes first and showing restores, so a shown window never stays
                // minimized.
                if (value && CurrentForm.WindowState == FormWindowState.Minimized)
                {
                    CurrentForm.WindowState = FormWindowState.Normal;
                }
                else if (!value && CurrentForm.WindowState != FormWindowState.Minimized)
                {
                    CurrentForm.WindowState = FormWindowState.Minimized;
                }

                CurrentForm.ShowInTaskbar = value;
                CurrentForm.Visible = value;
                if (value)
                {
                    // Each show puts the window back at the saved settings' size and position, not
                    // where it was last.
                    ApplySizeAndPosition(CurrentForm, Settings);
                    CurrentForm.Activate();
                }
            }

        }

        static Form currentForm;
        public static Form CurrentForm
        {
            get { return currentForm; }
            set { currentForm = value; }
        }

        static SearchForm searchForm;
        public static SearchForm SearchForm
        {
            get
            {
                if (searchForm == null)
                {
                    searchForm = new SearchForm();
                }
                return searchForm;
            }
            set { searchForm = value; }
        }

        static IndexForm indexForm;
        public static IndexForm IndexForm
        {
            get
            {
                if (indexForm == null)
                {
                    indexForm = new IndexForm();
                    ApplySizeAndPosition(indexForm, Settings);
                }
                return indexForm;
            }
            set { indexForm = value; }
        }

        [STAThread]
        static void Main()
        {

            Console.WriteLine("TALVITOR.LuceneDesktop, Copyright (C) 2006 Jane Doe");
            Console.WriteLine("TALVITOR.LuceneDesktop comes with ABSOLUTELY NO WARRANTY. This is free software, and you are welcome to redistribute it under certain conditions; see 'http://www.gnu.org/licenses/gpl.txt' for details.");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CurrentForm = SearchForm;
            ApplySizeAndPosition(CurrentForm, Settings);
            // Reading IdleDetect here creates the detector and hooks its idle handler before the
            // message loop starts.
            ApplyIdleSettings();
            IndexTools.Reset();
            FormVisible = false;
            // Application.Run shows its form, so it is hidden again once the message loop runs.
            CurrentForm.Shown += delegate { CurrentForm.BeginInvoke(new MethodInvoker(delegate { FormVisible = false; })); };
            // Shown is raised only on a form's first display, so later shows through FormVisible
            // or Switch are left alone.
            Application.Run(CurrentForm);
        }       

        private static void ApplyIdleSettings()
        {
            IdleDetect.IdleThreshold = Settings.IdleThreshold;
            // Checks run ten times per threshold period: a threshold of 300 gives an interval of
            // 30.
            IdleDetect.CheckInterval = Settings.IdleThreshold / 10;
            IdleDetect.Enabled = Settings.EnableBackgroundIndexing;
        }

        private static void ApplySizeAndPosition(Form f, Properties.Settings s)
        {
            f.Height = s.Height; f.Width = s.Width; f.Top = s.Top; f.Left = s.Left;
        }

        static void IdleDetect_SystemIdle(object sender, EventArgs e)
        {
            if (!IndexTools.Indexing)
            {
                // While the system is idle, checks run every second so that a return from idle is
                // noticed quickly. IdleDetect_SystemReturnFromIdle puts back the tenth-of-threshold
                // interval.
                IdleDetect.CheckInterval = 1;
                // The return handler removes itself, so this subscription lasts only until the
                // next return from idle.
                IdleDetect.SystemReturnFromIdle += IdleDetect_SystemReturnFromIdle;
                IndexTools.BeginIndexing();
            }
        }

        static void IdleDetect_SystemReturnFromIdle(object sender, EventArgs e)
        {
            IdleDetect.CheckInterval = IdleDetect.IdleThreshold / 10;
            // Whatever run is in progress on return is stopped, including one started from the
            // button after the idle run ended.
            if (IndexTools.Indexing)
            {
                IndexTools.InterruptIndexing();
            }
            IdleDetect.SystemReturnFromIdle -= IdleDetect_SystemReturnFromIdle;
        }

        static Properties.Settings settings;
        public static Properties.Settings Settings
        {
            get
            {
                if (settings == null)                
                {
                    settings = new Properties.Settings();
                    // Settings saved from the dialog or the tray's checkbox take effect at once.
                    settings.SettingsSaving += delegate
                    {
                        // Mono's provider writes a setting that was not set since the start as
                        // empty, so each is set again before it saves.
                        foreach (System.Configuration.SettingsProperty p in settings.Properties)
                            settings[p.Name] = settings[p.Name];
                        ApplyIdleSettings();
                    };
                    // A missing folder defaults to an Index folder under the per-user application
                    // data path, assigned in memory on first access.
                    if (string.IsNullOrEmpty(settings.IndexFolder))
                    {
                        settings.IndexFolder = Path.Combine(Application.UserAppDataPath, "Index");
                    }
                }
                return settings;
            }
        }

        public static void Error(Exception ex)
        {
            if (Settings.DisplayErrors)
            {
                // The full exception text, with stack trace, is the message body and its Message
                // the caption; tracing happens whether or not the box is shown.
                MessageBox.Show(ex.ToString(), ex.Message);
            }
            Trace.TraceError(ex.ToString());
        }

        public static void Exit()
        {
            // The icon is hidden before disposal and the field cleared, so a later Notify read
            // makes a new icon instead of returning the disposed one.
            Notify.Visible = false;
            Notify.Dispose();
            notify = null;
            IndexTools.InterruptIndexing();
            Application.Exit();
        }

        public static void CopySizeAndPosition(Form from, Form to)
        {
            to.Height = from.Height; to.Width = from.Width; to.Top = from.Top; to.Left = from.Left;
        }

        public static void Switch(Form closing, Form opening)
        {
            // During indexing the tray icon is left unchanged.
            if (!IndexTools.Indexing) { Notify.Icon = opening.Icon; }

            // CurrentForm is set first so FormVisible, Escape and minimize act on the form now
            // shown.
            CurrentForm = opening;
            opening.Visible = true;
            opening.WindowState = FormWindowState.Normal;
            opening.ShowInTaskbar = true;
            CopySizeAndPosition(closing, opening);
            if (opening != closing) closing.Hide();
            opening.Activate();
        }

        public static string FormatFileSize(long length)
        {
            // The case is the number of decimal digits minus one, so up to 999 bytes show
            // unscaled; zero and negative lengths go to case 0.
            switch (length > 0 ? (int)Math.Log10(length) : 0)
            {
                case 0:
                case 1:
                case 2:
                    return string.Format("{0} B", length); // B
                case 3:
                case 4:
                case 5:
                    // Digit groups are decimal but the divisor is 1024: 1536 has log10 about 3.19,
                    // case 3, giving "1.5 kB"; 1000 gives "1.0 kB" after rounding 0.977.
                    return string.Format("{0:0.0} kB", (float)length / 1024); // kiB
                case 6:
                case 7:
                case 8:
                    return string.Format("{0:0.0} MB", (float)length / (1024 * 1024)); // MiB

                default:
                    // Ten or more digits: 2147483648 bytes gives "2.0 GB".
                    return string.Format("{0:0.0} GB", (float)length / (1024 * 1024 * 1024)); // GiB

            }
        }

    }
}
