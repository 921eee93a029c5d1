/*
 * Adds a DataSet loader to the inherited Oracle helpers. The GetOracleConnection, ExecuteReader
 * and ExecuteNonQuery calls made by the BBS data classes are the static base-class methods reached
 * through this type.
 */
using System.Data;
using System.Data.OracleClient;

namespace BBS.OracleDAO
{
    /// <summary>
    /// 数据库访问工具类:沿用 BookExpressDelivery.OracleDAL.OraHelper,另加 GetDataSet
    /// </summary>
    public abstract class OraHelper : BookExpressDelivery.OracleDAL.OraHelper
    {
        /// <summary>
        /// 执行查询,结果放入 DataSet 中名为 tableName 的表
        /// </summary>
        public static DataSet GetDataSet(string cmdText, string tableName)
        {
            DataSet ds = new DataSet();
            using (OracleConnection conn = new OracleConnection(GetOracleConnection()))
            {
                OracleDataAdapter adapter = new OracleDataAdapter(cmdText, conn);
                adapter.Fill(ds, tableName);
            }
            return ds;
        }
    }
}
