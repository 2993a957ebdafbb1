// Example host for the StatisticsUI module: does the console's part for its statistics tab. It
// shows the three dashboard panels and a list of the computers, loads the cached statistics at
// start, and on Refresh reads the database, feeds the panels and saves the cache.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using statistics.UserControls;
using StatisticsUI;
using StatisticsUI.DashboardPanels;

namespace StatisticsDashboard
{
    /// <summary>
    /// Every control is placed with fixed pixel bounds in a 940 by 480 client area, with no docking
    /// or anchoring. The two upper panels fill y 5 to 205 and the lower pair fill y 210 to 440. The
    /// Refresh button sits in the strip below, at y 448.
    /// </summary>
    public class DashboardForm : Form
    {
        private readonly OverallVulnLevelPanel overallPanel = new OverallVulnLevelPanel();
        private readonly ComputersByVulnLevelPanel computersPanel = new ComputersByVulnLevelPanel();
        private readonly VulnLevelsOverTimePanel overTimePanel = new VulnLevelsOverTimePanel();
        private readonly RichListView computerList = new RichListView();
        private readonly Button refreshButton = new Button();

        public DashboardForm()
        {
            Text = "Statistics";
            ClientSize = new Size(940, 480);
            overallPanel.Bounds = new Rectangle(5, 5, 300, 200);
            computersPanel.Bounds = new Rectangle(310, 5, 460, 200);
            overTimePanel.Bounds = new Rectangle(5, 210, 460, 230);
            computerList.Bounds = new Rectangle(470, 210, 465, 230);
            refreshButton.Bounds = new Rectangle(5, 448, 100, 25);
            refreshButton.Text = "Refresh";
            // The handler runs RefreshStatistics on the UI thread, so the form does not respond
            // until the database read and the cache save return.
            refreshButton.Click += delegate { RefreshStatistics(); };
            Controls.AddRange(new Control[] { overallPanel, computersPanel, overTimePanel, computerList, refreshButton });

            // The column widths 40, 25 and 35 add up to 100. The ids "HostName", "Ip" and "Os" are
            // the names the list is addressed by later. FillList relies on the "Os" id in
            // particular.
            computerList.AddTextBoxColumnHeader("HostName", "Host name", 40, true);
            computerList.AddTextBoxColumnHeader("Ip", "IP", 25, true);
            // The operating system column starts with no choices. FillList fills them from the
            // computers it is given.
            computerList.AddListBoxColumnHeader("Os", "Operating system", 35, true, new string[0]);

            // The cache is loaded first because FillList below reads its DbComputers.
            LastStatistics.GetInstance.Load();
            overallPanel.LoadLastStatistics();
            computersPanel.LoadLastStatistics();
            overTimePanel.LoadLastStatistics();
            FillList(LastStatistics.GetInstance.DbComputers);
        }

        public void RefreshStatistics()
        {
            var uniqueComputers = new DbUniqueComputers();
            uniqueComputers.Refresh();
            // An empty result is passed to each panel as a flag, alongside the computers
            // themselves.
            bool isDbEmpty = uniqueComputers.Computers.Count == 0;
            overallPanel.Refresh(isDbEmpty, uniqueComputers);
            computersPanel.Refresh(isDbEmpty, uniqueComputers);
            overTimePanel.Refresh(isDbEmpty, uniqueComputers);
            // The list is refilled before the cache is replaced. The cache then gets the same
            // computers as a new list, and the save lets the next start show them without reading
            // the database.
            FillList(uniqueComputers.Computers.Values);
            LastStatistics.GetInstance.DbComputers = uniqueComputers.Computers.Values.ToList();
            LastStatistics.GetInstance.Save();
        }

        private void FillList(IEnumerable<DbComputer> computers)
        {
            // The choices are the distinct operating systems of the computers shown. For example,
            // hosts running A, A and B give the two choices A and B. The choices are set before
            // the rows are replaced.
            computerList.SetListBoxColumnHeaderItems("Os", computers.Select(c => c.Os).Distinct().ToArray());
            computerList.ClearItems();
            foreach (DbComputer computer in computers)
            {
                var item = new ListViewItem(new[] { computer.HostName, computer.Ip, computer.Os });
                // The IP becomes the item's Name, so each row is keyed by its address.
                item.Name = computer.Ip;
                computerList.Add(item);
            }
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the thread that runs the message
        /// loop.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.Run(new DashboardForm());
        }
    }
}
