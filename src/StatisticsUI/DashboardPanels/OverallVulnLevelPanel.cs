/*
 * Shows one dashboard figure, the average vulnerability level of the unique computers, as a
 * category caption and a matching picture. Refresh computes the figure from database data, sends
 * it to the controls through PopulateUiControls and stores it in the LastStatistics singleton.
 * LoadLastStatistics later shows that stored value again without any database data. The two static
 * mapping methods turn a level into caption text and into an image. When there is nothing to show,
 * both paths raise noComputersLabel in front of the other controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using LANDETROLoggingUtils;

namespace StatisticsUI.DashboardPanels
{
    public class OverallVulnLevelPanel : LandetroAppFramework.UI.DashboardPanel
    {
        #region Variables
        /// <summary>
	    /// Required designer variable.
	    /// </summary>
        private Label titleLabel;
        private Label descLabel;
        private Label vulnLevelLabel;
        private PictureBox vulnPicture;
        private Label noComputersLabel;
	    /// <summary>
	    /// InitializeComponent never assigns this container, so Dispose finds it null and skips it
	    /// unless designer code adds components to it.
	    /// </summary>
	    private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        public OverallVulnLevelPanel()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}
        #endregion

        #region Auxiliary functions
        // Calculate the average vulnerability level of the unique computers
        public void Refresh( bool isDbEmpty, DbUniqueComputers uniqueDbComputers)
        {
            // When the database is empty, the caption, picture and LastStatistics keep their old
            // values; the label only covers them.
            if (isDbEmpty)
            {
                noComputersLabel.Visible = true;
                noComputersLabel.BringToFront();
            }
            else
            {
                noComputersLabel.Visible = false;

                try
                {
                    int tot = 0;
                    int count = 0;

                    // Calculate the total avg vuln level and count the number of unique computers
                    foreach (DbComputer p in uniqueDbComputers.Computers.Values)
                    {
                        // Levels of zero or less count toward neither the sum nor the count. For
                        // example, levels 0, 3 and 8 give (3 + 8) / 2 = 5, with integer division
                        // dropping the .5, and not 11 / 3 = 3.
                        if (p.VulnLevel > 0)
                        {
                            tot += p.VulnLevel;
                            count++;
                        }
                    }

                    // If no computer has a positive level, the guard avoids dividing by zero and
                    // yields 0, which shows the NA caption and the vl0 image.
                    int avgVuln = (count == 0) ? 0 : tot / count;

                    PopulateUiControls(avgVuln);

                    // The average is stored only after the controls are updated, so if
                    // PopulateUiControls throws, the stored value is not replaced.
                    LastStatistics.GetInstance.OverallVulnLevel = avgVuln;
                }
                catch (Exception e)
                {
                    // The exception is logged and swallowed, so the caller cannot see the failure
                    // and the panel keeps whatever it showed before.
                    LANDETROLog.LogError("Exception appeared while refreshing the Overall Vulnerability Level Panel : " + e.Message);
                }
            }
        }

        public void PopulateUiControls( int vulnLevel)
        {
            vulnLevelLabel.Text = GetVulnLevelCategoryText(vulnLevel);
            vulnPicture.Image = GetVulnImage(vulnLevel);
        }

        /// <summary>
        /// Maps 0 to NA, 1–4 to Low, 5–7 to Medium, 8–10 to High, and anything above 10 to an empty
        /// string. A negative value passes the `&lt;= 4` test, so -2 gives Low.
        /// </summary>
        public static string GetVulnLevelCategoryText(int vulnLevelValue)
        {
            if (vulnLevelValue == 0)
            {
                return Properties.Resources.VulnLevel_NA;
            }
            else if (vulnLevelValue <= 4)
            {
                return Properties.Resources.VulnLevel_Low;
            }
            else if (vulnLevelValue <= 7)
            {
                return Properties.Resources.VulnLevel_Medium;
            }
            else if (vulnLevelValue <= 10)
            {
                return Properties.Resources.VulnLevel_High;
            }
            else
            {
                return "";
            }
        }
 
        /// <summary>
        /// Each level from 0 to 10 has its own image; any other value, negative or above 10, gets
        /// the vl0 image. For example, 12 shows vl0 next to an empty caption.
        /// </summary>
        public static Image GetVulnImage(int vulnLevelValue)
        {
            switch (vulnLevelValue)
            {
                case 0:
                    return StatisticsUI.Properties.Resources.vl0;
                case 1:
                    return StatisticsUI.Properties.Resources.vl1;
                case 2:
                    return StatisticsUI.Properties.Resources.vl2;
                case 3:
                    return StatisticsUI.Properties.Resources.vl3;
                case 4:
                    return StatisticsUI.Properties.Resources.vl4;
                case 5:
                    return StatisticsUI.Properties.Resources.vl5;
                case 6:
                    return StatisticsUI.Properties.Resources.vl6;
                case 7:
                    return StatisticsUI.Properties.Resources.vl7;
                case 8:
                    return StatisticsUI.Properties.Resources.vl8;
                case 9:
                    return StatisticsUI.Properties.Resources.vl9;
                case 10:
                    return StatisticsUI.Properties.Resources.vl10;
                default:
                    return StatisticsUI.Properties.Resources.vl0;
            }
        }

        public void LoadLastStatistics()
        {
            // This path reads only the singleton's stored figure and does no database work, so it
            // relies on an earlier Refresh having saved one.
            if (!LastStatistics.GetInstance.Exists)
            {
                noComputersLabel.Visible = true;
                noComputersLabel.BringToFront();
            }
            else
            {
                noComputersLabel.Visible = false;
                PopulateUiControls(LastStatistics.GetInstance.OverallVulnLevel);
            }
        }
        #endregion

        #region Windows Form Designer generated code
        #region Dispose
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is true, the call came from Dispose and owned components are
			// released. When it is false, only the base cleanup runs.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverallVulnLevelPanel));
            this.titleLabel = new System.Windows.Forms.Label();
            this.descLabel = new System.Windows.Forms.Label();
            this.vulnLevelLabel = new System.Windows.Forms.Label();
            this.vulnPicture = new System.Windows.Forms.PictureBox();
            this.noComputersLabel = new System.Windows.Forms.Label();
            this.pnlClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vulnPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlClient
            // 
            this.pnlClient.AccessibleDescription = null;
            this.pnlClient.AccessibleName = null;
            resources.ApplyResources(this.pnlClient, "pnlClient");
            this.pnlClient.BackgroundImage = null;
            this.pnlClient.Controls.Add(this.vulnPicture);
            this.pnlClient.Controls.Add(this.vulnLevelLabel);
            this.pnlClient.Controls.Add(this.descLabel);
            this.pnlClient.Controls.Add(this.titleLabel);
            this.pnlClient.Controls.Add(this.noComputersLabel);
            this.pnlClient.Font = null;
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // descLabel
            // 
            this.descLabel.AccessibleDescription = null;
            this.descLabel.AccessibleName = null;
            resources.ApplyResources(this.descLabel, "descLabel");
            this.descLabel.Font = null;
            this.descLabel.Name = "descLabel";
            // 
            // vulnLevelLabel
            // 
            this.vulnLevelLabel.AccessibleDescription = null;
            this.vulnLevelLabel.AccessibleName = null;
            resources.ApplyResources(this.vulnLevelLabel, "vulnLevelLabel");
            this.vulnLevelLabel.Name = "vulnLevelLabel";
            // 
            // vulnPicture
            // 
            this.vulnPicture.AccessibleDescription = null;
            this.vulnPicture.AccessibleName = null;
            resources.ApplyResources(this.vulnPicture, "vulnPicture");
            this.vulnPicture.BackgroundImage = null;
            this.vulnPicture.Font = null;
            this.vulnPicture.Image = global::StatisticsUI.Properties.Resources.vl10;
            this.vulnPicture.ImageLocation = null;
            this.vulnPicture.Name = "vulnPicture";
            this.vulnPicture.TabStop = false;
            // 
            // noComputersLabel
            // 
            this.noComputersLabel.AccessibleDescription = null;
            this.noComputersLabel.AccessibleName = null;
            resources.ApplyResources(this.noComputersLabel, "noComputersLabel");
            this.noComputersLabel.Font = null;
            this.noComputersLabel.Name = "noComputersLabel";
            // 
            // OverallVulnLevelPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "OverallVulnLevelPanel";
            this.pnlClient.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vulnPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		#endregion
    }
}
