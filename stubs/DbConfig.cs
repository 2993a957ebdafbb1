// Stand-in for the product's database configuration (the COM type CRMIMODULELib.DbConfig). There is
// no COM here: the settings come from the environment variables STATISTICSUI_DB_TYPE (the database
// type, 0 = Access) and STATISTICSUI_DB_CONNECTION (the OLE DB style connection string).
using System;

namespace CRMIMODULELib
{
    public interface DbConfig
    {
        byte DataBaseType { get; }

        string GetConnectionString(string guid);
    }

    public class DbConfigClass : DbConfig
    {
        public byte DataBaseType
        {
            get { return byte.Parse(Environment.GetEnvironmentVariable("STATISTICSUI_DB_TYPE") ?? "0"); }
        }

        public string GetConnectionString(string guid)
        {
            return Environment.GetEnvironmentVariable("STATISTICSUI_DB_CONNECTION") ?? "";
        }
    }
}
