/*
 * Produces the next document number for a given table and key column by calling an Oracle stored
 * procedure through OraHelper and reading back its output parameter.
 */
using System.Data.OracleClient;
using System.Data;

namespace BookExpressDelivery.OracleDAL
{
	/// <summary>
	/// Oracle INextSheetNum 的实现
	/// </summary>
	public class DBNextSheetNum:BookExpressDelivery.IDAL.INextSheetNum
	{
		public DBNextSheetNum()
		{
		}
		/// <summary>
		/// 获取下一个单据编号
		/// </summary>
		/// <param name="tableName">表名</param>
		/// <param name="itemName">键值</param>
		/// <returns>存储过程返回的编号</returns>
		public string GetNextNum(string tableName,string itemName)
		{
			OracleConnection connection = new OracleConnection(OraHelper.GetOracleConnection());
			OracleCommand cmd=new OracleCommand("BED.GetNextSheetNum_PRO", connection);
			//以下参数中result的参数类型和size一定要定义，不然取到的结果是不正确的
			OracleParameter[] sqlParams={new OracleParameter("table_name",OracleType.VarChar,20),
											new OracleParameter("col_name",OracleType.VarChar,20),
											new OracleParameter("result",OracleType.VarChar,20)};
			sqlParams[0].Value=tableName;
			sqlParams[1].Value=itemName;
			sqlParams[2].Direction=ParameterDirection.Output;
			// The table and column names go in as inputs, and "result" must already be marked
			// Output when the procedure runs.
			OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(),CommandType.StoredProcedure,"BED.NextSheetNum_GetNext",sqlParams);
			// The number is read from the output parameter after execution and returned as text.
			return sqlParams[2].Value.ToString();
		}
	}
}
