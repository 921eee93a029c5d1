/*
 * Runs the forum-category operations through stored procedures in the BBS.CATEGORYPROFILE Oracle
 * package and turns their rows into BBS.Models.Category objects. Each method builds an
 * OracleParameter array that carries the procedure's inputs, any ref cursor and a numeric status
 * output. It then calls an OraHelper method with the configured connection string and reads the
 * status, where 1 means success. The reader methods check the status before reading any rows. They
 * close the reader in finally, and because the inherited ExecuteReader uses
 * CommandBehavior.CloseConnection, closing the reader also closes the connection. The write
 * methods hand the status back to the caller instead of throwing.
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
	/// Category 的摘要说明
	/// </summary>
	public class Category:ICategory
	{
		public Category()
		{
		}
        /// <summary>
        /// 获取所有的分类
        /// </summary>
        public ArrayList GetAllCategory()
        {
            // This list is always created before the return, so a successful call with no rows
            // returns an empty list, never null.
            ArrayList categoryList = null;
            // The procedure sends the rows back through the category_cur cursor and its status
            // through var_result, so both are output-only and no input is sent.
            OracleParameter[] parameter = {
                                           new OracleParameter("category_cur",OracleType.Cursor),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Output;
            parameter[1].Direction = ParameterDirection.Output;

            // The string overload opens its own connection, and that connection stays open until
            // the reader is closed in finally.
            OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.CATEGORYPROFILE.GETCATEGORY", parameter);
            try
            {
                // Any status other than 1 throws with the status text as the message. For example,
                // a status of 0 gives an Exception whose message is "0", and the finally block
                // still closes the reader.
                if (Convert.ToInt32(parameter[1].Value.ToString()) != 1)
                    throw new Exception(parameter[1].Value.ToString());
                //将查询到的结果封装到categoryList中
                if (categoryList == null)
                    categoryList = new ArrayList();
                // Each row is read by position as id, name and description, in the order the
                // constructor takes them. A NULL column becomes "". OnlineNum is never read, so
                // every category built here has 0 there.
                while (dr.Read())
                {
                    categoryList.Add(new BBS.Models.Category(dr.IsDBNull(0) ? "" : dr.GetString(0),
                            dr.IsDBNull(1) ? "" : dr.GetString(1),
                            dr.IsDBNull(2) ? "" : dr.GetString(2)
                        ));
                }
                // Returning from inside try still runs the finally block, so the reader is closed
                // before the caller gets the list.
                return categoryList;
            }
            finally
            {
                //关闭DataReader
                if (!dr.IsClosed)
                    dr.Close();
            }
        }
        /// <summary>
        /// 根据属性获取分类信息
        /// </summary>
        /// <param name="name">分类类别</param>
        public BBS.Models.Category GetCategoryByName(string name)
        {
            // The name is the only input and is sized to 100 characters. The cursor and the status
            // come back as outputs.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_name",OracleType.VarChar,100),
                                           new OracleParameter("var_category_cur",OracleType.Cursor),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = name;
            parameter[1].Direction = ParameterDirection.Output;
            parameter[2].Direction = ParameterDirection.Output;
            OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.CATEGORYPROFILE.GETCATEGORYBYNAME", parameter);
            try
            {
                // Status 1 with at least one row returns the first row as a category, and any
                // later rows are ignored. Status 1 with no row falls through to return null. Any
                // other status throws.
                if (Convert.ToInt32(parameter[2].Value.ToString()) == 1)
                {
                    if (dr.Read())
                        return new BBS.Models.Category(dr.IsDBNull(0) ? "" : dr.GetString(0),
                            dr.IsDBNull(1) ? "" : dr.GetString(1),
                            dr.IsDBNull(2) ? "" : dr.GetString(2)
                            );
                }
                else
                    throw new Exception(parameter[2].Value.ToString());
                // This point is reached only when the status is 1 and the cursor holds no row, so
                // null means "not found" rather than "failed".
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
        /// 根据Id获取新闻类
        /// </summary>
        public BBS.Models.Category GetCategoryById(string id)
        {
            // The lookup works like GetCategoryByName, but the key is a category id sized to 20
            // characters.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_categoryid",OracleType.VarChar,20),
                                           new OracleParameter("var_category_cur",OracleType.Cursor),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = id;
            parameter[1].Direction = ParameterDirection.Output;
            parameter[2].Direction = ParameterDirection.Output;
            OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.CATEGORYPROFILE.GETCATEGORYBYID", parameter);
            try
            {
                // Status 1 returns the first matching row or null when there is none, and any
                // other status throws with the status text as the message.
                if (Convert.ToInt32(parameter[2].Value.ToString()) == 1)
                {
                    if (dr.Read())
                        return new BBS.Models.Category(dr.IsDBNull(0) ? "" : dr.GetString(0),
                            dr.IsDBNull(1) ? "" : dr.GetString(1),
                            dr.IsDBNull(2) ? "" : dr.GetString(2)
                        );
                }
                else
                    throw new Exception(parameter[2].Value.ToString());
                // Null here means the procedure succeeded but found no category with this id.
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
        /// 添加新闻类
        /// </summary>
        /// <param name="name">Category的名称</param>
        /// <param name="description">Category的描述</param>
        public int AddCategory(string name, string description)
        {
            // Only the name and description are sent, so this method supplies no id for the new
            // category.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_name",OracleType.VarChar,100),
                                           new OracleParameter("var_desc",OracleType.VarChar,4000),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = name;
            parameter[1].Direction = ParameterDirection.Input;
            parameter[1].Value = description;
            parameter[2].Direction = ParameterDirection.Output;
            // This string overload opens, uses and disposes its own connection, so nothing is left
            // open.
            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.CATEGORYPROFILE.ADDCATEGORY", parameter);
            // The status is returned as-is rather than thrown, so callers must check for 1
            // themselves.
            return Convert.ToInt32(parameter[2].Value.ToString());
        }
        /// <summary>
        /// 修改新闻类
        /// </summary>
        public int SaveCategory(string categroyId, string name, string desc)
        {
            // Both SaveCategory overloads call the same procedure name. This one sends no online
            // count.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_categoryid",OracleType.VarChar,20),
                                           new OracleParameter("var_name",OracleType.VarChar,100),
                                           new OracleParameter("var_desc",OracleType.VarChar,4000),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = categroyId;
            parameter[1].Direction = ParameterDirection.Input;
            parameter[1].Value = name;
            parameter[2].Direction = ParameterDirection.Input;
            parameter[2].Value = desc;
            parameter[3].Direction = ParameterDirection.Output;
            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.CATEGORYPROFILE.SAVECATEGORY", parameter);
            return Convert.ToInt32(parameter[3].Value.ToString());
        }
        /// <summary>
        /// 更新类
        /// </summary>
        public int SaveCategory(string categroyid, string name, string desc, int onlinenum)
        {
            // This overload adds var_onlinenum between the description and the status, so the
            // status moves to index 4.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_categoryid",OracleType.VarChar,20),
                                           new OracleParameter("var_name",OracleType.VarChar,100),
                                           new OracleParameter("var_desc",OracleType.VarChar,4000),
                                           new OracleParameter("var_onlinenum",OracleType.Number),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = categroyid;
            parameter[1].Direction = ParameterDirection.Input;
            parameter[1].Value = name;
            parameter[2].Direction = ParameterDirection.Input;
            parameter[2].Value = desc;
            parameter[3].Direction = ParameterDirection.Input;
            parameter[3].Value = onlinenum;
            parameter[4].Direction = ParameterDirection.Output;
            // The call goes to the same procedure as the three-argument overload, now with the
            // online count as a fourth input.
            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.CATEGORYPROFILE.SAVECATEGORY", parameter);
            return Convert.ToInt32(parameter[4].Value.ToString());
        }
        /// <summary>
        /// 获取类的消息数目
        /// </summary>
        public int GetMsgsNum(string categoryid)
        {
            // The message count comes back in var_num, and the status comes back separately in
            // var_result.
            OracleParameter[] parameter = {
                                           new OracleParameter("var_categoryid",OracleType.VarChar,20),
                                           new OracleParameter("var_num",OracleType.Number),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = categoryid;
            parameter[1].Direction = ParameterDirection.Output;
            parameter[2].Direction = ParameterDirection.Output;
            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.CATEGORYPROFILE.GetMsgsNum", parameter);
            // Status 1 returns the count. Any other status returns 0, so a failed call cannot be
            // told apart from a category with no messages.
            if (Convert.ToInt32(parameter[2].Value.ToString()) == 1)
                return Convert.ToInt32(parameter[1].Value.ToString());
            return 0;
        }
	}
}
