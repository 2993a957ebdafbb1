using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using LANDETROLoggingUtils;
using LandetroAppFramework.UI;
using LsapiDotnet;
using StatisticsUI.Properties;

namespace StatisticsUI.DashboardPanels
{
    /// <summary>
    /// User control that displays overall vulnerability stats in a time graph format
    /// </summary>
    public partial class VulnLevelsOverTimePanel : DashboardPanel
    {
        /// <summary>
        /// The most scans the chart is meant to show; nothing reads it.
        /// </summary>
        private const int MAX_SCANS_DISPLAYED = 20;

        /// <summary>
        /// Default constructor - load strings and initialize the legend
        /// </summary>
        public VulnLevelsOverTimePanel()
        {
            // Must run first, because it creates the chart and its legend, which the code below
            // indexes with [0].
            InitializeComponent();

            //Set the size for the legend items to ensure the correct layout when fonts get smaller
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Clear();

            // The legend is built by hand and series have ShowInLegend = false, so the legend
            // always lists these four entries in this order, whatever the series hold.
            var highLegendItem = new LegendItem();
            highLegendItem.Color = ComputersByVulnLevelPanel.HIGH_VULNLEVEL_COLOR;
            highLegendItem.ShadowOffset = 1;
            highLegendItem.Name = Resources.VulnLevel_High;
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Add(highLegendItem);

            var mediumLegendItem = new LegendItem();
            mediumLegendItem.Color = ComputersByVulnLevelPanel.MEDIUM_VULNLEVEL_COLOR;
            mediumLegendItem.ShadowOffset = 1;
            mediumLegendItem.Name = Resources.VulnLevel_Medium;
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Add(mediumLegendItem);

            var lowLegendItem = new LegendItem();
            lowLegendItem.Color = ComputersByVulnLevelPanel.LOW_VULNLEVEL_COLOR;
            lowLegendItem.ShadowOffset = 1;
            lowLegendItem.Name = Resources.VulnLevel_Low;
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Add(lowLegendItem);

            var naLegendItem = new LegendItem();
            naLegendItem.Color = ComputersByVulnLevelPanel.NA_VULNLEVEL_COLOR;
            naLegendItem.ShadowOffset = 1;
            naLegendItem.Name = Resources.VulnLevel_NA;
            vulnLevelsOverTimeChart.Legends[0].CustomItems.Add(naLegendItem);

            // Title and both label texts are looked up under the "StatisticsUI" string set,
            // overriding any text applied by the designer resources.
            var ls = new LoadStringsLsapi();
            ls.Initialize("StatisticsUI");
            Title = ls.LoadStringFromLSAPI("IDS_VulnLevels_Title");
            noComputersLabel.Text = ls.LoadStringFromLSAPI("IDS_VulnLevels_NoCompsLbl");
            noVulnLevelLabel.Text = ls.LoadStringFromLSAPI("IDS_VulnLevels_NoVulnLevel");
        }


        /// <summary>
        /// Updates this control's UI with the new data that is given in UniqueComputers
        /// </summary>
        /// <param name="isDbEmpty">Indicated that there are no computers in the database</param>
        /// <param name="uniqueDbComputers">The DB computers that are displayed in the control.
        /// The chart uses the VulnComputersHistory property, the rest are not used.</param>
        public void Refresh(bool isDbEmpty, DbUniqueComputers uniqueDbComputers)
        {
            //If there are no computers to display, display the corresponding label
            if (isDbEmpty)
            {
                // BringToFront keeps the label above the chart, which shares pnlClient with it.
                noComputersLabel.Visible = true;
                noComputersLabel.BringToFront();
            }
            else
            {
                noComputersLabel.Visible = false;
                try
                {
                    // Draws the chart first and then caches the history, so the next startup can
                    // redraw it through LoadLastStatistics. PopulateUiControls logs and swallows
                    // its own exceptions, so the cache is still written when drawing fails.
                    PopulateUiControls(uniqueDbComputers.VulnComputersHistory);
                    LastStatistics.GetInstance.VulnLevelCount = uniqueDbComputers.VulnComputersHistory;
                }
                catch (Exception ex)
                {
                    // Only the message is logged, not the stack trace.
                    LANDETROLog.LogError("Exception appeared while refreshing the Overall Vulnerability Level Panel : "
                                    + ex.Message);
                }
            }
        }

        /// <summary>
        /// Populates the labels with the proper values
        /// </summary>
        private void PopulateUiControls(SerializableDictionary<DateTime, VulnerabilityLevelCount> data)
        {
            try
            {
                var dates = new List<DateTime>();
                var highVulnLevels = new List<int>();
                var mediumVulnLevels = new List<int>();
                var lowVulnLevels = new List<int>();
                var naVulnLevels = new List<int>();
                var noVulnLevelAvailable = true;

                // With empty data the loop doesn't run, noVulnLevelAvailable stays true, and only
                // the "no vulnerability level" label is shown.
                foreach (var date in data.Keys)
                {
                    // A scan where every computer is NA has no level to chart and is left out of
                    // all five lists, so the lists stay the same length and aligned by index.
                    if (data[date].Total != 0)
                    {
                        noVulnLevelAvailable = false;

                        dates.Add(date);
                        naVulnLevels.Add(data[date].Na);
                        lowVulnLevels.Add(data[date].Low);
                        mediumVulnLevels.Add(data[date].Medium);
                        highVulnLevels.Add(data[date].High);
                    }
                }

                // Reached when data is empty or every scan is all NA. Returning here leaves the
                // previously drawn series untouched behind the label.
                if (noVulnLevelAvailable)
                {
                    noVulnLevelLabel.Visible = true;
                    noVulnLevelLabel.BringToFront();
                    return;
                }

                noVulnLevelLabel.Visible = false;

                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.Margin = false; //don't let the chart do its own stuff
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Gray;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.Title = Resources.TimeChart_AxisXTitle;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX2.LabelStyle.Enabled = false;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX2.MajorTickMark.Enabled = false;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX2.MinorTickMark.Enabled = false;

                vulnLevelsOverTimeChart.ChartAreas[0].AxisY.Margin = true;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY.Title = Resources.TimeChart_AxisYTitle;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY.MajorTickMark.Enabled = false;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY.MinorTickMark.Enabled = false;

                vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.Margin = true;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.Enabled = AxisEnabled.True;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.MajorGrid.Enabled = false;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.LabelStyle.Enabled = false;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.MajorTickMark.Enabled = false;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY2.MinorTickMark.Enabled = false;

                // Safe to index, because reaching this point means at least one date was added.
                // The last date follows the enumeration order of data.Keys.
                var lastDateWeHave = dates[dates.Count - 1];

                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.ScrollBar.Buttons = ScrollBarButtonStyle.SmallScroll;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.LabelsAutoFit = false; //Don't know why, it shrinks random fonts, also other charts don't use it
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.LabelStyle.Font = new Font("Trebuchet MS", 8.25F,
                                                                                    FontStyle.Bold);
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.Margin = false;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.ScrollBar.BackColor = Color.White;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.ScrollBar.ButtonColor = Color.FromArgb(224, 224, 224);
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.ScrollBar.LineColor = Color.Black;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY.LabelsAutoFit = false; //Don't know why, it shrinks random fonts, also other charts don't use it
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY.LabelStyle.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold);
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
                vulnLevelsOverTimeChart.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
                vulnLevelsOverTimeChart.ChartAreas[0].BackColor = Color.Gainsboro;
                vulnLevelsOverTimeChart.ChartAreas[0].BackGradientEndColor = Color.White;
                vulnLevelsOverTimeChart.ChartAreas[0].BackGradientType = GradientType.TopBottom;
                vulnLevelsOverTimeChart.ChartAreas[0].BorderColor = Color.FromArgb(64, 64, 64, 64);
                vulnLevelsOverTimeChart.ChartAreas[0].BorderStyle = ChartDashStyle.Solid;
                vulnLevelsOverTimeChart.ChartAreas[0].CursorX.SelectionColor = Color.LightBlue;
                vulnLevelsOverTimeChart.ChartAreas[0].CursorX.UserEnabled = true;
                vulnLevelsOverTimeChart.ChartAreas[0].CursorX.UserSelection = true;
                vulnLevelsOverTimeChart.ChartAreas[0].Name = "Default";
                vulnLevelsOverTimeChart.ChartAreas[0].ShadowColor = Color.Transparent;
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.View.Zoomable = false;
                // Scrolls the X view to the last charted date.
                vulnLevelsOverTimeChart.ChartAreas[0].AxisX.View.Scroll(lastDateWeHave);

                // Removes the designer's Series1 and Series2, so the four series added below sit
                // at indices 0 to 3.
                vulnLevelsOverTimeChart.Series.Clear();

                // Set series members names for the X and Y values and bind data to the chart
                // Also set other visual parameters of the chart
                vulnLevelsOverTimeChart.Series.Add("High");

                // DataBindXY pairs dates[i] with highVulnLevels[i], which relies on the lists
                // staying aligned.
                vulnLevelsOverTimeChart.Series[0].Points.DataBindXY(dates, highVulnLevels);
                vulnLevelsOverTimeChart.Series[0].Color = ComputersByVulnLevelPanel.HIGH_VULNLEVEL_COLOR;

                vulnLevelsOverTimeChart.Series.Add("Medium");

                vulnLevelsOverTimeChart.Series[1].Points.DataBindXY(dates, mediumVulnLevels);
                vulnLevelsOverTimeChart.Series[1].Color = ComputersByVulnLevelPanel.MEDIUM_VULNLEVEL_COLOR;

                vulnLevelsOverTimeChart.Series.Add("Low");

                vulnLevelsOverTimeChart.Series[2].Points.DataBindXY(dates, lowVulnLevels);
                vulnLevelsOverTimeChart.Series[2].Color = ComputersByVulnLevelPanel.LOW_VULNLEVEL_COLOR;

                vulnLevelsOverTimeChart.Series.Add("NA");

                vulnLevelsOverTimeChart.Series[3].Points.DataBindXY(dates, naVulnLevels);
                vulnLevelsOverTimeChart.Series[3].Color = Color.DarkGray;

                // The bound of 4 matches the number of series added above. Adding a level means
                // changing both.
                for (int i = 0; i < 4; i++)
                {
                    vulnLevelsOverTimeChart.Series[i].ChartType = "Line";
                    vulnLevelsOverTimeChart.Series[i].BorderWidth = 2;
                    vulnLevelsOverTimeChart.Series[i].ShowInLegend = false;
                    vulnLevelsOverTimeChart.Series[i].MarkerBorderWidth = 0;
                    vulnLevelsOverTimeChart.Series[i].MarkerStyle = MarkerStyle.Circle;
                    vulnLevelsOverTimeChart.Series[i].MarkerSize = 2;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception appeared while populating the Overall Vulnerability Level Panel : "
                                + ex.Message);
            }
        }

        /// <summary>
        /// Gets an integer from a data reader item that is a string
        /// </summary>
        /// <param name="dataReaderItem"></param>
        /// <returns></returns>
        private int GetIntFromDataReaderString(object dataReaderItem)
        {
            // Blank or whitespace input returns 0. Unparsable text also returns 0, because
            // TryParse sets rc to 0 on failure. A null item throws at ToString.
            var rc = 0;
            var strVal = dataReaderItem.ToString().Trim();
            if (strVal.Length > 0)
            {
                int.TryParse(strVal, out rc);
            }
            return rc;
        }

        /// <summary>
        /// Loads the last saved statistics and populates the UI with them
        /// </summary>
        public void LoadLastStatistics()
        {
            //we need to verify if the last statistics is there
            if (!LastStatistics.GetInstance.Exists)
            {
                //no computers found
                noComputersLabel.Visible = true;
                // Nothing is cached yet, so the same "no computers" state is shown as for an empty
                // database.
                noComputersLabel.BringToFront();
            }
            else
            {
                noComputersLabel.Visible = false;

                //update the ui with the saved statistics
                PopulateUiControls(LastStatistics.GetInstance.VulnLevelCount);
            }
        }
    }
}
