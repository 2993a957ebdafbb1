/*
 * Runs DbUniqueComputers and GenericDbConnection against a TdsServer loaded with the
 * StatisticsDb.sql schema and reached over loopback through two environment variables.
 * StandInDatabase owns the server and its temporary file. DatabaseTests keeps one instance for the
 * whole fixture and rewrites both scan tables before each test, so every test starts from the same
 * six rows in two scans.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using NUnit.Framework;
using SqlServerStandIn;

namespace StatisticsUI.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free loopback port and points the database settings at it.
    /// </summary>
    public class StandInDatabase : IDisposable
    {
        public readonly TdsServer Server;
        /// <summary>
        /// Backing file for the server, created empty by GetTempFileName and deleted in Dispose.
        /// </summary>
        private readonly string file = Path.GetTempFileName();

        public StandInDatabase(params string[] scripts)
        {
            // Port 0 asks the operating system for a free port, and the connection string later
            // reads the chosen one from Server.Port.
            Server = new TdsServer(0, file);
            // The schema and any extra scripts run before Start, so the tables exist before a
            // client connects.
            Server.Execute(File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "StatisticsDb.sql")));
            foreach (string script in scripts)
                Server.Execute(script);
            Server.Start();
            // These are set after Start, and Server.Port is read here.
            Environment.SetEnvironmentVariable("STATISTICSUI_DB_TYPE", "1");
            Environment.SetEnvironmentVariable("STATISTICSUI_DB_CONNECTION",
                "Provider=SQLOLEDB;Data Source=127.0.0.1," + Server.Port + ";Initial Catalog=statistics;User ID=sa;Password=sa");
        }

        public void Dispose()
        {
            // Disposes the server first, then removes its file.
            Server.Dispose();
            File.Delete(file);
        }
    }

    [TestFixture]
    public class DatabaseTests
    {
        private StandInDatabase database;

        [OneTimeSetUp]
        public void StartDatabase()
        {
            database = new StandInDatabase();
        }

        [OneTimeTearDown]
        public void StopDatabase()
        {
            database.Dispose();
        }

        [SetUp]
        public void WriteScans()
        {
            // Scans 2 is the newer scan. ScanId 7 is unrated, and row 3 in the older scan names it
            // as RefId. Row 4 names ScanId 1 as RefId, and ScanId 1 is rated 8 in the newer scan.
            database.Server.Execute(
                "DELETE FROM [Scan]; DELETE FROM [Scans];" +
                "INSERT INTO [Scans] VALUES (1, '2026-12-01 09:00:00'), (2, '2026-12-10 09:00:00');" +
                "INSERT INTO [Scan] ([ScanId], [ScansId], [RefId], [VulnerabilityLevel], [HostName], [IP], [OS]) VALUES " +
                "(1, 2, NULL, 8, 'web01', '10.0.0.1', 'Linux'), (7, 2, NULL, 0, 'mail01', '10.0.0.7', 'BSD')," +
                "(1, 1, NULL, 0, '', '10.0.0.100', ''), (3, 1, 7, 6, 'mail', '', 'Debian'), (2, 1, NULL, 3, 'desk01', '10.0.0.2', 'Windows')," +
                "(4, 1, 1, 2, 'other', '10.0.0.4', 'Windows');");
        }

        [Test]
        public void RefreshKeepsOneComputerPerScanIdAndLetsARefIdTakeOverAnUnratedOne()
        {
            var unique = new DbUniqueComputers();
            unique.Refresh();

            // Key 7 is folded into key 3 through row 3's RefId. No key 4 appears, because its
            // RefId points at ScanId 1, which already has a rating.
            Assert.AreEqual(new[] { 1, 2, 3 }, unique.Computers.Keys.OrderBy(k => k).ToArray());
            var web = unique.Computers[1];
            // ScanId 1 keeps level, host and OS from the newer scan, but its address comes from
            // its row in the older scan.
            Assert.AreEqual(new object[] { 8, "web01", "10.0.0.100", "Linux" }, new object[] { web.VulnLevel, web.HostName, web.Ip, web.Os });
            var mail = unique.Computers[3];
            // Row 3's own address is empty, so the merged computer carries ScanId 7's address.
            Assert.AreEqual(new object[] { 6, "mail", "10.0.0.7", "Debian" }, new object[] { mail.VulnLevel, mail.HostName, mail.Ip, mail.Os });
            Assert.AreEqual(3, unique.Computers[2].VulnLevel);
        }

        [Test]
        public void RefreshStoresOneHistoryEntryPerScanDateWithTheCountsCarriedOn()
        {
            var unique = new DbUniqueComputers();
            unique.Refresh();

            var history = unique.VulnComputersHistory;
            // History keys come back newest scan first.
            Assert.AreEqual(new[] { new DateTime(2026, 12, 10, 9, 0, 0), new DateTime(2026, 12, 1, 9, 0, 0) }, history.Keys);
            var newest = history[new DateTime(2026, 12, 10, 9, 0, 0)];
            // The newer scan's two rows, rated 8 and 0, give one High and one N/A.
            Assert.AreEqual(new[] { 1, 0, 0, 1 }, new[] { newest.High, newest.Medium, newest.Low, newest.Na });
            var oldest = history[new DateTime(2026, 12, 1, 9, 0, 0)];
            // That scan's rows include an unrated one, yet the entry counts three rated computers
            // and no N/A, so it is not a plain tally of its own rows.
            Assert.AreEqual(new[] { 1, 1, 1, 0 }, new[] { oldest.High, oldest.Medium, oldest.Low, oldest.Na });
        }

        [Test]
        public void GenericDbConnectionReadsRowsOnTheSqlServerPath()
        {
            var connection = new GenericDbConnection();
            connection.Connect();
            // NULL reads back as DBNull.Value.
            using (IDataReader reader = connection.GetDataReader("SELECT [HostName], [RefId] FROM [Scan] WHERE [ScanId] = 7"))
            {
                Assert.IsTrue(reader.Read());
                Assert.AreEqual("mail01", reader["HostName"]);
                Assert.AreEqual(DBNull.Value, reader["RefId"]);
                Assert.IsFalse(reader.Read());
            }
            // Only the second statement runs on this path, since the reader has the Rows column
            // that only the second one produces.
            using (IDataReader reader = connection.GetDataReader("SELECT 'access'", "SELECT COUNT(*) AS [Rows] FROM [Scans]"))
            {
                Assert.IsTrue(reader.Read());
                // This server returns values as text, so the count arrives as the string "2". The
                // same holds for the ids and the date below, which is parsed back with
                // DateTime.Parse.
                Assert.AreEqual("2", reader["Rows"]);
            }
            DataSet one = connection.GetDataSet("SELECT [ScanId] FROM [Scan] WHERE [VulnerabilityLevel] > 5 ORDER BY [ScanId]");
            Assert.AreEqual(new object[] { "1", "3" }, one.Tables[0].Rows.Cast<DataRow>().Select(r => r["ScanId"]).ToArray());
            DataSet two = connection.GetDataSet("SELECT 'access'", "SELECT [CreatedOn] FROM [Scans] WHERE [ScansId] = 2");
            Assert.AreEqual(new DateTime(2026, 12, 10, 9, 0, 0), DateTime.Parse((string)two.Tables[0].Rows[0][0]));
            connection.Close();
        }

        [Test]
        public void ABadQueryThrowsFromGetDataSet()
        {
            var connection = new GenericDbConnection();
            connection.Connect();

            // Both overloads surface the server error as SqlException. In the second call only the
            // second statement is invalid, so that is the one being run.
            Assert.Throws<SqlException>(() => connection.GetDataSet("SELECT [Nothing] FROM [NoTable]"));
            Assert.Throws<SqlException>(() => connection.GetDataSet("SELECT 1", "SELECT FROM"));
            connection.Close();
        }
    }
}
