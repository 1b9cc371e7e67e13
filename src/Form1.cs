/*
 * Runs a hidden tray monitor for the WinDefend service and the real-time protection registry
 * setting. Once the constructor enables timer1, each tick calls Status, which combines Srvc_WinDef
 * (service state) and IsRealTimeMonitoringEnabled (registry flag) into the notify icon's tooltip
 * and image. The form itself stays invisible, so the user works only through the tray icon.
 * Double-clicking it or choosing the first menu item launches the Defender UI from Program Files;
 * the other items show Form2 as an about box or exit the application.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ServiceProcess;
using Microsoft.Win32;

namespace windefmonitor
{
    public partial class Form1 : Form
    {

        
        /// <summary>
        /// InitializeComponent must run before the OS check because timer1 and notifyIcon1 are
        /// created there. When any of the listed OS checks returns true, a message box is shown and
        /// the timer is never started, so the icon keeps the designer's tooltip "Windows Defender
        /// Monitor" and never updates.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            if (WinOperatingSystem.IsWindows7() || WinOperatingSystem.IsWindowsVista() || WinOperatingSystem.IsWindowsVistaSP2() || WinOperatingSystem.IsWindowsXP() || WinOperatingSystem.IsWindowsXP64())
            {
                MessageBox.Show("Error detected, this app works only on Windows XP, or newer operative systems.", "Unsupported operative system.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                this.timer1.Enabled = true;
                this.timer1.Start();
            }
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.Status();
        }
        /// <summary>
        /// The four branches cover every combination of the two booleans. If the service is not
        /// running, the result is INACTIVE/STOPPED whatever the registry says. If it is running but
        /// the registry flag is off, the result is DISABLED. Only running plus enabled gives ACTIVE
        /// and the Enabled icon. Each condition calls both helpers again, so one tick can query the
        /// service and the registry several times.
        /// </summary>
        private void Status()
        {
            if ((Srvc_WinDef() == false) && (IsRealTimeMonitoringEnabled() == false))
            {
                this.notifyIcon1.Text = "Windows Defender: INACTIVE" + Environment.NewLine + "Service: STOPPED";
                this.notifyIcon1.Icon = Properties.Resources.winDef16_Disabled;
            }
            else if ((Srvc_WinDef() == false) && (IsRealTimeMonitoringEnabled() == true))
            {
                this.notifyIcon1.Text = "Windows Defender: INACTIVE" + Environment.NewLine + "Service: STOPPED";
                this.notifyIcon1.Icon = Properties.Resources.winDef16_Disabled;
            }
            else if ((Srvc_WinDef() == true) && (IsRealTimeMonitoringEnabled() == false))
            {
               this.notifyIcon1.Text = "Windows Defender: DISABLED" + Environment.NewLine + "Service: RUNNING";
               this.notifyIcon1.Icon = Properties.Resources.winDef16_Disabled;
            }
            else
            {
                this.notifyIcon1.Text = "Windows Defender: ACTIVE" + Environment.NewLine + "Service: RUNNING";
                this.notifyIcon1.Icon = Properties.Resources.winDef16_Enabled;
            }
        }
        /// <summary>
        /// Reads DisableRealtimeMonitoring under HKLM. A missing key (null via ?.) or a missing
        /// value falls back to 0 and returns true; a stored 1 returns false. Any exception returns
        /// false, including access errors or an InvalidCastException when the value isn't a 32-bit
        /// integer.
        /// </summary>
        private bool IsRealTimeMonitoringEnabled()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows Defender\Real-Time Protection"))
                {
                    int value = (int)(key?.GetValue("DisableRealtimeMonitoring") ?? 0);
                    return value == 0;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Only the Running state counts as running. Stopped, paused and every pending state, for
        /// example StartPending during boot, yield false.
        /// </summary>
        private bool Srvc_WinDef()
        {
            bool isRunning = false;
            ServiceController controller = new ServiceController();
            controller.ServiceName = "WinDefend";
            ServiceControllerStatus status;
            try
            {
                // Reading Status throws InvalidOperationException when no service with this name
                // exists, and that case is reported as not running.
                status = controller.Status;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            finally
            {
                // The finally block disposes the controller on both the return and the
                // fall-through paths. The switch below uses the status copied into the local
                // before disposal.
                controller.Dispose();
            }
            switch (status)
            {
                case ServiceControllerStatus.Running:
                    isRunning = true;
                    break;
                case ServiceControllerStatus.Stopped:
                    isRunning = false;
                    break;
                case ServiceControllerStatus.Paused:
                    isRunning = false;
                    break;
                case ServiceControllerStatus.ContinuePending:
                    isRunning = false;
                    break;
                case ServiceControllerStatus.StartPending:
                    isRunning = false;
                    break;
                case ServiceControllerStatus.StopPending:
                    isRunning = false;
                    break;
                case ServiceControllerStatus.PausePending:
                    isRunning = false;
                    break;

            }
            return isRunning;
        }

        /// <summary>
        /// Hiding here, together with the designer's Opacity 0, ShowInTaskbar false and Minimized
        /// state, keeps the window out of sight, leaving only the tray icon.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.Hide();
            this.WindowState = FormWindowState.Minimized;
        }
        private void Execute()
        {
        }

        private void _OnRegChanged(object sender, EventArgs e)
        {
            bool realTimeEnabled = false;
            int value = 0;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows Defender\Real-Time Protection"))
                {
                    value = (int)(key?.GetValue("DisableRealtimeMonitoring") ?? 0);
                    realTimeEnabled = value == 0;
                }
            }
            catch
            {
                realTimeEnabled = false;
            }
        }
        private void OnRegChanged(object sender, EventArgs e)
        {
            bool realTimeEnabled = false;
            int value = 0;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows Defender\Real-Time Protection"))
                {
                    value = (int)(key?.GetValue("DisableRealtimeMonitoring") ?? 0);
                    realTimeEnabled = value == 0;
                }
            }
            catch
            {
                realTimeEnabled = false;
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Application.Exit ends the message loop; the notify icon is disposed through the
            // components container in Dispose.
            Application.Exit();
        }

        /// <summary>
        /// Only the Windows Defender folder is checked, not MSASCui.exe itself. If the folder
        /// exists but the executable doesn't, Process.Start throws and the catch shows the
        /// exception message instead of the "Not found" box.
        /// </summary>
        private void openWindowsDefenderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string defenderFolder = folderPath + @"\Windows Defender";
            string defenderPath = defenderFolder + @"\MSASCui.exe";
            if (Directory.Exists(defenderFolder))
            {
                try
                {
                    Process.Start(defenderPath);
                }
                catch (Exception exception)
                {
                    string message = exception.Message + " - " + exception.Data;
                    MessageBox.Show(message, "Fatal error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Not found, Is Windows Defender installed?", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the about box closes. A form shown modally is not disposed
            // on close, hence the explicit Dispose afterwards.
            Form2 aboutForm = new Form2();
            aboutForm.ShowDialog();
            aboutForm.Dispose();
        }

        /// <summary>
        /// Behaves the same as the Open Windows Defender menu item: it builds the same path and
        /// shows the same error boxes.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string defenderFolder = folderPath + @"\Windows Defender";
            string defenderPath = defenderFolder + @"\MSASCui.exe";
            if (Directory.Exists(defenderFolder))
            {
                try
                {
                    Process.Start(defenderPath);
                }
                catch (Exception exception)
                {
                    string message = exception.Message + " - " + exception.Data;
                    MessageBox.Show(message, "Fatal error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Not found, Is Windows Defender installed?", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timers, notify icon and context menu were all created with this container, so
            // disposing it releases each of them, including removing the tray icon.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }


}
