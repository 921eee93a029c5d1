using System.Configuration;
using System.Data.OracleClient;
using System.Data;

namespace PFWeb
{
	/// <summary>
	/// Static helper that runs SQL against the connection string from the SiteOracleServer app
	/// setting. Every call builds a new connection from that string.
	/// </summary>
	public class DBHelper
	{
		
		public static string conn = ConfigurationSettings.AppSettings["SiteOracleServer"];
		private static OracleConnection connection = null;
		private static OracleCommand comm;
		private static OracleDataAdapter da;
		private static DataSet dset; 

		public DBHelper()
		{
		}

		public static int executeSql(string sqlCommand)
		{
			connection = new OracleConnection(conn);
			if(connection.State == ConnectionState.Closed)  
				connection.Open();       
			comm = new OracleCommand(sqlCommand,connection);
			return comm.ExecuteNonQuery();;
		}

		public static int executeSql(string sqlCommand,params OracleParameter[] parameters)
		{
			connection = new OracleConnection(conn);
			if(connection.State == ConnectionState.Closed)  
				connection.Open();       
			comm = new OracleCommand(sqlCommand,connection);
			foreach(OracleParameter parameter in parameters)
				comm.Parameters.Add (parameter);
			return comm.ExecuteNonQuery();
		}

		/// <summary>
		/// OracleDataAdapter.Fill opens a closed connection and closes it again afterwards, so no
		/// Open call is needed here.
		/// </summary>
		public static DataSet getDataSet(string sqlCommand)
		{
			connection = new OracleConnection(conn);
			da = new OracleDataAdapter(sqlCommand,connection);
			dset = new DataSet ();
			da.Fill (dset);
			return dset;
		}

		public static DataSet getDataSet(string sqlCommand,params OracleParameter[] parameters)
		{
			connection = new OracleConnection(conn);
			da = new OracleDataAdapter(sqlCommand,connection);
			foreach(OracleParameter parameter in parameters)
				da.SelectCommand.Parameters.Add (parameter);
			dset = new DataSet ();
			da.Fill (dset);
			return dset;
		}

		/// <summary>
		/// Fills into the DataSet left by the last getDataSet call, or into a new one if none
		/// exists yet.
		/// </summary>
		public static DataSet getDataSet(string sqlCommand,string tableName)
		{
			connection = new OracleConnection(conn);
			da = new OracleDataAdapter(sqlCommand,connection);
			if(dset == null)
				dset = new DataSet ();				
			da.Fill (dset,tableName);
			return dset;
		}

		/// <summary>
		/// Closes only the connection made by the most recent call above. Before any such call,
		/// connection is null.
		/// </summary>
		public static void closeConn()
		{
			if(connection.State == ConnectionState.Open)
				connection.Close();			
		}

	}
}
