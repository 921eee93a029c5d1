using System;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.Common;

namespace QUAVINIX
{
	/// <summary>
	/// 数据服务
	/// </summary>
	public class DBServer
	{
		/// <summary>
		/// Read once per instance from the "DBServer" app setting.
		/// </summary>
		private string connStr=System.Configuration.ConfigurationSettings.AppSettings["DBServer"];
		private OracleConnection conn=null;

		public DBServer()
		{
		}

		//获取连接
		private OracleConnection getConnection()
		{

			// Each call opens a new connection and overwrites the field, so a reader's connection
			// from an earlier call is no longer reachable from this object.
			conn=new OracleConnection(connStr);

			if(conn.State==ConnectionState.Closed)conn.Open();

			return conn;
		}
        //关闭连接
		private void closeConnection()
		{
			if(conn.State==ConnectionState.Open)conn.Close();
		}

		//执行SQL语句
		public int executeSql(string commandText,SqlCommandType type)
		{
			OracleCommand cmd=new OracleCommand(commandText,getConnection());

			// Any value other than Text, including StoredProcedure or an undefined number,
			// runs the text as a stored procedure.
			if(type==SqlCommandType.Text)
				cmd.CommandType=CommandType.Text;
			else
				cmd.CommandType=CommandType.StoredProcedure;
			try
			{
				return cmd.ExecuteNonQuery();
			}
			finally
			{
				closeConnection();
			}
		}

		//执行scalar
		public object exeScalar(string commandText,SqlCommandType type,params OracleParameter[] parms)
		{
			OracleCommand cmd=new OracleCommand(commandText,getConnection());
			foreach(OracleParameter parm in parms)
				cmd.Parameters.Add(parm);

			if(type==SqlCommandType.Text)
				cmd.CommandType=CommandType.Text;
			else
				cmd.CommandType=CommandType.StoredProcedure;

			try
			{
				return cmd.ExecuteScalar();
			}
			finally
			{
				closeConnection();
			}
		}

		//执行datareader

		public OracleDataReader executeDR(string commandText,SqlCommandType type)
		{
			OracleCommand cmd=new OracleCommand(commandText,getConnection());

			if(type==SqlCommandType.Text)
				cmd.CommandType=CommandType.Text;
			else
				cmd.CommandType=CommandType.StoredProcedure;
            
			try
			{
				// The connection stays open for the reader, and closing the reader closes it;
				// the caller must close the reader and has no handle to this connection.
				return cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception e)
			{
				closeConnection();
				throw e;
			}
		}
		//执行DataSet
		public DataSet getDataSet(string commandText,string tableName)
		{
			DataSet ds=new DataSet();

			// No command type is set here, so the text always runs as a plain SQL statement.
			OracleCommand cmd=new OracleCommand(commandText,getConnection());

			OracleDataAdapter da=new OracleDataAdapter(cmd);

			try
			{
				da.Fill(ds,tableName);
			}
			finally
			{
				closeConnection();
			}

			return ds;
		}
	}

	public enum SqlCommandType
	{
		Text=1,
		StoredProcedure=2,
	}

}
