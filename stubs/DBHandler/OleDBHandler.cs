// Stand-in for DBHandler.OleDBHandler: reads the menu table (xpGrid_Functions, in SCIC) over
// MariaDB through MySqlConnector, on the connection string of appSettings "ConnSCIC".
using System.Configuration;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace DBHandler
{
	public class OleDBHandler
	{
		private readonly MySqlConnection conn;

		public OleDBHandler()
		{
			conn = new MySqlConnection(MQCN.Web.Help.SparkFunction2.GetConnectionStringByKey("ConnSCIC"));
		}

		// An open reader on this handler's connection; close it before asking for the next one.
		public DbDataReader ExecuteReader(string sql)
		{
			if (conn.State != ConnectionState.Open) conn.Open();
			return new MySqlCommand(sql, conn).ExecuteReader();
		}

		public void Close()
		{
			conn.Close();
		}
	}
}
