/*
 * Starts a Python stub SQL Server on a free loopback port serving module scripts laid out as
 * database/schema.name.sql, and checks what IndexTools indexes through it. A second run with a
 * wrong password and the Outlook mailbox turned on checks that the login failure is logged while
 * mail is still indexed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TALVITOR.LuceneDesktop.Client;
using Xunit;

namespace TALVITOR.LuceneDesktop.Tests
{
    public class SqlServerTests
    {
        [Fact]
        public void ModulesAreIndexedAndAWrongPasswordIsReportedWhileTheOthersRun()
        {
            string data = Desktop.NewFolder();
            // The 6000-dash tail lets the test check that module text is kept in full, past the
            // 1000 MaxFileSize used for files.
            Desktop.Write(data, "Sales/dbo.GetOrders.sql", "CREATE PROCEDURE dbo.GetOrders AS\nSELECT * FROM Orders -- zebra\n" + new string('-', 6000));
            Desktop.Write(data, "Sales/sales.Open.sql", "CREATE VIEW sales.Open AS SELECT id FROM Orders");
            // A table also contains "zebra", yet the test expects a single hit and a count of 2:
            // only the procedure and the view.
            Desktop.Write(data, "Hr/dbo.Staff.sql", "CREATE TABLE dbo.Staff (zebra int)");
            string mailbox = Desktop.NewFolder();
            Desktop.Write(mailbox, "Inbox/1.eml", "Subject: Apple\nFrom: Ann\n\napple pie");
            // Binding to port 0 lets the system pick a free port, which is released again for the
            // stub to take.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/sqlserver.py");
            using (Process server = Process.Start(new ProcessStartInfo("python3", String.Join(" ", script, port, data, "sa", "secret")) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                try
                {
                    // The stub's first output line is taken as the signal that it is listening.
                    server.StandardOutput.ReadLine();
                    Desktop.Setup();
                    // Host and port are joined with a comma, as SQL Server connection strings do.
                    Program.Settings.SqlServer = "127.0.0.1," + port;
                    Program.Settings.SqlUsername = "sa";
                    Program.Settings.SqlPassword = "secret";
                    Desktop.RunIndexing();

                    var hit = IndexTools.Index.Search("zebra").Single();
                    Assert.Equal("sqlserver://127.0.0.1," + port + "/Sales/dbo.GetOrders", hit.Path);
                    Assert.Equal("dbo.GetOrders", hit.Title);
                    Assert.EndsWith(new string('-', 6000), hit.Text);
                    Assert.Equal(2, IndexTools.Index.Count);

                    // A second Setup gives a new empty index, so only the second run's results are
                    // searched.
                    Desktop.Setup();
                    Program.Settings.SqlServer = "127.0.0.1," + port;
                    Program.Settings.SqlUsername = "sa";
                    Program.Settings.SqlPassword = "wrong";
                    Program.Settings.IndexOutlook = true;
                    Environment.SetEnvironmentVariable("OUTLOOK_MAILBOX", mailbox);
                    var log = new StringWriter();
                    var listener = new TextWriterTraceListener(log);
                    Trace.Listeners.Add(listener);
                    Desktop.RunIndexing();
                    Trace.Listeners.Remove(listener);
                    Environment.SetEnvironmentVariable("OUTLOOK_MAILBOX", null);

                    Assert.Contains("Login failed for user 'sa'", log.ToString());
                    Assert.Single(IndexTools.Index.Search("apple"));
                }
                finally
                {
                    // The stub is killed even when an assertion fails, so it does not outlive the
                    // test.
                    server.Kill();
                }
            }
        }
    }
}
