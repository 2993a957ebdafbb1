namespace StatisticsUI.DashboardPanels
{
    partial class VulnLevelsOverTimePanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VulnLevelsOverTimePanel));
            Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series series1 = new Dundas.Charting.WinControl.Series();
            Dundas.Charting.WinControl.Series series2 = new Dundas.Charting.WinControl.Series();
            this.vulnLevelsOverTimeChart = new Dundas.Charting.WinControl.Chart();
            this.noComputersLabel = new System.Windows.Forms.Label();
            this.noVulnLevelLabel = new System.Windows.Forms.Label();
            this.dashboardPanel1 = new LandetroAppFramework.UI.DashboardPanel();
            this.pnlClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vulnLevelsOverTimeChart)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlClient
            // 
            this.pnlClient.Controls.Add(this.vulnLevelsOverTimeChart);
            this.pnlClient.Controls.Add(this.noComputersLabel);
            this.pnlClient.Controls.Add(this.noVulnLevelLabel);
            resources.ApplyResources(this.pnlClient, "pnlClient");
            // 
            // vulnLevelsOverTimeChart
            // 
            chartArea1.AxisX.MajorTickMark.Style = Dundas.Charting.WinControl.TickMarkStyle.None;
            chartArea1.AxisX.Margin = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.Name = "Default";
            this.vulnLevelsOverTimeChart.ChartAreas.Add(chartArea1);
            this.vulnLevelsOverTimeChart.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.vulnLevelsOverTimeChart, "vulnLevelsOverTimeChart");
            legend1.Alignment = System.Drawing.StringAlignment.Center;
            legend1.BorderColor = System.Drawing.Color.Black;
            legend1.Name = "Default";
            legend1.ShadowOffset = 1;
            this.vulnLevelsOverTimeChart.Legends.Add(legend1);
            this.vulnLevelsOverTimeChart.Name = "vulnLevelsOverTimeChart";
            this.vulnLevelsOverTimeChart.Palette = Dundas.Charting.WinControl.ChartColorPalette.Pastel;
            series1.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            series1.BorderWidth = 2;
            series1.ChartType = "Line";
            series1.Name = "Series1";
            series1.PaletteCustomColors = new System.Drawing.Color[0];
            series1.ShadowOffset = 1;
            series1.XValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            series1.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            series2.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            series2.BorderWidth = 2;
            series2.ChartType = "Line";
            series2.Name = "Series2";
            series2.PaletteCustomColors = new System.Drawing.Color[0];
            series2.ShadowOffset = 1;
            series2.XValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            series2.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            this.vulnLevelsOverTimeChart.Series.Add(series1);
            this.vulnLevelsOverTimeChart.Series.Add(series2);
            // 
            // noComputersLabel
            // 
            resources.ApplyResources(this.noComputersLabel, "noComputersLabel");
            this.noComputersLabel.Name = "noComputersLabel";
            // 
            // noVulnLevelLabel
            // 
            resources.ApplyResources(this.noVulnLevelLabel, "noVulnLevelLabel");
            this.noVulnLevelLabel.Name = "noVulnLevelLabel";
            // 
            // dashboardPanel1
            // 
            this.dashboardPanel1.BackColor = System.Drawing.Color.White;
            this.dashboardPanel1.Border = LandetroAppFramework.UI.BorderType.None;
            this.dashboardPanel1.ColoumnSpan = 1;
            this.dashboardPanel1.Expanded = true;
            this.dashboardPanel1.Image = null;
            resources.ApplyResources(this.dashboardPanel1, "dashboardPanel1");
            this.dashboardPanel1.Name = "dashboardPanel1";
            this.dashboardPanel1.TabStop = false;
            // 
            // VulnLevelsOverTimePanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VulnLevelsOverTimePanel";
            this.pnlClient.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vulnLevelsOverTimeChart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label noComputersLabel;
        private System.Windows.Forms.Label noVulnLevelLabel;
        private LandetroAppFramework.UI.DashboardPanel dashboardPanel1;
        private Dundas.Charting.WinControl.Chart vulnLevelsOverTimeChart;
    }
}
