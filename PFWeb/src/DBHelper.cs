using System.Configuration;
using System.Data.OracleClient;
using System.Data;

namespace PFWeb
{
	/// <summary>
	/// Static helper that runs SQL against the connection string from the SiteOracleServer app
	/// setting. Every call builds a new connection, command, adapter and DataSet of its own, so
	/// requests running at the same time do not share them.
	/// </summary>
	public class DBHelper
	{
		
		public static string conn = ConfigurationSettings.AppSettings["SiteOracleServer"];
		private static OracleConnection connection = null;

		public DBHelper()
		{
		}

		public static int executeSql(string sqlCommand)
		{
			OracleConnection connection = new OracleConnection(conn);
			try
			{
				if(connection.State == ConnectionState.Closed)  
					connection.Open();       
				OracleCommand comm = new OracleCommand(sqlCommand,connection);
				return comm.ExecuteNonQuery();;
			}
			finally
			{
				connection.Close();
			}
		}

		public static int executeSql(string sqlCommand,params OracleParameter[] parameters)
		{
			OracleConnection connection = new OracleConnection(conn);
			try
			{
				if(connection.State == ConnectionState.Closed)  
					connection.Open();       
				OracleCommand comm = new OracleCommand(sqlCommand,connection);
				foreach(OracleParameter parameter in parameters)
					comm.Parameters.Add (parameter);
				return comm.ExecuteNonQuery();
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// OracleDataAdapter.Fill opens a closed connection and closes it again afterwards, so no
		/// Open call is needed here.
		/// </summary>
		public static DataSet getDataSet(string sqlCommand)
		{
			OracleConnection connection = new OracleConnection(conn);
			OracleDataAdapter da = new OracleDataAdapter(sqlCommand,connection);
			DataSet dset = new DataSet ();
			da.Fill (dset);
			return dset;
		}

		public static DataSet getDataSet(string sqlCommand,params OracleParameter[] parameters)
		{
			OracleConnection connection = new OracleConnection(conn);
			OracleDataAdapter da = new OracleDataAdapter(sqlCommand,connection);
			foreach(OracleParameter parameter in parameters)
				da.SelectCommand.Parameters.Add (parameter);
			DataSet dset = new DataSet ();
			da.Fill (dset);
			return dset;
		}

		/// <summary>
		/// Fills a new DataSet under the given table name.
		/// </summary>
		public static DataSet getDataSet(string sqlCommand,string tableName)
		{
			OracleConnection connection = new OracleConnection(conn);
			OracleDataAdapter da = new OracleDataAdapter(sqlCommand,connection);
			DataSet dset = new DataSet ();				
			da.Fill (dset,tableName);
			return dset;
		}

		/// <summary>
		/// Each call above closes its own connection, so nothing sets connection any more and it
		/// stays null: there is nothing left here to close.
		/// </summary>
		public static void closeConn()
		{
			if(connection != null && connection.State == ConnectionState.Open)
				connection.Close();			
		}

	}
}
