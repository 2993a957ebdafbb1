/*
 * Runs DashboardForm end to end against a TdsServer loaded with SampleScans.sql. A refresh fills
 * the panels and the computer list. A second form shows the same figures before any refresh, and a
 * refresh after the server is disposed shows the empty-database notice and no rows.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using StatisticsDashboard;

namespace StatisticsUI.Tests
{
    [TestFixture]
    public class StatisticsDashboardTests
    {
        private static string Text(Control form, string name)
        {
            return DashboardPanelTests.Find<Label>(form, name).Text;
        }

        private static int Rows(Control form)
        {
            return DashboardPanelTests.Find<ListView>(form, "innerListView").Items.Count;
        }

        [Test]
        public void RefreshShowsTheScansTheNextStartShowsThemSavedAndAStoppedDatabaseShowsNoComputers()
        {
            var sample = File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "SampleScans.sql"));
            using (var database = new StandInDatabase(sample))
            {
                var form = new DashboardForm();
                form.Show();
                form.RefreshStatistics();
                Assert.AreEqual(new[] { "1 computers", "1 computers", "2 computers", "1 computers" },
                    new[] { "highLabel", "mediumLabel", "lowLabel", "naLabel" }.Select(name => Text(form, name)).ToArray());
                Assert.AreEqual("Medium", Text(form, "vulnLevelLabel"));
                Assert.AreEqual(5, Rows(form));
                form.Close();

                // No RefreshStatistics here, so these figures come from what the first refresh
                // stored, not from the database.
                var next = new DashboardForm();
                next.Show();
                Assert.AreEqual("2 computers", Text(next, "lowLabel"));
                Assert.AreEqual("Medium", Text(next, "vulnLevelLabel"));
                Assert.AreEqual(5, Rows(next));

                // Once the server is disposed, the next refresh finds no database, and the form
                // shows the same notice as for an empty one.
                database.Server.Dispose();
                next.RefreshStatistics();
                Assert.IsTrue(DashboardPanelTests.Find<Label>(next, "noComputersLabel").Visible);
                Assert.AreEqual(0, Rows(next));
                next.Close();
            }
        }
    }
}
