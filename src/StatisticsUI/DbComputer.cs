using System;
using System.Xml.Serialization;

namespace StatisticsUI
{
	/// <summary>
	/// STATISTICS single computer representation in the database.
	/// </summary>
	[Serializable]
	public class DbComputer
	{
		//Fields
		string ip = "";
		string hostName = "";
		string os = "";
		/// <summary>
		/// The default of 0 matches the level that the panel counts as N/A, so a computer whose XML
		/// has no VulnLevel attribute is counted there.
		/// </summary>
		int vulnLevel = 0;

        /// <summary>
        /// Ip of the computer
        /// </summary>
        [XmlAttribute]
        public string Ip
        {
            get { return ip; }
            set { ip = value; }
        }

        /// <summary>
        /// The Host name of the computer
        /// </summary>
        [XmlAttribute]
        public string HostName
        {
            get { return hostName; }
            set { hostName = value; }
        }

        /// <summary>
        /// The operating system of the computer
        /// </summary>
        [XmlAttribute]
        public string Os
        {
            get { return os; }
            set { os = value; }
        }

        
        /// <summary>
        /// VulnLevel value
        /// </summary>
        [XmlAttribute]
        public int VulnLevel
        {
            // XmlAttribute makes the level an attribute on the computer element, and the
            // serializer uses the public parameterless constructor when it reads one back.
            get { return vulnLevel; }
            set { vulnLevel = value; }
        }

		/// <summary>
		/// Default constructor
		/// </summary>
		public DbComputer()
		{ 
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ip">Ip of the computer</param>
        /// <param name="hostName">the Host name of the computer</param>
        /// <param name="os">the operating system of the computer</param>
        /// <param name="vulnLevel">vulerability level of the computer</param>
		public DbComputer(string ip, string hostName, string os, int vulnLevel)
		{
			// Values are stored as given, with no null check and no range check on vulnLevel; the
			// panel counts a level outside 0 to 10 in no bucket.
			this.ip = ip;
			this.hostName = hostName;
			this.os = os;
			this.vulnLevel = vulnLevel;
        }
    }
}
