/*
 * Holds one shared set of dashboard statistics and persists it as XML in Data\Cache\statui.xml
 * beside the running executable. Callers reach it through GetInstance, fill its counts and the
 * per-date vulnerability history, then call Save; Load later swaps in a deserialized copy. Exists
 * tells readers such as the over-time panel whether saved data is usable, and it is set only by
 * Load or a caller, never by Save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using LANDETROLoggingUtils;
using LandetroAppFramework.UI;

namespace StatisticsUI
{
    [Serializable]
    public class LastStatistics
    {
        /// <summary>
        /// The only instance comes from GetInstance or from XML deserialization in Load.
        /// </summary>
        private LastStatistics(){}

        /// <summary>
        /// Load replaces this reference, so anyone holding the old object keeps stale data and
        /// should read GetInstance again.
        /// </summary>
        private static LastStatistics lastStatistics;

        /// <summary>
        /// Gets the LastStatistics object instance ('Singleton' Pattern)
        /// </summary>
        [XmlIgnore]        
        public static LastStatistics GetInstance
        {
            get 
            {
                // The instance is created on first access; until Load or Save runs it holds zero
                // counts and empty collections.
                if (lastStatistics == null)
                {
                    lastStatistics = new LastStatistics();
                }

                return lastStatistics; 
            }
        }

        /// <summary>
        /// points to the file where the xml is stored
        /// </summary>
        private const string LAST_STATISTICS_FILE = "Data\\Cache\\statui.xml";

        /// <summary>
        /// Loads the statistics from the saved location
        /// </summary>
        public void Load()
        {
            try
            {
                string file = Process.GetCurrentProcess().MainModule.FileName;
                // Removes the executable name from its full path, so C:\App\stat.exe becomes
                // C:\App\ and the relative cache path is appended to it.
                file = file.Replace(Process.GetCurrentProcess().MainModule.ModuleName, "");
                file += LAST_STATISTICS_FILE;

                LANDETROLog.LogInfo("loading statistics from :" + file);

                var serializer = new XmlSerializer(typeof (LastStatistics));

                //open the file and read the contents
                using (var reader = new StreamReader(file))
                using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    // Replaces the shared instance, but the object Load was called on is left
                    // unchanged.
                    lastStatistics = (LastStatistics) serializer.Deserialize(xmlReader);
                }
                if (lastStatistics != null)
                {
                    // Exists is XmlIgnore and never read from the file, so it has to be set after
                    // every load.
                    lastStatistics.exists = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Could not deserialize the last statistics : " + ex.Message);
            }

            // Reached after an exception or a null result, and clears the flag on the object Load
            // was called on; the shared instance is left as it was or, after a null result, set to
            // null, so GetInstance then creates a new empty one.
            Exists = false;
        }

        /// <summary>
        /// Saves the statistics to the saved location
        /// </summary>
        public void Save()
        {
            //lets create the file path
            try
            {
                string file = Process.GetCurrentProcess().MainModule.FileName;
                file = file.Replace(Process.GetCurrentProcess().MainModule.ModuleName, "");
                file += LAST_STATISTICS_FILE;

                LANDETROLog.LogInfo("saving statistics to :" + file);

                //lets create the file locatio
                using (var writer = new StreamWriter(file))
                {
                    var serializer = new XmlSerializer(typeof (LastStatistics));

                    // Writes every public read-write property that is not XmlIgnore, and
                    // overwrites any earlier file.
                    serializer.Serialize(writer, this);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Could not serialize the last statistics : " + ex.Message);
            }
        }

        /// <summary>
        /// Not persisted; panels check it before they show the saved history.
        /// </summary>
        private bool exists;
        [XmlIgnore]
        public bool Exists
        {
            get { return exists; }
            set { exists = value; }
        }

        /// <summary>
        /// The overall vuln level
        /// </summary>
        public int OverallVulnLevel
        {
            get { return overallVulnLevel; }

            set { overallVulnLevel = value; }
        }

        /// <summary>
        /// The high count
        /// </summary>
        public int HighCompCount
        {
            get { return highCompCount; }
            set { highCompCount = value; }
        }

        /// <summary>
        /// The medium count
        /// </summary>
        public int MediumCompCount
        {
            get { return mediumCompCount; }

            set { mediumCompCount = value; }
        }

        /// <summary>
        /// The low count
        /// </summary>
        public int LowCompCount
        {
            get { return lowCompCount; }

            set { lowCompCount = value; }
        }

        /// <summary>
        /// The na count
        /// </summary>
        public int NaCompCount
        {
            get { return naCompCount; }
            set { naCompCount = value; }
        }


        /// <summary>
        /// The db computers list
        /// </summary>
        [XmlArray()]
        public List<DbComputer> DbComputers
        {
            get { return dbComputers; }

            set { dbComputers = value; }
        }


        /// <summary>
        /// The vulnerability level count dictionary
        /// </summary>
        public SerializableDictionary<DateTime, VulnerabilityLevelCount> VulnLevelCount
        {
            get { return vulnLevelCount; }

            set { vulnLevelCount = value; }
        }

        #region Fields

        private int overallVulnLevel;
        private int highCompCount;
        private int mediumCompCount;
        private int lowCompCount;
        private int naCompCount;
        private List<DbComputer> dbComputers = new List<DbComputer>();
        /// <summary>
        /// Keyed by scan date; each value holds per-level computer counts, and the over-time panel
        /// skips entries whose Total is zero.
        /// </summary>
        SerializableDictionary<DateTime, VulnerabilityLevelCount> vulnLevelCount = new SerializableDictionary<DateTime, VulnerabilityLevelCount>();
        #endregion
        
    }
}
