/*
 * Static helpers the data classes use for their Oracle access: reading the connection string,
 * running a command for a row count, a reader or a single value, and caching parameter arrays.
 * Every Execute method builds a new OracleCommand, fills it through PrepareCommand, executes it
 * and clears its parameters. Overloads taking a connection string own their connection,
 * ExecuteReader hands its connection to the returned reader, and overloads taking a connection or
 * transaction leave it open for the caller.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OracleClient;
using System.Configuration;

namespace BookExpressDelivery.OracleDAL
{
	/// <summary>
	/// 数据库访问工具类
	/// </summary>
	public abstract class OraHelper
	{
		#region 声明私有静态变量
		//数据参数缓存
		private static Hashtable parmCache = Hashtable.Synchronized(new Hashtable());
		#endregion
		
		#region 获得数据库连接字符串

		public static string GetOracleConnection() 
		{
			// Reads the appSettings key "OraConnString"; an absent key gives null.
			return ConfigurationSettings.AppSettings["OraConnString"];
		}
		#endregion

		#region 执行不跟返回结果的查询
		public static int ExecuteNonQuery(string connString,CommandType cmdType, string cmdText, params OracleParameter[] cmdParms) 
		{
		
			OracleCommand cmd = new OracleCommand();

			// The using block disposes the connection even when the command throws.
			using (OracleConnection conn = new OracleConnection(connString)) 
			{
				PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
				int val = cmd.ExecuteNonQuery();
				// Clearing detaches the caller's parameter objects so the same array can be added
				// to another command.
				cmd.Parameters.Clear();
				conn.Close();
				return val;
			}
		
		}

		public static int ExecuteNonQuery(OracleTransaction trans, CommandType cmdType, string cmdText, params OracleParameter[] cmdParms) 
		{
			OracleCommand cmd = new OracleCommand();
			// Runs on the transaction's connection and enlists in it; commit and rollback stay
			// with the caller.
			PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
			int val = cmd.ExecuteNonQuery();
			cmd.Parameters.Clear();
			return val;
		}


		/// <summary>
		/// Leaves conn open; the save methods close it in their finally blocks.
		/// </summary>
		public static int ExecuteNonQuery(OracleConnection conn,CommandType cmdType, string cmdText, params OracleParameter[] cmdParms) 
		{
		
			OracleCommand cmd = new OracleCommand();
			PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
			int val = cmd.ExecuteNonQuery();
			cmd.Parameters.Clear();
			return val;
		}
		#endregion

		#region 执行返回一个DataReader对象的查询
		public static OracleDataReader ExecuteReader(string connString, CommandType cmdType, string cmdText, params OracleParameter[] cmdParms) 
		{
			// Not in a using block: CommandBehavior.CloseConnection ties this connection to the
			// reader, so the caller must close the reader to release it.
			OracleConnection conn = new OracleConnection(connString);
			OracleCommand cmd = new OracleCommand();
			
			try
			{
				PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
				OracleDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
				cmd.Parameters.Clear();
				return rdr;
			}
			catch(Exception e)
			{
				// Rethrowing with "throw e" resets the stack trace; on failure the connection
				// opened in PrepareCommand is closed here, as no reader will close it.
				conn.Close();
				throw e;
			}
		}
		#endregion

		#region 执行返回单值－第一行第一列的查询
		public static object ExecuteScalar(string connString, CommandType cmdType, string cmdText, params OracleParameter[] cmdParms) 
		{
			
			OracleCommand cmd = new OracleCommand();

			using (OracleConnection conn = new OracleConnection(connString)) 
			{
				PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
				object val = cmd.ExecuteScalar();
				cmd.Parameters.Clear();
				// Leaving the using block closes the connection even though Close is not called.
				return val;
			}
		}

		public static object ExecuteScalar(OracleConnection conn, CommandType cmdType, string cmdText, params OracleParameter[] cmdParms) 
		{
		
			OracleCommand cmd = new OracleCommand();
			PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
			object val = cmd.ExecuteScalar();
			cmd.Parameters.Clear();
			return val;
		}
		#endregion

		#region 缓存操作
		public static void CacheParameters(string cacheKey, params OracleParameter[] cmdParms) 
		{
			// Stores the array itself; a later call with the same key replaces it.
			parmCache[cacheKey] = cmdParms;
		}
	
		public static OracleParameter[] GetCachedParameters(string cacheKey) 
		{
			OracleParameter[] cachedParms = (OracleParameter[])parmCache[cacheKey];
		
			if (cachedParms == null)
				return null;
		
			// Copies are returned, so callers can set values without changing the cached array; an
			// unknown key gives null.
			OracleParameter[] clonedParms = new OracleParameter[cachedParms.Length];
			for (int i = 0, j = cachedParms.Length; i < j; i++)
				clonedParms[i] = (OracleParameter)((ICloneable)cachedParms[i]).Clone();
		
			return clonedParms;
		}
		#endregion

		#region 执行查询前的命令设置
	
		private static void PrepareCommand(OracleCommand cmd, OracleConnection conn, OracleTransaction trans, CommandType cmdType, string cmdText, OracleParameter[] cmdParms) 
		{
			// Opens only a connection that isn't already open, so one the caller opened is reused.
			if (conn.State != ConnectionState.Open)
				conn.Open();

			cmd.Connection = conn;
			cmd.CommandText = cmdText;
			cmd.CommandType = cmdType;

			if (trans != null)
				cmd.Transaction = trans;

			// A null array, as GetAllPO passes, adds no parameters.
			if (cmdParms != null) 
			{
				foreach (OracleParameter parm in cmdParms)
					cmd.Parameters.Add(parm);
			}
		}
		#endregion
	}
}
