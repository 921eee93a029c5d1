/*
 * Manages forum users in Oracle through procedures in the BBS.USERSPROFILE package, plus one
 * inline SELECT used for export. Each method fills an OracleParameter array, runs it through
 * OraHelper on a connection from GetOracleConnection, and reads a numeric var_result output. The
 * reading and counting methods treat a status of 1 as success. InsertUser, UpdateUser and
 * DeleteUser pass the raw status back to their callers, and UserResult gives names to those codes.
 * Reader-based methods turn NULL columns into empty strings and close the reader in a finally
 * block.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OracleClient;
using BBS.Models;
using BBS.OracleDAO;
using BBS.IDAL;
namespace BBS.OracleDAL
{
    /// <summary>
    /// 添加用户的操作的结果
    /// </summary>
    public enum UserResult{
        /// <summary>
        /// SUCCESS is 1, the same value the methods below test var_result against; every failure
        /// code is negative, so an int returned by InsertUser can be cast to UserResult and
        /// compared.
        /// </summary>
        SUCCESS=1,
        USER_HAS_EXIST=-1,
        USER_PASSWORD_CANNT_BE_NULL=-2,
        USER_NOT_EXIST=-3,
        USER_INSERT_FAILED=-4
    }
    /// <summary>
    /// Oracle implementation of IUser with no fields; GetAllUser is an extra public method outside
    /// the interface region.
    /// </summary>
    public class User:IUser
    {
        #region 接口相关代码
        //构造函数
        public User()
		{
		}
        /// <summary>
        /// 创建一个新的用户
        /// </summary>
        public int InsertUser(string loginName, string password, string isAdmin)
        {
            // The declared sizes limit login name and password to 20 characters and isAdmin to a
            // single character.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_loginName",OracleType.VarChar,20),
                                           new OracleParameter("var_password",OracleType.VarChar,20),
                                           new OracleParameter("var_isAdmin",OracleType.VarChar,1),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = loginName;
            parameter[1].Direction = ParameterDirection.Input;
            parameter[1].Value = password;
            parameter[2].Direction = ParameterDirection.Input;
            parameter[2].Value = isAdmin;
            parameter[3].Direction = ParameterDirection.Output;

            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.USERSPROFILE.INSERTUSER", parameter);
            // int.Parse on the text of the output means a DBNull status, whose text is empty,
            // throws FormatException.
            return int.Parse(parameter[3].Value.ToString());
        }
        /// <summary>
        /// 更新用户数据
        /// </summary>
        /// <param name="userId">系统分配的唯一Id</param>
        /// <param name="password">新的密码</param>
        /// <param name="isAdmin">是否为系统管理员</param>
        /// <param name="_void">系统不再注销管理</param>
        /// <param name="loginIn">是否登录</param>
        public int UpdateUser(string userId, string password, string isAdmin, string _void, string loginIn)
        {
            // The user is identified by the system-assigned userId, not by login name; password
            // and the three one-character flags are all sent on every update.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_userid",OracleType.VarChar,20),
                                           new OracleParameter("var_password",OracleType.VarChar,20),
                                           new OracleParameter("var_isAdmin",OracleType.VarChar,1),
                                           new OracleParameter("var_void",OracleType.VarChar,1),
                                           new OracleParameter("var_loginIn",OracleType.VarChar,1),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = userId;
            parameter[1].Direction = ParameterDirection.Input;
            parameter[1].Value = password;
            parameter[2].Direction = ParameterDirection.Input;
            parameter[2].Value = isAdmin;
            parameter[3].Direction = ParameterDirection.Input;
            parameter[3].Value = _void;
            parameter[4].Direction = ParameterDirection.Input;
            parameter[4].Value = loginIn;
            parameter[5].Direction = ParameterDirection.Output;

            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.USERSPROFILE.UPDATEUSER", parameter);
            // The raw status is returned, for example a negative UserResult code, without any
            // check here.
            return Convert.ToInt32(parameter[5].Value.ToString());
        }
        /// <summary>
        /// 根据用户编号删除系统中的用户
        /// </summary>
        public int DeleteUser(string userid)
        {
            // Only the user id is sent; the second parameter returns the procedure's status.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_userid",OracleType.VarChar,20),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = userid;
            parameter[1].Direction = ParameterDirection.Output;
            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.USERSPROFILE.DELETEUSER", parameter);
            return Convert.ToInt32(parameter[1].Value.ToString());
        }
        /// <summary>
        /// 根据登录名称获取用户
        /// </summary>
        /// <param name="loginName">登录名称</param>
        public BBS.Models.Users GetUserByName(string loginName)
        {
            // Input login name, then an output cursor holding the user row and an output status.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_LoginName",OracleType.VarChar,20),
                                           new OracleParameter("user_cur",OracleType.Cursor),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = loginName;
            parameter[1].Direction = ParameterDirection.Output;
            parameter[2].Direction = ParameterDirection.Output;
            OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.USERSPROFILE.GETUSERBYNAME", parameter);
            try
            {
                // Only a status of 1 leads to reading a row; any other status returns null without
                // touching the reader.
                if (Convert.ToInt32(parameter[2].Value.ToString()) == 1)
                {
                    if (dr.Read())
                    {
                        // Column 1 is skipped because the loginName argument is reused; columns 0
                        // and 2 to 5 supply userId, password, isAdmin, void and loginIn, in the
                        // order the Users constructor takes them.
                        string userId = dr.IsDBNull(0) ? "" : dr.GetString(0);
                        string password = dr.IsDBNull(2) ? "" : dr.GetString(2);
                        string isAdmin = dr.IsDBNull(3) ? "" : dr.GetString(3);
                        string _void = dr.IsDBNull(4) ? "" : dr.GetString(4);
                        string loginIn = dr.IsDBNull(5) ? "" : dr.GetString(5);
                        //关闭DataReader
                        if (!dr.IsClosed)
                            dr.Close();
                        // The reader is already closed before the return, and the finally block
                        // checks IsClosed, so it is not closed a second time.
                        return new BBS.Models.Users(userId, loginName, password, isAdmin, _void, loginIn);
                    }
                    else
                    {
                        //关闭DataReader
                        if (!dr.IsClosed)
                            dr.Close();
                        return null;
                    }
                }
                else
                    return null;
	        }
            finally
            {
                //关闭DataReader
                if (!dr.IsClosed)
                    dr.Close();
            }
        }
        /// <summary>
        /// 获取所有的用户数目
        /// </summary>
        public int GetAllUserNum()
        {
            // Both parameters are outputs: var_num carries the count and var_result the status.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_num",OracleType.Number),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Output;
            parameter[1].Direction = ParameterDirection.Output;

            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.USERSPROFILE.GetAllUserNum", parameter);
            // The count is returned only when the status is 1, so a failed call and a table with
            // no users both give 0.
            if (Convert.ToInt32(parameter[1].Value.ToString()) == 1)
                return Convert.ToInt32(parameter[0].Value.ToString());
            return 0;
        }
        /// <summary>
        /// 获取在线人数
        /// </summary>
        public int GetOnlineUserNum()
        {
            // Same pattern as GetAllUserNum, but it asks the online-count procedure; a failure
            // again gives 0.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_num",OracleType.Number),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Output;
            parameter[1].Direction = ParameterDirection.Output;
            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.USERSPROFILE.GetOnlineUserNum", parameter);
            if (Convert.ToInt32(parameter[1].Value.ToString()) == 1)
                return Convert.ToInt32(parameter[0].Value.ToString());
            return 0;
        }
        /// <summary>
        /// 获取所有的数据集,方便导出
        /// </summary>
        public DataSet GetAllUserDataSet(string tableName)
        {
            // SELECT * returns every column of BBS.Users, so the exported table's columns follow
            // the table definition; tableName is passed straight through to OraHelper.GetDataSet.
            string query = "SELECT * FROM BBS.Users";
            return OraHelper.GetDataSet(query, tableName);
        }
        #endregion
        
        /// <summary>
        /// 获取所有的用户
        /// </summary>
        public ArrayList GetAllUser()
        {
            // The list starts as null and is created only when the status is 1, so a failed call
            // returns null while a successful call with no rows returns an empty list.
            ArrayList userList = null;
            OracleParameter[] parameter = {
                                           new OracleParameter("var_cur",OracleType.Cursor),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };           
            parameter[0].Direction = ParameterDirection.Output;
            parameter[1].Direction = ParameterDirection.Output;
            
            OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.USERSPROFILE.GETALLUSERS", parameter);
            try
            {
                // Unlike the other methods, the value is converted without ToString, so a DBNull
                // status throws InvalidCastException instead of FormatException.
                if (Convert.ToInt32(parameter[1].Value) == 1)
                {
                    if (userList == null)
                        userList = new ArrayList();
                    while (dr.Read())
                    {
                        // Columns 0 to 5 are passed through in order, so here column 1 supplies
                        // the login name; each NULL becomes an empty string.
                        userList.Add(new BBS.Models.Users(dr.IsDBNull(0) ? "" : dr.GetString(0),
                            dr.IsDBNull(1) ? "" : dr.GetString(1),
                            dr.IsDBNull(2) ? "" : dr.GetString(2),
                            dr.IsDBNull(3) ? "" : dr.GetString(3),
                            dr.IsDBNull(4) ? "" : dr.GetString(4),
                            dr.IsDBNull(5) ? "" : dr.GetString(5)
                        ));
                    }
                }
                // The return inside try still runs the finally block, so the reader is closed
                // after all rows have been read.
                return userList;
            }
            finally
            {
                //关闭DataReader
                if (!dr.IsClosed)
                    dr.Close();
            }
        }
    }
}
