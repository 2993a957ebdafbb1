/*
 * Exercises RichListView's column-header filters, sorting, hiding by name and row cap through
 * child controls found by name. SetUp builds a fresh list over three rows, with a text-filter
 * HostName column and a list-filter Os column. Shown reads the first-column text of the inner
 * ListView, which holds only the rows currently displayed, in display order.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using statistics.UserControls;

namespace StatisticsUI.Tests
{
    [TestFixture]
    public class RichListViewTests
    {
        private Form form;
        private RichListView list;

        [SetUp]
        public void ShowList()
        {
            form = new Form();
            list = new RichListView();
            list.Dock = DockStyle.Fill;
            form.Controls.Add(list);
            form.Show();
            list.AddTextBoxColumnHeader("HostName", "Host name", 50, true);
            list.AddListBoxColumnHeader("Os", "Operating system", 50, true, new[] { "Linux", "Windows" });
            foreach (var row in new[] { new[] { "web01", "Linux" }, new[] { "Desk02", "Windows" }, new[] { "desk01", "Linux" } })
            {
                var item = new ListViewItem(row);
                // HideListItems matches rows by Name, so each row is named after its host.
                item.Name = row[0];
                list.Add(item);
            }
        }

        [TearDown]
        public void CloseForm()
        {
            form.Close();
        }

        private string[] Shown()
        {
            return DashboardPanelTests.Find<ListView>(list, "innerListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private Control Part(string column, string name)
        {
            // Finds the column header by its column key first, then the named part inside it.
            return DashboardPanelTests.Find<Control>(DashboardPanelTests.Find<RichColumnHeaderItem>(list, column), name);
        }

        private static void Click(Control control)
        {
            // Control.OnClick is protected, so reflection calls it to raise Click without real
            // mouse input.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private CheckedListBox OsCheckList()
        {
            // Single throws unless exactly one CheckedListBox is a direct child of the list.
            return list.Controls.OfType<CheckedListBox>().Single();
        }

        [Test]
        public void TextFilterKeepsRowsThatStartWithTheTypedTextInAnyCase()
        {
            Click(Part("HostName", "filterLabel"));
            var header = DashboardPanelTests.Find<RichColumnHeaderItem>(list, "HostName");
            Assert.IsTrue(header.IsFilterDisplayed);
            // The header grows from 20 to 40 pixels while its filter box is open.
            Assert.AreEqual(40, header.Height);

            Part("HostName", "filterTextBox").Text = "DE";

            // "DE" keeps both desk rows whatever their case and drops web01, which does not start
            // with it.
            Assert.AreEqual(new[] { "Desk02", "desk01" }, Shown());
            Assert.IsTrue(Part("HostName", "clearLabel").Visible);

            Click(Part("HostName", "filterLabel"));
            Assert.IsFalse(header.IsFilterDisplayed);
            Assert.AreEqual(20, header.Height);
            // Closing the filter box leaves the typed filter in force.
            Assert.AreEqual(new[] { "Desk02", "desk01" }, Shown());
        }

        [Test]
        public void UncheckingAValueHidesItsRowsAndCheckAllBringsThemBack()
        {
            Click(Part("Os", "filterLabel"));
            Assert.IsTrue(OsCheckList().Visible);

            // Index 0 is the check-all entry, and 1 and 2 follow the Linux, Windows order from
            // SetUp, so this unchecks Windows.
            OsCheckList().SetItemChecked(2, false);

            Assert.AreEqual(new[] { "web01", "desk01" }, Shown());
            // Unchecking a value also clears the check-all entry.
            Assert.IsFalse(OsCheckList().GetItemChecked(0));
            Assert.IsTrue(Part("Os", "clearLabel").Visible);

            // Checking the check-all entry rechecks each value, which lifts the filter and hides
            // the clear label again.
            OsCheckList().SetItemChecked(0, true);

            Assert.AreEqual(new[] { "web01", "Desk02", "desk01" }, Shown());
            Assert.IsTrue(OsCheckList().GetItemChecked(2));
            Assert.IsFalse(Part("Os", "clearLabel").Visible);
        }

        [Test]
        public void TheClearButtonRemovesTheColumnFilter()
        {
            Click(Part("HostName", "filterLabel"));
            Part("HostName", "filterTextBox").Text = "we";
            Assert.AreEqual(new[] { "web01" }, Shown());
            Click(Part("HostName", "clearLabel"));

            // Clear empties the text, closes the filter box and shows every row again.
            Assert.AreEqual("", Part("HostName", "filterTextBox").Text);
            Assert.IsFalse(DashboardPanelTests.Find<RichColumnHeaderItem>(list, "HostName").IsFilterDisplayed);
            Assert.AreEqual(new[] { "web01", "Desk02", "desk01" }, Shown());

            Click(Part("Os", "filterLabel"));
            OsCheckList().SetItemChecked(1, false);
            Assert.AreEqual(new[] { "Desk02" }, Shown());
            Click(Part("Os", "clearLabel"));

            Assert.AreEqual(new[] { "web01", "Desk02", "desk01" }, Shown());
            Assert.IsFalse(OsCheckList().Visible);
            Assert.IsFalse(Part("Os", "clearLabel").Visible);
        }

        [Test]
        public void SortingAColumnTwiceTurnsAscendingIntoDescending()
        {
            Click(Part("HostName", "captionLabel"));
            // desk01 comes before Desk02, so capitals do not sort ahead of lower case as an
            // ordinal comparison would.
            Assert.AreEqual(new[] { "desk01", "Desk02", "web01" }, Shown());

            Click(Part("HostName", "captionLabel"));
            Assert.AreEqual(new[] { "web01", "Desk02", "desk01" }, Shown());

            Click(Part("Os", "captionLabel"));
            // Desk02 is the only Windows row, so Windows sorts ahead of Linux on this click.
            Assert.AreEqual("Desk02", Shown()[0]);
        }

        [Test]
        public void HideListItemsHidesRowsByName()
        {
            list.HideListItems(new[] { "web01", "desk01" });

            Assert.AreEqual(new[] { "Desk02" }, Shown());
        }

        [Test]
        public void MaxItemsInListViewCapsTheShownRowsWhileAllAreKept()
        {
            list.MaxItemsInListView = 2;
            // Reapplies the filters so the new cap takes effect on the rows shown.
            list.ApplyFilters(null);
            Assert.AreEqual(new[] { "web01", "Desk02" }, Shown());

            list.HideListItems(new[] { "web01" });
            // desk01 takes the hidden row's place, so rows past the cap are kept rather than
            // dropped.
            Assert.AreEqual(new[] { "Desk02", "desk01" }, Shown());
        }
    }
}
