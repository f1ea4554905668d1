/*
 * Indexes the configured folders, SQL Server and Outlook sources into one lazily created index on
 * a single background thread, and reports progress to the tray icon and listeners. BeginIndexing
 * captures the caller's synchronization context and starts PerformIndexing. PerformIndexing works
 * through the shared provider list, wiring each provider to the index before draining it. When it
 * ends, it clears the thread and restores the icon, and on a full run it sets the idle detector's
 * next run time. InterruptIndexing wakes the thread and waits for it, and indexLock guards the
 * indexingThread field throughout.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using TALVITOR.LuceneDesktop.Index;

namespace TALVITOR.LuceneDesktop.Client
{
	public static class IndexTools
	{
		private static Object indexLock = new Object();
		private static Thread indexingThread = null;
		private static TALVITOR.LuceneDesktop.Index.Index index = null;

		public static bool Indexing
		{
			get
			{
				return indexingThread != null;
			}
		}

		private static string status;
		public static string Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
				// The tray text is cut to its first 63 characters when it is 64 or longer, so a
				// 70-character status shows only 63.
				OnUIThread(delegate { Program.Notify.Text =
					value.Length >= 64 ? value.Substring(0, 63) : value; });
				StatusChanged?.Invoke(null, new EventArgs());
			}
		}

		public static TALVITOR.LuceneDesktop.Index.Index Index
		{
			get
			{
				// The index is built on first access from the settings' index folder, and Reset
				// drops it so the next access reads that folder again.
				if (index == null)
					index = new TALVITOR.LuceneDesktop.Index.Index(Program.Settings.IndexFolder);
				return index;
			}
		}

		public static void Reset()
		{
			index = null;
		}

		public static string GetIndexStatus()
		{
			if (Index.Exists)
				lock (Index.SyncRoot)
					return String.Format("{0}{1:n0}/{2}", Indexing ? "Indexing " : "", Index.Count, Program.FormatFileSize(Index.Size));
			return "No index";
		}

		public static void BeginIndexing()
		{
			lock (indexLock)
			{
				if (indexingThread == null)
				{
					// Capturing the context here lets OnUIThread post to the thread that began
					// indexing, so this should be called from the UI thread.
					uiContext = SynchronizationContext.Current;
					Program.Notify.Icon = Program.IndexForm.Icon;
					Program.Notify.Text = "Indexing";
					indexingThread = new Thread(PerformIndexing);
					indexingThread.Start();
				}
			}
		}

		public static bool InterruptIndexing()
		{
			Status = "Interrupting";
			Thread thread;
			lock (indexLock)
			{
				if (indexingThread == null)
					return true;
				thread = indexingThread;
				lock (Index.SyncRoot)
					thread.Interrupt();
			}
			// Returns true at once when nothing is running, and false when the thread has not
			// ended within 30 seconds.
			return thread.Join(30000);
		}

		public static event EventHandler IndexingStarted;
		public static event EventHandler IndexingEnded;
		public static event EventHandler StatusChanged;

		private static void PerformIndexing()
		{
			Trace.TraceInformation("Program:PerformIndexing Start");
			IndexingStarted?.Invoke(null, new EventArgs());
			if (!Index.Exists)
				Index.Initialize();
			// This is the cached Providers list itself, so each RemoveAt shrinks the shared list.
			var list = Providers;
			bool interrupted = false;
			while (list.Count > 0)
			{
				Provider p = list[0];
				p.StoreFullText = Program.Settings.StoreFullText;
				// The provider writes through the index's methods and locks on its SyncRoot.
				p.Add = Index.AddOrReplace;
				p.ExistsNewer = Index.ExistsNewer;
				p.SyncRoot = Index.SyncRoot;
				try
				{
					// The status is set outside the index's lock: under Mono, the tray icon's text
					// waits for the UI thread, which may itself wait for that lock.
					while (p.Next())
						Status = String.Format("{0}: {1}", p.Type, p.Status);
					list.RemoveAt(0);
					if (p is IDisposable)
						((IDisposable)p).Dispose();
				}
				catch (ThreadInterruptedException)
				{
					Trace.TraceInformation("Program:PerformIndexing Interrupted");
					interrupted = true;
					// Breaking out leaves the current provider at the head of the list, not
					// disposed, so the next run starts with it.
					break;
				}
				catch (Exception e)
				{
					// Any other failure is reported and only that provider is dropped, so the
					// remaining providers still run.
					Program.Error(e);
					list.RemoveAt(0);
					if (p is IDisposable)
						((IDisposable)p).Dispose();
				}
			}
			lock (indexLock)
			{
				// The field is cleared under indexLock, so a concurrent BeginIndexing sees either
				// this thread or none.
				indexingThread = null;
				OnUIThread(delegate { Program.Notify.Icon = Program.CurrentForm.Icon;
				Program.Notify.Text = ""; });
			}

			if (!interrupted)
			{
				// A threshold of 600 gives a check interval of 60, and no reindex is allowed until
				// ReindexInterval seconds from now. Clearing Providers makes the next run rebuild
				// the list from settings.
				Program.IdleDetect.CheckInterval = Program.IdleDetect.IdleThreshold / 10;
				Program.IdleDetect.MinDate = DateTime.Now.AddSeconds(Program.Settings.ReindexInterval);
				Providers = null;
			}
			Trace.TraceInformation("Program:PerformIndexing End");
			IndexingEnded?.Invoke(null, new EventArgs());
		}

		/// <summary>
		/// Runs the action on the thread that began indexing, the UI thread, where the tray icon is
		/// painted: under Mono, the icon's text or image changed from the indexing thread can be
		/// disposed while it is painted.
		/// </summary>
		private static void OnUIThread(MethodInvoker action)
		{
			// When no context was captured, the action runs directly on the caller's thread.
			if (uiContext != null)
				uiContext.Post(delegate { action(); }, null);
			else
				action();
		}

		private static SynchronizationContext uiContext;

		private static List<Provider> providers = null;
		public static List<Provider> Providers
		{
			get
			{
				if (providers == null)
				{
					providers = new List<Provider>();
					// Null or empty folder entries are skipped, and a folder whose provider fails
					// to construct is reported and left out.
					if (Program.Settings.FoldersToIndex != null)
						foreach (string folder in Program.Settings.FoldersToIndex)
							if (!String.IsNullOrEmpty(folder))
							{
								try
								{
									var fileProvider = new TALVITOR.LuceneDesktop.Index.FileSystem.FileSystemProvider(folder, Program.Settings.TextFileRegEx, Program.Settings.SkipFileRegEx);
									fileProvider.MaxParseLength = Program.Settings.MaxFileSize;
									providers.Add(fileProvider);
								}
								catch (Exception e)
								{
									Program.Error(e);
								}
							}
					if (Program.Settings.SqlServer.Length > 0)
					{
						try
						{
							// A SQL login is used only when a username is set, otherwise the
							// single-argument constructor is used.
							if (Program.Settings.SqlUsername.Length > 0)
								providers.Add(new TALVITOR.LuceneDesktop.Index.SqlServer.SqlServerProvider(Program.Settings.SqlServer,
									Program.Settings.SqlUsername, Program.Settings.SqlPassword, ""));
							else
								providers.Add(new TALVITOR.LuceneDesktop.Index.SqlServer.SqlServerProvider(Program.Settings.SqlServer));
						}
						catch (Exception e)
						{
							Program.Error(e);
						}
					}
					if (Program.Settings.IndexOutlook)
					{
						try
						{
							providers.Add(new TALVITOR.LuceneDesktop.Index.Outlook.OutlookProvider());
						}
						catch (Exception e)
						{
							Program.Error(e);
						}
					}
				}
				return providers;
			}
			set
			{
				providers = value;
			}
		}
	}
}
