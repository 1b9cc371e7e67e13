/*
 * Tests the tray monitor end to end by driving Form1's private controls through reflection, mostly
 * on the UI thread through OnUi or BeginInvoke. The service state comes from a file named
 * WinDefend in a temp folder exported as SERVICES_DIR. Real-time protection comes from a registry
 * value, and SetState writes both. Waits poll for about ten seconds, and Dispose ends the program
 * and requires its thread to finish.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace windefmonitor.Tests
{
    // Each test starts the program as Program.Main does, on a thread of its own, and works its Form1.
    public class Form1Tests : IDisposable
    {
        const string RealtimeKey = @"SOFTWARE\Microsoft\Windows Defender\Real-Time Protection";
        /// <summary>
        /// Holds one file per service name; the file's trimmed text is parsed as a
        /// ServiceControllerStatus name.
        /// </summary>
        readonly string services = Path.Combine(Path.GetTempPath(), "windefmonitor-services");
        Thread program;
        Form1 form;

        /// <summary>
        /// Every test starts from a running service with real-time monitoring enabled, since a
        /// value of 0 means not disabled.
        /// </summary>
        public Form1Tests()
        {
            Directory.CreateDirectory(services);
            Environment.SetEnvironmentVariable("SERVICES_DIR", services);
            SetState("Running", 0);
        }

        public void Dispose()
        {
            if (program.IsAlive)
            {
                // Application.Exit is posted to the program's thread so its message loop ends and
                // the entry point returns.
                form.BeginInvoke(new Action(Application.Exit));
            }
            Assert.True(program.Join(10000));
        }

        [Fact]
        public void Start_MonitorsOnThisSystem()
        {
            Start();
            // Monitoring is judged by the private timer1 being enabled once the form exists.
            Assert.True(OnUi(() => Field<System.Windows.Forms.Timer>("timer1").Enabled));
        }

        [Fact]
        public void TurnOff_EndsTheProgram()
        {
            Start();
            // The click is posted without waiting for a result; the test then only requires the
            // program thread to end within ten seconds.
            form.BeginInvoke(new Action(() => Field<ToolStripMenuItem>("exitToolStripMenuItem").PerformClick()));
            Assert.True(program.Join(10000));
        }

        [Fact]
        public void Status_FollowsServiceStateAndRealtimeProtection()
        {
            Start();
            // Each step gives the tooltip text and the icon resource; a stopped service wins over
            // the registry value, and a running service with the value 1 reads as DISABLED.
            ExpectStatus("ACTIVE", "RUNNING", "winDef16_Enabled");
            SetState("Stopped", 0);
            ExpectStatus("INACTIVE", "STOPPED", "winDef16_Disabled");
            SetState("Stopped", 1);
            ExpectStatus("INACTIVE", "STOPPED", "winDef16_Disabled");
            SetState("Running", 1);
            ExpectStatus("DISABLED", "RUNNING", "winDef16_Disabled");
            // With the value removed, a running service is expected to read as ACTIVE again.
            Registry.LocalMachine.CreateSubKey(RealtimeKey).DeleteValue("DisableRealtimeMonitoring");
            ExpectStatus("ACTIVE", "RUNNING", "winDef16_Enabled");
            // Without the file, reading the service status throws InvalidOperationException, and
            // the form is expected to show the stopped state.
            File.Delete(Path.Combine(services, "WinDefend"));
            ExpectStatus("INACTIVE", "STOPPED", "winDef16_Disabled");
        }

        [Fact]
        public void About_OpensModalDialogWithNameAndVersion_OkClosesIt()
        {
            Start();
            bool returned = false;
            // Posted rather than run through OnUi because the click does not return while the
            // modal dialog is open, so returned stays false until OK closes it.
            form.BeginInvoke(new Action(() => { Field<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick(); returned = true; }));
            Form2 about = (Form2)WaitForForm(f => f is Form2);
            string texts = OnUi(() => string.Join("|", about.Controls.Cast<Control>().Select(c => c.Text)));
            Assert.Contains("Windows Defender Monitor", texts);
            Assert.Contains("Version " + typeof(Form1).Assembly.GetName().Version, texts);
            Assert.False(returned);
            OnUi(() => { about.Controls.OfType<Button>().Single().PerformClick(); return 0; });
            Assert.True(WaitFor(() => returned));
        }

        [Fact]
        public void OpenDefender_StartsItsWindow_OrSaysWhyNot()
        {
            // The folder is removed first so the first click meets a missing folder and shows an
            // "Error" box, and the folder without MSASCui.exe shows "Fatal error".
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "/Windows Defender";
            string log = Path.Combine(services, "opened.log");
            // Each launch is expected to add one line to this log, so it is deleted to start the
            // count at zero.
            Environment.SetEnvironmentVariable("DEFENDER_OPENED_LOG", log);
            File.Delete(log);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Start();
            ClickOpenAndCloseBox("Error");
            Directory.CreateDirectory(folder);
            ClickOpenAndCloseBox("Fatal error");
            File.Copy(Path.Combine(SourceFolder(), "../stubs/MSASCui.exe"), folder + "/MSASCui.exe");
            OnUi(() => { Field<ToolStripMenuItem>("openWindowsDefenderToolStripMenuItem").PerformClick(); return 0; });
            Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 1));
            // OnDoubleClick is protected on NotifyIcon, so reflection raises a tray double-click,
            // which should launch a second time.
            OnUi(() => typeof(NotifyIcon).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<NotifyIcon>("notifyIcon1"), new object[] { EventArgs.Empty }));
            Assert.True(WaitFor(() => File.ReadAllLines(log).Length == 2));
        }

        void Start()
        {
            program = new Thread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null));
            // Windows Forms needs a single-threaded apartment, as Main's STAThread attribute gives
            // it.
            program.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the test process alive if the program hangs.
            program.IsBackground = true;
            program.Start();
            // The handle must exist before BeginInvoke can post to the form, so the wait covers
            // both finding Form1 and its handle.
            Assert.True(WaitFor(() => (form = Application.OpenForms.OfType<Form1>().FirstOrDefault()) != null && form.IsHandleCreated));
        }

        void SetState(string service, int disableRealtimeMonitoring)
        {
            File.WriteAllText(Path.Combine(services, "WinDefend"), service);
            Registry.LocalMachine.CreateSubKey(RealtimeKey).SetValue("DisableRealtimeMonitoring", disableRealtimeMonitoring);
        }

        void ExpectStatus(string defender, string service, string icon)
        {
            string expected = "Windows Defender: " + defender + Environment.NewLine + "Service: " + service;
            // The poll's result is ignored so that the assertion after it reports the actual text
            // on failure.
            WaitFor(() => OnUi(() => Field<NotifyIcon>("notifyIcon1").Text) == expected);
            Assert.Equal(expected, OnUi(() => Field<NotifyIcon>("notifyIcon1").Text));
            Icon resource = (Icon)new ResourceManager("windefmonitor.Properties.Resources", typeof(Form1).Assembly).GetObject(icon);
            // Icons are compared by their pixel at (8, 8), the middle of a 16-pixel icon, not by
            // object identity.
            Assert.Equal(resource.ToBitmap().GetPixel(8, 8), OnUi(() => Field<NotifyIcon>("notifyIcon1").Icon.ToBitmap().GetPixel(8, 8)));
        }

        void ClickOpenAndCloseBox(string caption)
        {
            form.BeginInvoke(new Action(() => Field<ToolStripMenuItem>("openWindowsDefenderToolStripMenuItem").PerformClick()));
            Form box = WaitForForm(f => f.Text == caption);
            OnUi(() => { box.Close(); return 0; });
        }

        Form WaitForForm(Func<Form, bool> match)
        {
            Form found = null;
            Assert.True(WaitFor(() => (found = OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(match))) != null));
            return found;
        }

        T Field<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        T OnUi<T>(Func<T> call)
        {
            IAsyncResult result = form.BeginInvoke(call);
            // A UI call that does not finish within ten seconds fails the test instead of blocking
            // it.
            Assert.True(result.AsyncWaitHandle.WaitOne(10000));
            return (T)form.EndInvoke(result);
        }

        static bool WaitFor(Func<bool> condition)
        {
            // 100 tries with a 100 ms sleep give about ten seconds; InvalidOperationException
            // counts as not yet true.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    if (condition())
                    {
                        return true;
                    }
                }
                catch (InvalidOperationException)
                {
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// CallerFilePath fills in this source file's compile-time path, so "../stubs" resolves
        /// beside the tests folder.
        /// </summary>
        static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }
    }
}
