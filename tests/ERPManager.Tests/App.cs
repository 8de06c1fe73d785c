using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ERPManager.Database;
using ERPManager.Global;
using Xunit;

// The program keeps its session in statics and its backup folder under the working folder: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ERPManager.Tests
{
    /// <summary>
    /// ERPManager as Program starts it (Program.Main on a UI thread of its own), beside the SQL Server stand-in
    /// on a free port with a fresh database made from erp.sql, in a fresh working folder that holds the backup
    /// folder (erpFilePathC, whose backslashes MONO_IOMAP=all turns into folders).
    /// </summary>
    public sealed class App : IDisposable
    {
        public const string BackupFolder = "C:/BelbevexBank/InsideBank/ERPBackup";
        // DirectoryInfo.Exists does not map backslashes under Mono: links named like the program's folders (as in
        // the README) let checkErpBackupFolder and the file dialog find them.
        public const string InsideBankRoot = @"C:\BelbevexBank\InsideBank";
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public readonly int Port;
        public readonly ERPMain Main;
        /// <summary>The texts of the MessageBoxes shown, each answered with Yes (or OK).</summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>What the file dialog picks; null presses Cancel.</summary>
        public string File;
        readonly Process stub;
        readonly Thread ui;

        public App()
        {
            string work = Path.Combine(Path.GetTempPath(), "erpmanager-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(work, BackupFolder));
            Directory.SetCurrentDirectory(work);
            Shell("ln -s C:/BelbevexBank/InsideBank '" + InsideBankRoot + "' && ln -s " + BackupFolder + " '" + InsideBankRoot + "\\ERPBackup'");

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            stub = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(root, "stubs/SqlServerStub/bin/Debug/net10.0/SqlServerStub.dll") + "\" " + Port + " erp.db")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            stub.StandardOutput.ReadLine(); // listening
            stub.StandardOutput.BaseStream.CopyToAsync(Stream.Null);

            SessionERP._dbconnect = null; // as in a new process: an earlier run may have left its dialog open
            ERPMain[] earlier = Application.OpenForms.Cast<Form>().ToArray().OfType<ERPMain>().ToArray();
            ui = new Thread(() => typeof(ERPMain).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            for (int i = 0; Main == null; i++, Thread.Sleep(20))
            {
                Assert.True(i < 1000, "ERPMain did not open");
                Main = Application.OpenForms.Cast<Form>().ToArray().OfType<ERPMain>().FirstOrDefault(f => f.IsHandleCreated && !earlier.Contains(f));
            }
        }

        /// <summary>A field of ERPMain: its controls and dbm.</summary>
        public object this[string field]
        {
            get { return Ui(() => typeof(ERPMain).GetField(field, Members).GetValue(Main)); }
        }

        public DatabaseManager Dbm
        {
            get { return (DatabaseManager)this["dbm"]; }
        }

        public string Text(string control)
        {
            object c = this[control];
            return Ui(() => (string)c.GetType().GetProperty("Text").GetValue(c));
        }

        public bool Visible(string control)
        {
            return Ui(() => ((Control)this[control]).Visible);
        }

        /// <summary>Calls a method of ERPMain as the program does; handlers get (null, EventArgs.Empty).</summary>
        public void Call(string method)
        {
            MethodInfo m = typeof(ERPMain).GetMethod(method, Members);
            Run(() => m.Invoke(Main, m.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty }));
        }

        /// <summary>메뉴 > 접속: fills the DB connection dialog and presses 접속; returns the dialog.</summary>
        public Form Connect(int port)
        {
            Call("접속ToolStripMenuItem_Click");
            Form dialog = SessionERP._dbconnect;
            Run(() =>
            {
                foreach (string field in new[] { "tbServerIP=127.0.0.1", "tbPort=" + port, "tbDBName=ERP", "tbUserID=sa", "tbPassword=secret" })
                    dialog.Controls[field.Split('=')[0]].Text = field.Split('=')[1];
                ((Button)dialog.AcceptButton).PerformClick();
            });
            return dialog;
        }

        /// <summary>The one backup file in the backup folder.</summary>
        public static string BackupFile()
        {
            return Directory.GetFiles(BackupFolder, "ERPConInfo_*.txt").Single();
        }

        /// <summary>The log.txt beside the backups.</summary>
        public static string Log()
        {
            return System.IO.File.ReadAllText(Path.Combine(BackupFolder, "log.txt"));
        }

        /// <summary>The rows of a table as the program reads them, one line a row.</summary>
        public string Table(string name)
        {
            DataTable dt;
            Assert.Equal(0, Dbm.ExecuteReader("select * from " + name, out dt));
            return string.Join("\n", dt.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        public T Ui<T>(Func<T> f)
        {
            return (T)Main.Invoke(f);
        }

        /// <summary>Runs f on the UI thread and answers the modal forms that it shows meanwhile.</summary>
        void Run(Action f)
        {
            IAsyncResult call = Main.BeginInvoke(f);
            var answered = new HashSet<Form>();
            while (!call.IsCompleted)
            {
                foreach (Form modal in Application.OpenForms.Cast<Form>().ToArray().Where(m => m.Modal && m.Visible))
                {
                    if (modal.GetType().Name == "MessageBoxForm" && answered.Add(modal))
                        Messages.Add((string)modal.GetType().GetField("msgbox_text", Members).GetValue(modal));
                    modal.BeginInvoke(new Action(() => Answer(modal)));
                }
                Thread.Sleep(50);
            }
            Main.EndInvoke(call);
        }

        void Answer(Form modal)
        {
            if (modal.IsDisposed || !modal.Visible)
                return;
            if (modal.GetType().Name == "MessageBoxForm")
                modal.DialogResult = DialogResult.Yes;
            else if (File == null)
                ((Button)modal.CancelButton).PerformClick();
            else
            {
                Control label = modal.Controls.Cast<Control>().Single(c => c.Text == "File name:");
                modal.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = Path.GetFullPath(File);
                ((Button)modal.AcceptButton).PerformClick();
            }
        }

        public bool Ended(int milliseconds)
        {
            return ui.Join(milliseconds);
        }

        public static void Shell(string command)
        {
            Process.Start(new ProcessStartInfo("sh", "-c \"" + command + "\"") { UseShellExecute = false }).WaitForExit();
        }

        public void Dispose()
        {
            if (ui.IsAlive)
                Main.BeginInvoke(new Action(Main.Close));
            bool ended = ui.Join(10000);
            stub.Kill();
            stub.WaitForExit();
            Assert.True(ended, "closing ERPMain did not end the program");
        }
    }
}
