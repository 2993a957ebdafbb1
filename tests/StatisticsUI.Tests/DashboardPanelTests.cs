using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using NUnit.Framework;
using StatisticsUI;
using StatisticsUI.DashboardPanels;

namespace StatisticsUI.Tests
{
    [TestFixture]
    public class DashboardPanelTests
    {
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

        private T Open<T>(T panel) where T : Control
        {
            form.Controls.Add(panel);
            return panel;
        }

        private static T Find<T>(Control panel, string name) where T : Control
        {
            return (T)panel.Controls.Find(name, true).Single();
        }

        private static DbUniqueComputers Computers(params int[] levels)
        {
            var unique = new DbUniqueComputers();
            for (int i = 0; i < levels.Length; i++)
                unique.Computers.Add(i, new DbComputer("10.0.0." + i, "host" + i, "Linux", levels[i]));
            return unique;
        }

        [Test]
        public void OverallPanelShowsTheAverageOfTheRatedComputers()
        {
            var panel = Open(new OverallVulnLevelPanel());
            var picture = Find<PictureBox>(panel, "vulnPicture");
            var before = picture.Image;

            panel.Refresh(false, Computers(0, 5, 6, 9));

            Assert.AreEqual("Medium", Find<Label>(panel, "vulnLevelLabel").Text);
            Assert.AreNotSame(before, picture.Image);
            Assert.AreEqual(6, LastStatistics.GetInstance.OverallVulnLevel);
            Assert.IsFalse(Find<Label>(panel, "noComputersLabel").Visible);
            Assert.AreEqual("Overall Vulnerability Level", panel.Title);
        }

        [Test]
        public void PanelsShowTheNoticeForAnEmptyDatabase()
        {
            var overall = Open(new OverallVulnLevelPanel());
            var byLevel = Open(new ComputersByVulnLevelPanel());
            var overTime = Open(new VulnLevelsOverTimePanel());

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
