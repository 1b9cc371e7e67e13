using System.Drawing;
using System.Windows.Forms;
namespace windefmonitor
{
	public partial class Form2 : Form
	{
		// Fields
		private Label labelProductName;
		private Label labelVersion;
		private Button okButton;

		// Methods
		private void InitializeComponent()
		{
			this.labelProductName = new Label();
			this.labelVersion = new Label();
			this.okButton = new Button();
			base.SuspendLayout();
			this.labelProductName.Location = new Point(12, 12);
			this.labelProductName.Name = "labelProductName";
			this.labelProductName.Size = new Size(200, 17);
			this.labelProductName.Text = "Windows Defender Monitor";
			this.labelVersion.Location = new Point(12, 35);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new Size(200, 17);
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(137, 60);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "OK";
			base.AcceptButton = this.okButton;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(224, 95);
			base.Controls.Add(this.labelProductName);
			base.Controls.Add(this.labelVersion);
			base.Controls.Add(this.okButton);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form2";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "About";
			base.ResumeLayout(false);
		}
	}
}
