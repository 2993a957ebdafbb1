// Stand-in for the console's dashboard panel (LandetroAppFramework.UI.DashboardPanel): a title bar
// showing Title above the client panel pnlClient, with the properties that the designer code sets.
using System.Drawing;
using System.Windows.Forms;

namespace LandetroAppFramework.UI
{
    public enum BorderType
    {
        None
    }

    public class DashboardPanel : UserControl
    {
        protected Panel pnlClient;
        private Label titleBar;

        public DashboardPanel()
        {
            pnlClient = new Panel();
            pnlClient.Name = "pnlClient";
            pnlClient.Dock = DockStyle.Fill;
            titleBar = new Label();
            titleBar.Dock = DockStyle.Top;
            titleBar.Height = 20;
            titleBar.Font = new Font(Font, FontStyle.Bold);
            titleBar.BackColor = SystemColors.ActiveCaption;
            titleBar.ForeColor = SystemColors.ActiveCaptionText;
            Controls.Add(pnlClient);
            Controls.Add(titleBar);
        }

        public string Title
        {
            get { return titleBar.Text; }
            set { titleBar.Text = value; }
        }

        public BorderType Border { get; set; }

        public int ColoumnSpan { get; set; }

        public bool Expanded { get; set; }

        public Image Image { get; set; }
    }
}
