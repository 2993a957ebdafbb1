/*
 * Runs queries against either an Access database through OLE DB or a SQL Server database through
 * SqlClient. The choice comes from the configuration object in CRMIMODULELib. Connect must be
 * called first: it reads the configured store type, builds exactly one of the two connections and
 * sets isAccessDb. Every query method and Close then branches on that flag. The query methods open
 * the connection on first use and leave it open, so one connection serves every later call until
 * Close. Callers can get either a live reader or a filled DataSet, and the two-argument overloads
 * take separate query texts for the two stores.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

using CRMIMODULELib;
using LANDETROLoggingUtils;

namespace StatisticsUI
{
    public class GenericDbConnection
    {
        #region Private Constants
        /// <summary>
        /// Connect compares the configured DataBaseType with this value; a match selects the OLE DB
        /// path.
        /// </summary>
        private const byte CRMI_MSACCESS_DATABASETYPE = 0;
        /// <summary>
        /// Passed to GetConnectionString only on the SQL Server path; the Access path passes an
        /// empty string.
        /// </summary>
        private const string CRMI_GUID = "7C5B7940-3BC4-4888-A8E4-F948A163BD20";
        #endregion

        #region Variables
        private OleDbConnection oleDbConnection;
        private SqlConnection sqlConnection;
        /// <summary>
        /// Stays false until Connect runs. A query before Connect therefore takes the SQL Server
        /// branch with a null sqlConnection and throws NullReferenceException.
        /// </summary>
        private bool isAccessDb = false;
        #endregion

        #region Methods
        public void Connect()
        {        
            LANDETROLog.LogInfo("Connect:: >>");
            DbConfig dbCrmi = new DbConfigClass();

            if (dbCrmi.DataBaseType == CRMI_MSACCESS_DATABASETYPE)
            {
                oleDbConnection = new OleDbConnection(dbCrmi.GetConnectionString(""));
                isAccessDb = true;
                LANDETROLog.LogInfo("Connect:: Access DB");
            }
            else
            {
                string connectString = dbCrmi.GetConnectionString(CRMI_GUID);

                // SqlConnection does not accept a Provider keyword, so that entry and its
                // semicolon are cut out. ToLower keeps ASCII indices unchanged, so the position
                // found is valid for the original string. For "Provider=P;Server=S", position is 0
                // and the semicolon is at 10, so Remove(0, 11) leaves "Server=S". With no provider
                // entry, or none followed by a semicolon, Remove throws
                // ArgumentOutOfRangeException.
                int position = connectString.ToLower().IndexOf("provider");
                int length = connectString.IndexOf(';', position + 1);
                connectString = connectString.Remove(position, 1 + length - position);

                sqlConnection = new SqlConnection(connectString);
                isAccessDb = false;
                LANDETROLog.LogInfo("Connect:: SQL DB");
            }
            LANDETROLog.LogInfo("Connect:: <<");
        }

        /// <summary>
        /// The returned reader still uses the shared open connection. The caller must dispose it,
        /// and the connection stays open afterward.
        /// </summary>
        public IDataReader GetDataReader(string query)
        {
            IDataReader reader;
            if (isAccessDb)
            {
                if (oleDbConnection.State != ConnectionState.Open)
                {
                    oleDbConnection.Open();
                }

                OleDbCommand command = new OleDbCommand(query, oleDbConnection);
                reader = command.ExecuteReader();
            }
            else
            {
                if (sqlConnection.State != ConnectionState.Open)
                {
                    sqlConnection.Open();
                }

                SqlCommand command = new SqlCommand(query, sqlConnection);
                reader = command.ExecuteReader();
            }

            return reader;
        }

        /// <summary>
        /// Only the query written for the configured store is run; the other text is ignored.
        /// </summary>
        public IDataReader GetDataReader( string msAccessQuery, string sqlServerQuery)
        {
            IDataReader reader;
            if (isAccessDb)
            {
                if (oleDbConnection.State != ConnectionState.Open)
                {
                    oleDbConnection.Open();
                }

                OleDbCommand command = new OleDbCommand(msAccessQuery, oleDbConnection);
                reader = command.ExecuteReader();
            }
            else
            {
                if (sqlConnection.State != ConnectionState.Open)
                {
                    sqlConnection.Open();
                }

                SqlCommand command = new SqlCommand(sqlServerQuery, sqlConnection);
                reader = command.ExecuteReader();
            }

            return reader;
        }

        /// <summary>
        /// Unlike the readers, this returns disconnected data: every row is copied into the DataSet
        /// before the method returns.
        /// </summary>
        public DataSet GetDataSet(string sqlQuery)
        {
            LANDETROLog.LogInfo("GetDataSet:: >>");
            DataSet ds = new DataSet();

            // Errors are logged and rethrown, so a failed query is not taken for one that simply
            // returned no rows.
            try
            {
                if (isAccessDb)
                {
                    LANDETROLog.LogInfo("GetDataSet:: it's an Access DB");
                    if (oleDbConnection.State != ConnectionState.Open)
                    {
                        oleDbConnection.Open();
                    }

                    OleDbCommand command = new OleDbCommand(sqlQuery, oleDbConnection);
                    LANDETROLog.LogInfo("GetDataSet:: Access Query:" + sqlQuery);
                    OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                    // The adapter's connection is already open, so Fill leaves it open and later
                    // calls can reuse it.
                    adapter.Fill(ds);
                }
                else
                {
                    LANDETROLog.LogInfo("GetDataSet:: it's an SQL DB");
                    if (sqlConnection.State != ConnectionState.Open)
                    {
                        sqlConnection.Open();
                    }

                    SqlCommand command = new SqlCommand(sqlQuery, sqlConnection);
                    SqlDataAdapter adapter = new SqlDataAdapter(command);
                    LANDETROLog.LogInfo("GetDataSet:: SQL Query:" + sqlQuery);
                    adapter.Fill(ds);
                }
                LANDETROLog.LogInfo("GetDataSet:: DataSet filled");
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("GetDataSet:: Exception appeared while getting DataSet : " + e.Message);
                throw;
            }
            LANDETROLog.LogInfo("GetDataSet:: <<");
            return ds;
        }

        /// <summary>
        /// Takes one query per store type, as in the two-query reader overload, and logs and rethrows
        /// errors the same way.
        /// </summary>
        public DataSet GetDataSet( string msAccessQuery, string sqlServerQuery)
        {
            LANDETROLog.LogInfo("GetDataSet2:: >>");
            DataSet ds = new DataSet();

            try
            {
                if (isAccessDb)
                {
                    LANDETROLog.LogInfo("GetDataSet2:: it's an Access DB");
                    if (oleDbConnection.State != ConnectionState.Open)
                    {
                        oleDbConnection.Open();
                    }

                    OleDbCommand command = new OleDbCommand(msAccessQuery, oleDbConnection);
                    LANDETROLog.LogInfo("GetDataSet2:: Access Query:" + msAccessQuery);
                    OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                    adapter.Fill(ds);
                }
                else
                {
                    LANDETROLog.LogInfo("GetDataSet2:: it's an SQL DB");
                    if (sqlConnection.State != ConnectionState.Open)
                    {
                        sqlConnection.Open();
                    }

                    SqlCommand command = new SqlCommand(sqlServerQuery, sqlConnection);
                    SqlDataAdapter adapter = new SqlDataAdapter(command);
                    LANDETROLog.LogInfo("GetDataSet2:: SQL Query:" + sqlServerQuery);
                    adapter.Fill(ds);
                }
                LANDETROLog.LogInfo("GetDataSet2:: DataSet filled");
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("GetDataSet2:: Exception appeared while getting DataSet : " + e.Message);
                throw;
            }
            LANDETROLog.LogInfo("GetDataSet:: <<");
            return ds;
        }

        /// <summary>
        /// Closes only the connection Connect created. Any later query reopens it through the state
        /// check, because the connection object is kept.
        /// </summary>
        public void Close()
        {
            if (isAccessDb)
            {
                oleDbConnection.Close();
            }
            else
            {
                sqlConnection.Close();
            }
        }
        #endregion
    }
}
