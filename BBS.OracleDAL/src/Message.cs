/*
 * Reads and writes forum messages in Oracle. GetByCategoryId runs an inline parameterized SELECT
 * and loads the rows into a DataSet, while GetById, NewMessage and SaveMessage call procedures in
 * the BBS.MSGSPROFILE package. Each method gets a connection from OraHelper.GetOracleConnection,
 * fills its own OracleParameter array and reads output values only after the call returns. Methods
 * that read rows close the reader in a finally block, so it is released even when mapping throws.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using BBS.Models;
using BBS.OracleDAO;
using BBS.IDAL;
namespace BBS.OracleDAL
{
    /// <summary>
    /// Oracle implementation of IMessage; it has no fields, so calls share no state and each builds
    /// its own parameters.
    /// </summary>
    public class Message : IMessage
    {
        #region 接口相关代码
        public Message()
		{
		}
        /// <summary>
        /// 根据分类编号获取消息
        /// </summary>
        /// <param name="categoryid">类别编号</param>
        /// <param name="categoryName">返回DataSet里表的名字</param>
        public DataSet GetByCategoryId(string categoryid,string categoryName)
        {
            //获取select查询语句
            string query = "SELECT MsgId,RowNum as Id,CategoryId,Author,to_char(Publishdate,'MONTHDD hh24:mi') as PublishDate,"
                + "Title,Content,RootId,Void FROM msgs WHERE upper(categoryid)=:categoryid"
                + " and void='N' order by msgs.publishDate ";
            // The category is bound as a named parameter, and both sides are upper-cased
            // (upper(categoryid) in SQL, ToUpper below), so "news" and "NEWS" select the same
            // rows. In Oracle, RowNum is assigned before ORDER BY is applied, so Id numbers rows
            // in fetch order rather than in publish-date order.
            OracleParameter[] parameter = {
                                           new OracleParameter("categoryid",OracleType.VarChar)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            // A null categoryid makes ToUpper throw NullReferenceException before any database
            // call is made.
            parameter[0].Value = categoryid.ToUpper();
            OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(), CommandType.Text, query, parameter);
            try
            {
                DataSet ds = new DataSet();
                // Load consumes the whole reader into a table named categoryName; when no rows
                // match, the table still exists but is empty, so callers get an empty table rather
                // than null.
                ds.Load(dr, LoadOption.OverwriteChanges, categoryName);
                return ds;
            }
            finally
            {
                //关闭DataReader
                if (!dr.IsClosed)
                    dr.Close();
            }
        }
        /// <summary>
        /// 根据Id获取消息实体对象
        /// </summary>
        /// <param name="msgId">消息Id</param>
        public BBS.Models.Message GetById(string msgId)
        {
            // The procedure takes the id as input and returns two outputs: a cursor holding the
            // message row and a numeric status.
            OracleParameter[] parameter = {
                                            new OracleParameter("var_id",OracleType.VarChar,20),
                                           new OracleParameter("var_msg_cur",OracleType.Cursor),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = msgId;
            parameter[1].Direction = ParameterDirection.Output;
            parameter[2].Direction = ParameterDirection.Output;

            OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.MSGSPROFILE.GETBYID", parameter);
            try
            {
                // A row is mapped only when the status is 1; any other status returns null, as
                // does a status of 1 with no row. If the status comes back as DBNull, ToString
                // gives an empty string and Convert.ToInt32 throws FormatException.
                if (Convert.ToInt32(parameter[2].Value.ToString()) == 1)
                {
                    if (dr.Read())
                    {
                        // Ordinals start at 1 because the msgId argument is reused instead of
                        // column 0. Each NULL column becomes an empty string, so the model never
                        // receives null fields.
                        string categoryid = dr.IsDBNull(1) ? "" : dr.GetString(1);
                        string author = dr.IsDBNull(2) ? "" : dr.GetString(2);
                        // DateTime.ToString() with no format follows the current thread culture,
                        // so the text differs between servers with different regional settings.
                        string publishDate = dr.IsDBNull(3) ? "" : dr.GetDateTime(3).ToString();
                        string title = dr.IsDBNull(4) ? "" : dr.GetString(4);
                        string content = dr.IsDBNull(5) ? "" : dr.GetString(5);
                        string rootid = dr.IsDBNull(6) ? "" : dr.GetString(6);
                        string _void = dr.IsDBNull(7) ? "" : dr.GetString(7);
                        return new BBS.Models.Message(msgId, categoryid, author, publishDate, title, content, rootid, _void);
                    }
                    else
                        return null;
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
        /// 创建一个新的消息
        /// </summary>
        /// <param name="categoryid">类编号，外键</param>
        /// <param name="author">发送消息的用户</param>
        /// <param name="publishDate">发表的时间</param>
        /// <param name="title">消息的标题</param>
        /// <param name="content">消息的内容</param>
        /// <param name="rootid">消息的父编号</param>
        public int NewMessage(string categoryid, string author, string publishDate, string title, string content, string rootid)
        {
            // Parameter 0 is an output for the new message id, but it is never read back; callers
            // only receive the var_result status. publishDate has no declared size here, while
            // SaveMessage caps it at 20.
            OracleParameter[] parameter = {
                                            new OracleParameter("var_msgid",OracleType.VarChar,20),
                                            new OracleParameter("var_categoryid",OracleType.VarChar,20),
                                            new OracleParameter("var_author",OracleType.VarChar,20),
                                            new OracleParameter("var_publishDate",OracleType.VarChar),
											new OracleParameter("var_title",OracleType.VarChar,4000),
											new OracleParameter("var_content",OracleType.VarChar,4000),
											new OracleParameter("var_rootid",OracleType.VarChar,20),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Output;

            parameter[1].Direction = ParameterDirection.Input;
            parameter[1].Value = categoryid;
            parameter[2].Direction = ParameterDirection.Input;
            parameter[2].Value = author;
            parameter[3].Direction = ParameterDirection.Input;
            parameter[3].Value = publishDate;
            parameter[4].Direction = ParameterDirection.Input;
            parameter[4].Value = title;
            parameter[5].Direction = ParameterDirection.Input;
            parameter[5].Value = content;
            parameter[6].Direction = ParameterDirection.Input;
            parameter[6].Value = rootid;

            parameter[7].Direction = ParameterDirection.Output;
            // ExecuteNonQuery must finish before parameter[7] holds the status; reading it earlier
            // would give no value.
            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.MSGSPROFILE.NEWMSGS", parameter);
            // Convert.ToInt32 throws InvalidCastException if the procedure leaves the status as
            // DBNull.
            return Convert.ToInt32(parameter[7].Value);
        }
        /// <summary>
        /// 保存更新一个消息
        /// </summary>
        public int SaveMessage(string msgid, string categoryid, string author, string publishDate, string title, string content, string rootid, string _void)
        {
            // SaveMessage sends msgid and every field of the message as inputs, including the
            // one-character void flag; the ninth parameter carries the status back.
            OracleParameter[] parameter = {
                                            new OracleParameter("var_msgid",OracleType.VarChar,20),
                                            new OracleParameter("var_categoryid",OracleType.VarChar,20),
                                            new OracleParameter("var_author",OracleType.VarChar,20),
                                            new OracleParameter("var_publishDate",OracleType.VarChar,20),
											new OracleParameter("var_title",OracleType.VarChar,4000),
											new OracleParameter("var_content",OracleType.VarChar,4000),
											new OracleParameter("var_rootid",OracleType.VarChar,20),
											new OracleParameter("var_void",OracleType.VarChar,1),
                                           new OracleParameter("var_result",OracleType.Number)
                                       };
            parameter[0].Direction = ParameterDirection.Input;
            parameter[0].Value = msgid;
            parameter[1].Direction = ParameterDirection.Input;
            parameter[1].Value = categoryid;
            parameter[2].Direction = ParameterDirection.Input;
            parameter[2].Value = author;
            parameter[3].Direction = ParameterDirection.Input;
            parameter[3].Value = publishDate;
            parameter[4].Direction = ParameterDirection.Input;
            parameter[4].Value = title;
            parameter[5].Direction = ParameterDirection.Input;
            parameter[5].Value = content;
            parameter[6].Direction = ParameterDirection.Input;
            parameter[6].Value = rootid;
            parameter[7].Direction = ParameterDirection.Input;
            parameter[7].Value = _void;
            parameter[8].Direction = ParameterDirection.Output;
            OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(), CommandType.StoredProcedure, "BBS.MSGSPROFILE.SAVEMSGS", parameter);
            // The raw status is returned unchanged, so callers must interpret its value
            // themselves.
            return Convert.ToInt32(parameter[8].Value);
        }
        #endregion
    }
}
