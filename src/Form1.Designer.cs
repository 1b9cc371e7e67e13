using System.Windows;
using System.ComponentModel;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Collections.Generic;
using windefmonitor.Properties;
namespace windefmonitor
{
	public partial class Form1 : Form
	{
		// Fields
		private Timer timer1;
		private NotifyIcon notifyIcon1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem openWindowsDefenderToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem3;
		private ToolStripMenuItem exitToolStripMenuItem;
		private Timer timer2;
		private IContainer components = null;

		// Methods
		private void InitializeComponent()
		{
			this.components = new Container();
			this.timer1 = new Timer(this.components);
			this.notifyIcon1 = new NotifyIcon(this.components);
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.openWindowsDefenderToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem2 = new ToolStripSeparator();
			this.aboutToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem3 = new ToolStripSeparator();
			this.exitToolStripMenuItem = new ToolStripMenuItem();
			this.timer2 = new Timer(this.components);
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			this.contextMenuStrip1.SuspendLayout();
			base.SuspendLayout();
			this.timer1.Enabled = false;
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
			this.notifyIcon1.Icon = (Icon) resources.GetObject("$this.Icon");
			this.notifyIcon1.Text = "Windows Defender Monitor";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.DoubleClick += new EventHandler(this.notifyIcon1_DoubleClick);
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.openWindowsDefenderToolStripMenuItem, this.toolStripMenuItem2, this.aboutToolStripMenuItem, this.toolStripMenuItem3, this.exitToolStripMenuItem });
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.RenderMode = ToolStripRenderMode.System;
			this.contextMenuStrip1.Size = new Size(216, 104);
			this.openWindowsDefenderToolStripMenuItem.Font = new Font("Segoe UI", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.openWindowsDefenderToolStripMenuItem.Name = "openWindowsDefenderToolStripMenuItem";
			this.openWindowsDefenderToolStripMenuItem.Size = new Size(215, 22);
			this.openWindowsDefenderToolStripMenuItem.Text = "Open Windows Defender";
			this.openWindowsDefenderToolStripMenuItem.Click += new EventHandler(this.openWindowsDefenderToolStripMenuItem_Click);
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new Size(212, 6);
			this.aboutToolStripMenuItem.Image = Resources.About;
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new Size(215, 22);
			this.aboutToolStripMenuItem.Text = "About";
			this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new Size(212, 6);
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new Size(215, 22);
			this.exitToolStripMenuItem.Text = "Turn Off Defender Monitor";
			this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(138, 104);
			base.Icon = (Icon) resources.GetObject("$this.Icon1");
			base.MinimizeBox = false;
			base.Name = "Form1";
			this.Opacity = 0.0;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.Manual;
			this.Text = "Windows Defender Monitor";
			this.WindowState = FormWindowState.Minimized;
			base.Load += new EventHandler(this.Form1_Load);
			this.contextMenuStrip1.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
