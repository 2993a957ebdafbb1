/*
 * Drives the three dashboard panels with hand-built DbUniqueComputers data and checks their
 * labels, chart points, titles and the figures they leave in the shared LastStatistics singleton.
 * Each test adds its panels to a form that SetUp shows and TearDown closes, then looks up child
 * controls by name with Find, which the other UI test files also use. LastStatistics is one shared
 * instance, so each test checks it only right after its own Refresh call.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using NUnit.Framework;
using StatisticsUI.DashboardPanels;

namespace StatisticsUI.Tests
{
    [TestFixture]
    public class DashboardPanelTests
    {
        /// <summary>
        /// Recreated for every test, so panels from one test never share a parent with the next.
        /// </summary>
        private Form form;

        [SetUp]
        public void ShowForm()
        {
            form = new Form();
            form.Show();
        }

        [TearDown]
        public void CloseForm()
        {
            form.Close();
        }

        /// <summary>
        /// Gives the panel a shown parent before Refresh runs, and returns it so construction and
        /// adding fit in one expression.
        /// </summary>
        private T Open<T>(T panel) where T : Control
        {
            form.Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// Searches the whole child tree by control name and casts the first match. A missing name
        /// makes First throw InvalidOperationException, and a wrong type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>
        /// Keys are 0, 1, 2 and so on in argument order, so Computers(0, 5) makes key 0 at level 0
        /// and key 1 at level 5.
        /// </summary>
        private static DbUniqueComputers Computers(params int[] levels)
        {
            var unique = new DbUniqueComputers();
            for (int i = 0; i < levels.Length; i++)
                unique.Computers.Add(i, new DbComputer("10.0.0." + i, "host" + i, "Linux", levels[i]));
            return unique;
        }

        /// <summary>
        /// One entry per argument on consecutive days, so the third count lands two days after the
        /// first.
        /// </summary>
        private static DbUniqueComputers History(params VulnerabilityLevelCount[] counts)
        {
            var unique = new DbUniqueComputers();
            for (int i = 0; i < counts.Length; i++)
                unique.VulnComputersHistory.Add(new DateTime(2026, 12, 1).AddDays(i), counts[i]);
            return unique;
        }

        [Test]
        public void OverallPanelShowsTheTruncatedAverageOfTheRatedComputers()
        {
            var panel = Open(new OverallVulnLevelPanel());
            var picture = Find<PictureBox>(panel, "vulnPicture");
            var before = picture.Image;

            // Levels 5, 6 and 9 average 20 / 3 = 6.67, truncated to 6. Counting the level-0
            // computer would give 20 / 4 = 5 instead.
            panel.Refresh(false, Computers(0, 5, 6, 9));

            Assert.AreEqual("Medium", Find<Label>(panel, "vulnLevelLabel").Text);
            Assert.AreNotSame(before, picture.Image);
            Assert.AreEqual(6, LastStatistics.GetInstance.OverallVulnLevel);
            Assert.IsFalse(Find<Label>(panel, "noComputersLabel").Visible);
            Assert.AreEqual("Overall Vulnerability Level", panel.Title);

            // With no rated computer there is nothing to average, so the label falls back to N/A
            // and the stored level to 0.
            panel.Refresh(false, Computers(0, 0));
            Assert.AreEqual("N/A", Find<Label>(panel, "vulnLevelLabel").Text);
            Assert.AreEqual(0, LastStatistics.GetInstance.OverallVulnLevel);
        }

        [Test]
        public void ComputersPanelCountsTheBandsIntoLabelsPieAndLastStatistics()
        {
            var panel = Open(new ComputersByVulnLevelPanel());

            // The four counts add up to five for six computers, so one level falls in no band and
            // stays out of the total. Percentages are taken of those five.
            panel.Refresh(false, Computers(0, 5, 7, 8, 10, 11));

            Assert.AreEqual(new[] { 2, 2, 0, 1 }, new[] { LastStatistics.GetInstance.HighCompCount, LastStatistics.GetInstance.MediumCompCount,
                LastStatistics.GetInstance.LowCompCount, LastStatistics.GetInstance.NaCompCount });
            Assert.AreEqual("2 computers", Find<Label>(panel, "highLabel").Text);
            Assert.AreEqual("0 computers", Find<Label>(panel, "lowLabel").Text);
            Assert.AreEqual("5 computers", Find<Label>(panel, "totalLabel").Text);
            var series = Find<Chart>(panel, "pieChart").Series[0];
            var points = series.Points;
            Assert.AreEqual(new object[] { "High", "Medium", "Low", "N/A" }, points.Select(p => p.XValue).ToArray());
            // Two of five is 40% and one of five is 20%, formatted with the series' own label
            // format.
            Assert.AreEqual("40%", points[0].YValues[0].ToString(series.LabelFormat, CultureInfo.InvariantCulture));
            Assert.AreEqual("20%", points[3].YValues[0].ToString(series.LabelFormat, CultureInfo.InvariantCulture));
            // The zero-count Low slice stays as an empty point, so the four slices keep fixed
            // indexes.
            Assert.IsTrue(points[2].Empty);
            Assert.IsFalse(points.Any(p => p.ShowInLegend));
            Assert.AreEqual("Computers by Vulnerability Level", panel.Title);
        }

        [Test]
        public void OverTimePanelChartsEachBandOverTheDatesThatHaveLevels()
        {
            var panel = Open(new VulnLevelsOverTimePanel());
            // The middle entry has zero High, Medium and Low, which is why the charted dates skip
            // the second day.
            var history = History(new VulnerabilityLevelCount(1, 2, 3, 4), new VulnerabilityLevelCount(0, 0, 0, 6),
                new VulnerabilityLevelCount(3, 1, 1, 2));

            panel.Refresh(false, history);

            var series = Find<Chart>(panel, "vulnLevelsOverTimeChart").Series;
            Assert.AreEqual(new[] { "High", "Medium", "Low", "NA" }, series.Select(s => s.Name).ToArray());
            var dates = new object[] { new DateTime(2026, 12, 1), new DateTime(2026, 12, 3) };
            Assert.IsTrue(series.All(s => s.Points.Select(p => p.XValue).SequenceEqual(dates)));
            // Constructor arguments fill High, Medium, Low and N/A in that order. High therefore
            // takes 1 and 3, and N/A takes 4 and 2.
            Assert.AreEqual(new[] { 1d, 3d }, series[0].Points.Select(p => p.YValues[0]).ToArray());
            Assert.AreEqual(new[] { 4d, 2d }, series[3].Points.Select(p => p.YValues[0]).ToArray());
            // The panel passes on the very dictionary it was given, not a copy.
            Assert.AreSame(history.VulnComputersHistory, LastStatistics.GetInstance.VulnLevelCount);
            Assert.IsFalse(Find<Label>(panel, "noVulnLevelLabel").Visible);
            Assert.AreEqual("Vulnerability Levels over Time", panel.Title);

            // No entry has a rated count, so there is no date to chart and the notice label takes
            // over.
            panel.Refresh(false, History(new VulnerabilityLevelCount(0, 0, 0, 5)));
            Assert.IsTrue(Find<Label>(panel, "noVulnLevelLabel").Visible);
            Assert.AreEqual("No vulnerability level is available for the scanned computers.", Find<Label>(panel, "noVulnLevelLabel").Text);
        }

        [Test]
        public void PanelsShowTheNoticeForAnEmptyDatabase()
        {
            var overall = Open(new OverallVulnLevelPanel());
            var byLevel = Open(new ComputersByVulnLevelPanel());
            var overTime = Open(new VulnLevelsOverTimePanel());

            // The first argument marks the database as empty.
            overall.Refresh(true, new DbUniqueComputers());
            byLevel.Refresh(true, new DbUniqueComputers());
            overTime.Refresh(true, new DbUniqueComputers());

            Assert.IsTrue(Find<Label>(overall, "noComputersLabel").Visible);
            Assert.IsTrue(Find<Label>(byLevel, "noComputersLabel").Visible);
            Assert.IsTrue(Find<Label>(overTime, "noComputersLabel").Visible);
            Assert.AreEqual("The database holds no computers.", Find<Label>(overTime, "noComputersLabel").Text);
        }
    }
}
