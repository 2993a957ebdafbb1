/*
 * Checks that LastStatistics survives a Save and Load round trip through its cache file, and that
 * Load without that file marks the instance as not existing. Both tests work on the shared
 * singleton, and Load replaces the instance that GetInstance returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;

namespace StatisticsUI.Tests
{
    [TestFixture]
    public class LastStatisticsTests
    {
        [Test]
        public void SaveThenLoadKeepsCountsComputersAndHistory()
        {
            var saved = LastStatistics.GetInstance;
            saved.OverallVulnLevel = 6;
            saved.HighCompCount = 1;
            saved.MediumCompCount = 2;
            saved.LowCompCount = 3;
            saved.NaCompCount = 4;
            // Cleared first because the singleton may still hold values from earlier tests.
            saved.DbComputers.Clear();
            saved.DbComputers.Add(new DbComputer("10.0.0.1", "web01", "Linux", 9));
            saved.VulnLevelCount.Clear();
            saved.VulnLevelCount.Add(new DateTime(2026, 12, 1, 9, 30, 0), new VulnerabilityLevelCount(1, 2, 3, 4));
            saved.VulnLevelCount.Add(new DateTime(2026, 12, 15), new VulnerabilityLevelCount(5, 6, 7, 8));

            saved.Save();
            // Load is called on the instance just saved, yet afterwards GetInstance returns a new
            // object filled from the file.
            LastStatistics.GetInstance.Load();

            var loaded = LastStatistics.GetInstance;
            Assert.AreNotSame(saved, loaded);
            Assert.IsTrue(loaded.Exists);
            Assert.AreEqual(new[] { 6, 1, 2, 3, 4 }, new[] { loaded.OverallVulnLevel, loaded.HighCompCount, loaded.MediumCompCount, loaded.LowCompCount, loaded.NaCompCount });
            var computer = loaded.DbComputers[0];
            Assert.AreEqual(new object[] { 1, "10.0.0.1", "web01", "Linux", 9 }, new object[] { loaded.DbComputers.Count, computer.Ip, computer.HostName, computer.Os, computer.VulnLevel });
            // Keys keep their insertion order, and the time of day survives the round trip.
            Assert.AreEqual(new[] { new DateTime(2026, 12, 1, 9, 30, 0), new DateTime(2026, 12, 15) }, loaded.VulnLevelCount.Keys);
            var count = loaded.VulnLevelCount[new DateTime(2026, 12, 15)];
            Assert.AreEqual(new[] { 5, 6, 7, 8 }, new[] { count.High, count.Medium, count.Low, count.Na });
        }

        [Test]
        public void LoadWithoutACacheFileLeavesExistsFalse()
        {
            var module = Process.GetCurrentProcess().MainModule;
            // The cache file sits under Data\Cache next to the running executable, whose directory
            // is found by cutting the module name off its full path.
            File.Delete(module.FileName.Replace(module.ModuleName, "") + "Data\\Cache\\statui.xml");
            // Set to true first, so the assertion shows that Load itself clears the flag.
            LastStatistics.GetInstance.Exists = true;

            LastStatistics.GetInstance.Load();

            Assert.IsFalse(LastStatistics.GetInstance.Exists);
        }
    }
}
