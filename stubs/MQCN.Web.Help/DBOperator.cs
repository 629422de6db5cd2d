// Stand-in for the MQCN.Web.Help data-access library: DBOperator and its factory,
// here over MariaDB through MySqlConnector.
using System.Data;
using MySqlConnector;

namespace MQCN.Web.Help
{
	public abstract class DBOperator
	{
		public abstract void Open();
		public abstract void Close();
		public abstract void ExeSql(string sql);
		public abstract string ExeSqlForString(string sql);
		public abstract DataSet ExeSqlForDataSet(string sql, string tableName);
		public abstract void AddTableToDataSet(string sql, string tableName, DataSet dataSet);
		public abstract void Update(string selectSql, string tableName, DataSet dataSet);
	}

	public sealed class DBOperatorFactory
	{
		// Many callers never close their operator: it is closed when the page that made it unloads.
		public static DBOperator GetDBOperator(string connectionString)
		{
			MariaDBOperator db = new MariaDBOperator(SparkFunction2.DecodeConnectionString(connectionString));
			System.Web.UI.Page page = System.Web.HttpContext.Current == null ? null : System.Web.HttpContext.Current.Handler as System.Web.UI.Page;
			if (page != null) page.Unload += delegate { db.Close(); };
			return db;
		}
	}

	internal sealed class MariaDBOperator : DBOperator
	{
		private readonly MySqlConnection conn;

		internal MariaDBOperator(string connectionString)
		{
			conn = new MySqlConnection(connectionString);
		}

		public override void Open()
		{
			if (conn.State != ConnectionState.Open)
			{
				if (conn.State != ConnectionState.Closed) conn.Close();
				conn.Open();
			}
		}

		public override void Close()
		{
			if (conn.State != ConnectionState.Closed) conn.Close();
		}

		private MySqlCommand Command(string sql)
		{
			Open();
			return new MySqlCommand(sql, conn);
		}

		public override void ExeSql(string sql)
		{
			using (MySqlCommand cmd = Command(sql)) cmd.ExecuteNonQuery();
		}

		public override string ExeSqlForString(string sql)
		{
			using (MySqlCommand cmd = Command(sql))
			{
				object value = cmd.ExecuteScalar();
				return value == null || value is System.DBNull ? "" : value.ToString();
			}
		}

		public override DataSet ExeSqlForDataSet(string sql, string tableName)
		{
			DataSet ds = new DataSet();
			AddTableToDataSet(sql, tableName, ds);
			return ds;
		}

		// Fill gives the table its columns even when no row comes back. No key constraints are put
		// on the DataTable (joins may repeat a key; callers add rows before setting NOT NULL columns);
		// Update gets the keys from the database itself.
		public override void AddTableToDataSet(string sql, string tableName, DataSet dataSet)
		{
			using (MySqlDataAdapter da = new MySqlDataAdapter(Command(sql))) da.Fill(dataSet, tableName);
		}

		// Writes back the added, changed and deleted rows; auto-increment columns stay out of INSERT.
		public override void Update(string selectSql, string tableName, DataSet dataSet)
		{
			using (MySqlDataAdapter da = new MySqlDataAdapter(Command(selectSql)))
			using (MySqlCommandBuilder cb = new MySqlCommandBuilder(da))
			{
				cb.ConflictOption = ConflictOption.OverwriteChanges;
				da.Update(dataSet, tableName);
			}
		}

		// Only for SparkFunction2: a query with one value passed as the parameter @p.
		internal DataTable ExeSqlForTable(string sql, object p)
		{
			using (MySqlCommand cmd = Command(sql))
			using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
			{
				cmd.Parameters.AddWithValue("@p", p);
				DataTable t = new DataTable();
				da.Fill(t);
				return t;
			}
		}
	}
}
