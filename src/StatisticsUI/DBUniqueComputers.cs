/*
 * Builds a per-date history of how many distinct computers fall into each vulnerability band, from
 * scan rows read newest first. Refresh streams the rows and passes each one to
 * FitComputerInDictionary. That method keeps one DbComputer per computer, keyed by the scan id
 * that last represented it, and keeps a running VulnerabilityLevelCount in step by removing a
 * computer's old band and adding its new one. Whenever the creation date changes, a copy of the
 * running counts is stored under the date just finished, as long as that date had a valid row.
 * Counts carry across dates, so each entry covers every computer seen from the newest scan down to
 * that date.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Data;

using LandetroAppFramework.UI;
using LANDETROLoggingUtils;

namespace StatisticsUI
{	
	/// <summary>
	/// Class to get informations on computers in the last scans
	/// </summary>
	public class DbUniqueComputers
	{
		#region private member variables
		/// <summary>
		/// Rows come back ordered by CreatedOn descending, and Refresh depends on this: it groups
		/// consecutive rows with equal CreatedOn text as one scan date. Valid comes from a left
		/// join, so an empty value marks a row as not valid.
		/// </summary>
		private const string sqlQueryByDate = @"SELECT [ScanId], [Valid],[RefId], [VulnerabilityLevel], [ValidScan].[ScansId], [HostName], [IP], [OS], [CreatedOn] FROM ( " +
			@"(SELECT   [Scan].[ScanId], [RefId], [VulnerabilityLevel], [Scans].[ScansId], [HostName], [IP], [OS], [CreatedOn] FROM [Scan] " +
			@"INNER JOIN [Scans] ON [Scan].[ScansId]=[Scans].[ScansId]) AS [AllScan] " +
			@"LEFT JOIN ( " +
			@"SELECT DISTINCT [Scans].[ScansId], [CreatedOn] AS [Valid] FROM [Scan] INNER JOIN [Scans] ON [Scans].[ScansId]=[Scan].[ScansId] ) AS [ValidScan] " +
			@"ON [AllScan].[ScansId] = [ValidScan].[ScansId] ) ORDER BY [CreatedOn] DESC ";
		/// <summary>
		/// One snapshot of the running counts per scan date, keyed by the parsed CreatedOn text.
		/// </summary>
		private SerializableDictionary<DateTime, VulnerabilityLevelCount> vulnComputersHistory = new SerializableDictionary<DateTime, VulnerabilityLevelCount>();
		/// <summary>
		/// Keyed by the ScanId of the row that last claimed the computer; FitComputerInDictionary
		/// re-keys an entry when a later row refers to it by RefId.
		/// </summary>
		private SerializableDictionary<int, DbComputer> computers = new SerializableDictionary<int, DbComputer>();
		#endregion

		#region public member properties
		public SerializableDictionary<DateTime, VulnerabilityLevelCount> VulnComputersHistory
		{
			get { return this.vulnComputersHistory; }
			set { vulnComputersHistory = value; }
		}
		public SerializableDictionary<int, DbComputer> Computers
		{
			get { return this.computers; }
			set { computers = value; }
		}
		#endregion

		#region constructor
		/// <summary>
		/// Constructor of DbUniqueComputers.
		/// </summary>
		public DbUniqueComputers()
		{}
		#endregion

		#region public methods
		/// <summary>
		/// Refresh the content of DbUniqueComputers from database.
		/// </summary>
		public void Refresh()
		{
			GenericDbConnection genericDbConnection = new GenericDbConnection();
			IDataReader dataReader = null;
			try
			{
				//
				// Make data connection
				//
				genericDbConnection.Connect();
				
				// Load vulnerability data
				dataReader = genericDbConnection.GetDataReader(sqlQueryByDate);

				int scanId = 0;
				int refId = -1;
				int vulnLevel = 0;
				int valid = -1;
				bool shouldTakeDate = true;

				string ip = "";
				string hostName = "";
				string os = "";
				string createdOn = "";
				string lastDateCreatedOn = "";

				VulnerabilityLevelCount currentVulnLevelCount = new VulnerabilityLevelCount(0, 0, 0, 0);

				// Both collections are rebuilt from scratch on every call, because the running
				// counts are only correct if computers starts out empty.
				vulnComputersHistory.Clear();
				computers.Clear();

				while (dataReader.Read())
				{
					scanId = int.Parse(dataReader["ScanId"].ToString());
					// An empty RefId becomes -1, which FitComputerInDictionary treats as a row
					// that refers to no earlier computer.
					refId = dataReader["RefId"].ToString().Length == 0 ? -1 : int.Parse(dataReader["RefId"].ToString());
					// Only emptiness matters here: any Valid value maps to 0, and the add and
					// subtract helpers skip rows marked -1.
					valid = dataReader["Valid"].ToString().Length == 0 ? -1 : 0;
					vulnLevel = int.Parse(dataReader["VulnerabilityLevel"].ToString());
					createdOn = dataReader["CreatedOn"].ToString();
					ip = dataReader["Ip"].ToString();
					hostName = dataReader["HostName"].ToString();
					os = dataReader["Os"].ToString();

					// A change in the CreatedOn text closes the previous date group. Example: rows
					// dated A, A, B store A's snapshot when the first B row arrives, and only if
					// an A row was valid.
					if (createdOn != lastDateCreatedOn)
					{
						if (lastDateCreatedOn.Length != 0 && !shouldTakeDate)
						{
							// A new instance is stored because currentVulnLevelCount keeps
							// changing for the older dates still to come.
							vulnComputersHistory.Add(DateTime.Parse(lastDateCreatedOn), new VulnerabilityLevelCount(currentVulnLevelCount.High, currentVulnLevelCount.Medium, currentVulnLevelCount.Low, currentVulnLevelCount.Na));
						}

						// shouldTakeDate is reset per group so that a date with no valid row gets
						// no entry.
						if (lastDateCreatedOn.Length != 0)
							shouldTakeDate = true;

						lastDateCreatedOn = createdOn;
					}
					if (valid != -1)
						shouldTakeDate = false;

					// The counts are not reset between dates, so each snapshot builds on the
					// totals from newer dates.
					FitComputerInDictionary(valid, refId, scanId, vulnLevel, ip, hostName, os, ref currentVulnLevelCount);

					Trace.WriteLine(string.Format("Fitting to dictionary : scanId={0}; refId={1}; vulnLevel={2}; created on={3}", scanId, refId, vulnLevel, lastDateCreatedOn));
				}
				
				// for last created on
				if (createdOn.Length != 0 && !shouldTakeDate)
				{
					// Stores the final date group, which has no following date change to trigger
					// it. With no rows at all, createdOn stays empty and nothing is added.
					vulnComputersHistory.Add(DateTime.Parse(lastDateCreatedOn), new VulnerabilityLevelCount(currentVulnLevelCount.High, currentVulnLevelCount.Medium, currentVulnLevelCount.Low, currentVulnLevelCount.Na));
				}
			}
			catch (System.Exception exception)
			{
				// Any exception from the query, a parse, or a duplicate date key ends the refresh.
				// The collections keep whatever had been added up to that point.
				LANDETROLoggingUtils.LANDETROLog.LogError(@"Exception occured while refreshing the statistics tab  : " + exception.Message);
			}
			finally
			{
				// The reader and its connection are closed on the exception path too.
				if (dataReader != null)
				{
					dataReader.Close();
					genericDbConnection.Close();
				}
			}
		}
		#endregion

		#region private methods
		/// <summary>
		/// Function to add unique "refId" computers to dictionary. If no "refId" but "valid" computer will be added once.
		/// </summary>
		/// <param name="valid">-1 if the scan is not valid.</param>
		/// <param name="refId">refId of computer that should be added. This computer is valid scan.</param>
		/// <param name="scanId">scanId of computer that should be added.</param>
		/// <param name="vulnLevel">vulnLevel of computer that should be added.</param>
		/// <param name="ip">Ip of computer that should be added.</param>
		/// <param name="hostName">Host name of computer that should be added.</param>
		/// <param name="os">Operating system of computer that should be added.</param>
		private void FitComputerInDictionary(int valid, int refId, int scanId, int vulnLevel, string ip, string hostName, string os, ref VulnerabilityLevelCount currentVulnLevelCount)
		{
			int currentVulnLevel = 0;

			// A row with no RefId either updates the computer already stored under its own ScanId
			// or creates a new one.
			if (refId == -1)
			{
				if (computers.ContainsKey(scanId))
				{
					// A vulnerability level of 0 in a row keeps the stored level, so a later row
					// without a level never erases a known one.
					currentVulnLevel = vulnLevel==0 ? computers[scanId].VulnLevel : vulnLevel;
					SubstractCurrentVulnLevelCount(valid, computers[scanId].VulnLevel, ref currentVulnLevelCount);
					computers[scanId].VulnLevel = currentVulnLevel;
					
					if (ip.Length > 0) computers[scanId].Ip = ip;
					if (hostName.Length > 0) computers[scanId].HostName = hostName;
					if (os.Length > 0) computers[scanId].Os = os;

					AddCurrentVulnLevelCount(valid, currentVulnLevel, ref currentVulnLevelCount);
				}
				else 
				{
					DbComputer computer = new DbComputer(ip, hostName, os, vulnLevel);
					computers.Add(scanId, computer);
					AddCurrentVulnLevelCount(valid, vulnLevel, ref currentVulnLevelCount);
				}
			}
			else if (computers.ContainsKey(refId))
			{
				// A referring row only takes over a computer whose stored level is still 0.
				// Example: an entry under key 7 at level 0, with a row having ScanId 12, RefId 7
				// and level 6, moves Na down by one and Medium up by one and re-keys the computer
				// to 12. Rows whose RefId is unknown or already rated are ignored.
				if (computers[refId].VulnLevel == 0)
				{
					currentVulnLevel = vulnLevel==0 ? computers[refId].VulnLevel : vulnLevel;
					SubstractCurrentVulnLevelCount(valid, computers[refId].VulnLevel, ref currentVulnLevelCount);

					DbComputer computer = computers[refId];
					if (ip.Length > 0) computer.Ip = ip;
					if (hostName.Length > 0) computer.HostName = hostName;
					if (os.Length > 0) computer.Os = os;
					computer.VulnLevel = currentVulnLevel;
					// Removing and re-adding moves the same DbComputer to the new key, so a later
					// row whose RefId equals this ScanId can find it.
					computers.Remove(refId);
					computers.Add(scanId, computer);
					AddCurrentVulnLevelCount(valid, currentVulnLevel, ref currentVulnLevelCount);
				}
			}
		}
		private void AddCurrentVulnLevelCount(int valid, int vulnLevel, ref VulnerabilityLevelCount currentVulnLevelCount)
		{
			// Rows from an invalid scan change the computer entries but never the counts.
			if (valid == -1)
				return;

			// Levels map to bands: 0 is N/A, 1 to 4 Low, 5 to 7 Medium and 8 to 10 High. Negative
			// levels fall into Low, and levels above 10 are not counted.
			if (vulnLevel == 0) // 0 for N/A
				currentVulnLevelCount.Na+=1;
			else if (vulnLevel <= 4) // 1,2,3,4 for Low
				currentVulnLevelCount.Low+=1;
			else if (vulnLevel <= 7) // 5,6,7 for Medium
				currentVulnLevelCount.Medium+=1;
			else if (vulnLevel <= 10) // 8,9,10 for High
				currentVulnLevelCount.High+=1;
		}
		/// <summary>
		/// Mirror of AddCurrentVulnLevelCount using the same bands. It never lets a count drop
		/// below zero, so taking away a computer that was added while its scan was invalid leaves
		/// the band at 0.
		/// </summary>
		private void SubstractCurrentVulnLevelCount(int valid, int vulnLevel, ref VulnerabilityLevelCount currentVulnLevelCount)
		{
			if (valid == -1)
				return;

			if (vulnLevel == 0) // 0 for N/A
			{
				if (currentVulnLevelCount.Na > 0)
					currentVulnLevelCount.Na-=1;
			}
			else if (vulnLevel <= 4) // 1,2,3,4 for Low
			{
				if (currentVulnLevelCount.Low > 0)
					currentVulnLevelCount.Low-=1;
			}
			else if (vulnLevel <= 7) // 5,6,7 for Medium
			{
				if (currentVulnLevelCount.Medium > 0)
					currentVulnLevelCount.Medium-=1;
			}
			else if (vulnLevel <= 10) // 8,9,10 for High
			{
				if (currentVulnLevelCount.High > 0)
					currentVulnLevelCount.High-=1;
			}
		}
		#endregion		
	}

	/// <summary>
	/// Serializable class to save "per scan date" vulnerability level count of uniq computers.
	/// </summary>
	[Serializable]
	public class VulnerabilityLevelCount
	{
		#region private member variables
		/// <summary>
		/// Number of distinct computers in each band at one scan date, written as XML attributes.
		/// </summary>
		private int high = 0;
		private int medium = 0;
		private int low = 0;
		private int na = 0;
		#endregion

		#region public member properties
		[XmlAttribute("High")]
		public int High
		{
			get { return this.high; }
			set { high = value; }
		}
		[XmlAttribute("Medium")]
		public int Medium
		{
			get { return this.medium; }
			set { medium = value; }
		}
		[XmlAttribute("Low")]
		public int Low
		{
			get { return this.low; }
			set { low = value; }
		}
		[XmlAttribute]
		public int Na
		{
			get { return this.na; }
			set { na = value; }
		}
		/// <summary>
		/// Total is computed and leaves out N/A computers; XmlIgnore keeps it out of the serialized
		/// form.
		/// </summary>
		[XmlIgnore]
		public int Total
		{
			get { return high + medium + low; }
		}
		#endregion

		#region public constructor
		/// <summary>
		/// Constructor of VulnerabilityLevelCount.
		/// </summary>
		public VulnerabilityLevelCount()
		{}
		/// <summary>
		/// Constructor VulnerabilityLevelCount.
		/// </summary>
		/// <param name="high">Count of high level vuls</param>
		/// <param name="medium">Count of meduim level vuls</param>
		/// <param name="low">Count of low level vuls</param>
		/// <param name="na">Count of N/A vuls</param>
		public VulnerabilityLevelCount(int high, int medium, int low, int na)
		{
			this.high = high;
			this.medium = medium;
			this.low = low;
			this.na = na;
		}
		#endregion
	}
}
