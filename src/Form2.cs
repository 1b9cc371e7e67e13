/*
 * Shows the About dialog and fills its version label from the running assembly's version.
 */
using System.Reflection;
using System.Windows.Forms;

namespace windefmonitor
{
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
            this.labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
