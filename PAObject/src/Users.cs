/*
 * Holds a user's id, login name, display name and description, and looks users up in Oracle
 * through the stored procedure pa.users_pkgs.getUsers. Each lookup opens its own connection from
 * DBHelper.conn and binds input values, an output cursor and an integer result flag. It builds a
 * new Users from the first cursor row only when the flag is 1, and returns null otherwise.
 * Exceptions are rethrown unchanged, and the connection is closed in finally on every path. The
 * lookups never change the instance they are called on.
 */
using System;
using System.Data.OracleClient;
using System.Data;

namespace PAObject
{
    public class Users
    {
        /// <summary>
        /// Backing fields stay null until the four-argument constructor or a setter assigns them.
        /// </summary>
        string _userId;
        string _loginName;
        string _name;
        string _desc;
        public string UserId{get{return _userId;}set{_userId=value;}}
        public string LoginName{get{return _loginName;}set{_loginName=value;}}
        public string Name{get{return _name;}set{_name=value;}}
        public string Desc{get{return _desc;}set{_desc=value;}}
        //****************************************************
        //名称：构造函数Users
        //****************************************************
        public Users()
        {
        }
        //****************************************************
        //名称：构造函数Users
        //****************************************************
        public Users(string userId)
        {
        }
        //****************************************************
        //名称：构造函数Users
        //功能：给userId,loginName,name,desc初始化为所传入的值
        //****************************************************
        public Users(string userId,string loginName, string name, string desc)
        {
		    UserId = userId;
			LoginName = loginName;
			Name = name;
			Desc = desc;
        }
        
        //****************************************************
        //名称：getUserByLoginName
        //功能：从数据库中读取出userId,name,desc
        //****************************************************
        public Users getUserByLoginName(string loginName,string password)
        {
            // A new connection is made on every call; the connection string is the static value
            // DBHelper read from configuration.
            OracleConnection oraConn = new OracleConnection(DBHelper.conn);
            OracleCommand oraCmd = new OracleCommand("pa.users_pkgs.getUsers", oraConn);

            OracleParameter par_loginName = new OracleParameter("var_loginName", OracleType.VarChar, 20);
            par_loginName.Direction = ParameterDirection.Input;
            par_loginName.Value = loginName;

            OracleParameter par_password = new OracleParameter("var_password", OracleType.VarChar, 20);
            par_password.Direction = ParameterDirection.Input;
            par_password.Value = password;

            // The output cursor supplies the rows that ExecuteReader returns.
            OracleParameter par_user = new OracleParameter("var_user", OracleType.Cursor);
            par_user.Direction = ParameterDirection.Output;

            // Integer status set by the procedure; only the value 1 lets a row be turned into a
            // user.
            OracleParameter par_result = new OracleParameter("result", OracleType.Int32);
            par_result.Direction = ParameterDirection.Output;

            oraCmd.Parameters.Add(par_loginName);
            oraCmd.Parameters.Add(par_password);
            oraCmd.Parameters.Add(par_user);
            oraCmd.Parameters.Add(par_result);

            // Without StoredProcedure the text would be sent as plain SQL rather than run as a
            // procedure call.
            oraCmd.CommandType = CommandType.StoredProcedure;

            try
            {
                if (oraConn.State == ConnectionState.Closed)
                {
                    oraConn.Open();
                }
                OracleDataReader dr = oraCmd.ExecuteReader();
                // The output flag is read after ExecuteReader, once the procedure has filled it; a
                // null flag makes Convert.ToInt32 throw, and the catch passes that on.
                int iResult = System.Convert.ToInt32( oraCmd.Parameters["result"].Value);
                // Short-circuit order matters: with result 0 the reader is never advanced and null
                // is returned; with result 1 but an empty cursor null is also returned.
                if (iResult==1 && dr.Read())
                {
                    // Ordinals 0, 3 and 4 are read; a null in any of them makes GetString throw.
                    string userId = dr.GetString(0);
                    string name = dr.GetString(3);
                    string desc = dr.GetString(4);
                    // The login name comes from the argument, not from the row.
                    return new Users(userId,loginName,name,desc);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
            finally{
                // The finally block runs after either return as well as after an exception, so the
                // connection is released in every case.
                if (oraConn.State == ConnectionState.Open)
                {
                    oraConn.Close();
                }
            }
        }
        //****************************************************
        //名称：getUserById
        //参数：userId
        //功能：根据此Id得到一个签名和loginName等组成的对象
        //****************************************************
        Users getUserById(string userId)
        {
            OracleConnection oraConn = new OracleConnection(DBHelper.conn);
            OracleCommand oracmd = new OracleCommand("pa.users_pkgs.getUsers", oraConn);

            OracleParameter par_userId = new OracleParameter("var_userId", OracleType.VarChar, 20);
            par_userId.Direction = ParameterDirection.Input;
            par_userId.Value = userId;

            OracleParameter par_user = new OracleParameter("var_user", OracleType.Cursor);
            par_user.Direction = ParameterDirection.Output;

            OracleParameter par_result = new OracleParameter("result", OracleType.Int32);
            par_result.Direction = ParameterDirection.Output;

            oracmd.Parameters.Add(par_userId);
            oracmd.Parameters.Add(par_user);
            oracmd.Parameters.Add(par_result);

            oracmd.CommandType = CommandType.StoredProcedure;

            try
            {
                if (oraConn.State == ConnectionState.Closed)
                {
                    oraConn.Open();
                }
                // Only var_userId is bound here, with no password, so rows are selected by id
                // alone.
                OracleDataReader dr = oracmd.ExecuteReader();
                int iResult = System.Convert.ToInt32(oracmd.Parameters["result"].Value);
                if (iResult==1 && dr.Read())
                {
                    // Ordinals 2, 4 and 5 are read here, and the id in the result is the argument
                    // passed in.
                    string loginName = dr.GetString(2);
                    string name = dr.GetString(4);
                    string desc = dr.GetString(5);
                    return new Users(userId,loginName,name,desc);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (oraConn.State == ConnectionState.Open)
                {
                    oraConn.Close();
                }
            }
        }
    }
}
