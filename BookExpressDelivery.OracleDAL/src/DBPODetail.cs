/*
 * Reads and writes an order's lines in BED.PODetail, each a book code with a quantity. GetByPOCode
 * turns all rows of one order into PODetailInfo objects. SavePODetail first asks
 * GetByPOCodeAndBookCode whether the pair of codes already has a row, then runs an UPDATE of the
 * quantity or an INSERT. The lookup and the write each open their own connection.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OracleClient;
using System.Text;
using BookExpressDelivery.IDAL;
using BookExpressDelivery.Modules;



namespace BookExpressDelivery.OracleDAL
{
	public class DBPODetail:IPODetail
	{
		#region 构造函数
		/// <summary>
		/// 构造函数，不做任何操作
		/// </summary>
		public DBPODetail()
		{
		}
		#endregion

		#region 按订单代码查询订单详细数据
		/// <summary>
		/// 按订单代码查询订单详细数据
		/// </summary>
		/// <param name="poCode">订单代码</param>
		/// <returns>返回订单详细数据数集类型的数据</returns>
		public ArrayList GetByPOCode(string poCode)
		{
			// Stays null until a row is read, so an order with no lines yields null, not an empty
			// list.
			ArrayList list=null;

			//创建查询条件
			OracleParameter paraCode = new OracleParameter(":POCode", OracleType.VarChar,20);
			// The query lowers both sides, so a code that differs only in letter case still finds
			// its rows.
			paraCode.Value = poCode;
			
			//组织sql字符串
			string sqlSelect = "SELECT * FROM BED.PODetail WHERE lower(POCODE) = lower(:POCODE)";
	
			//得到数据
			OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),
														  CommandType.Text,
														  sqlSelect,
														  paraCode
														  );
			while(dr.Read())
			{
				// Column 1 holds the book code and column 2 the quantity; a null becomes "" or 0.
				string sDBBookCode = dr.IsDBNull(1) ? "":dr.GetString(1);
				int iDBQuantity = dr.IsDBNull(2)?0:dr.GetInt32(2);
				
				if(list==null) list = new ArrayList();
				
				// The caller's poCode is stored rather than column 0, so each item carries the
				// caller's letter case.
				list.Add(new PODetailInfo(poCode,sDBBookCode,iDBQuantity));
			}
			// ExecuteReader passed CloseConnection, so closing the reader also releases its
			// connection.
			dr.Close();

			return list;
		}
		#endregion

		#region 根据订单代码和书籍代码查询订单详细数据
		/// <summary>
		/// 根据订单代码和书籍代码查询订单详细数据
		/// </summary>
		/// <param name="poCode">订单代码</param>
		/// <param name="bookCode">书籍代码</param>
		private bool GetByPOCodeAndBookCode(string poCode,string bookCode)
		{
			//声明执行查询的Command对象
			OracleCommand countCmd = new OracleCommand("",new OracleConnection(OraHelper.GetOracleConnection()),null);
		//声明Command对象的访问数据访问参数
			countCmd.Parameters.Add(":POCode",OracleType.VarChar,20, "POCode");
			countCmd.Parameters.Add(":BookCode",OracleType.VarChar,20, "BookCode");
		//对参数赋值
			countCmd.Parameters[0].Value = poCode;
			// Unlike GetByPOCode, both codes are compared exactly here.
			countCmd.Parameters[1].Value = bookCode;
		//打开数据库连接
			countCmd.Connection.Open();
		///执行查询并返回Command相关数据返回给DataReader对象
			countCmd.CommandText = "SELECT * FROM BED.PODetail WHERE POCode = :POCode AND bookCode = :BookCode";	
			OracleDataReader dr = countCmd.ExecuteReader(CommandBehavior.CloseConnection);
			// Any matching row at all gives true.
			if(dr.HasRows)
			{
				dr.Close();
				return true;
			}
			else
			{
				dr.Close();
				return false;
			}
		}
		#endregion

		#region 保存订单详细数据
		/// <summary>
		/// 保存订单详细数据
		/// </summary>
		/// <param name="podetailInfo">订单详细数据模型类型的数据</param>
		public void SavePODetail(PODetailInfo podetailInfo) 
		{
			// Only one of these is filled; the Append below picks whichever is not "".
			string updateSql = "";
			string insertSql = "";

			//组织Transact_SQL查询语句
			StringBuilder sbSql = new StringBuilder("BEGIN ");

			//检查参数是否合法Start
			if (podetailInfo == null)
				throw new Exception("Can't Save Null Object!");
			//检查参数是否合法End

			/*询问是否已经存在了所传参数的记录
			 *如果存在就应该更新所传参数的记录
			 *否则就应该添加所传入的参数
			 */
			if(GetByPOCodeAndBookCode(podetailInfo.POCode,podetailInfo.BookCode))
				updateSql = "UPDATE BED.PODetail SET Quantity = :quantity WHERE POCode = :poCode AND BookCode = :bookCode;";
			else
				insertSql = "INSERT INTO BED.PODetail VALUES(:poCode,:bookCode,:quantity);";
			
			//生成Update或者Insert语句
			sbSql.Append(updateSql == "" ? insertSql:updateSql);
			// The result is a PL/SQL block such as "BEGIN UPDATE ...;END;".
			sbSql.Append("END;");
						
			//生成所需的查询参数
			OracleParameter[] parms = new OracleParameter[] {
													new OracleParameter(":poCode", OracleType.VarChar, 20),
													new OracleParameter(":bookCode", OracleType.VarChar,20),
													new OracleParameter(":quantity", OracleType.Int32,4)
													};
			//给查询参数赋值
			parms[0].Value = podetailInfo.POCode;
			parms[1].Value = podetailInfo.BookCode;
			// All three values are bound in both cases; the INSERT lists no columns, so the
			// table's column order must be POCode, BookCode, Quantity.
			parms[2].Value = podetailInfo.Quantity;	
		
			//生成一个数据库相连对象
			OracleConnection conn = new OracleConnection(OraHelper.GetOracleConnection());
			// OraHelper leaves a passed connection open, so the finally block below closes it.
			conn.Open();
		
			//执行连接;
			try 
			{
				OraHelper.ExecuteNonQuery(conn,CommandType.Text,sbSql.ToString(),parms);
			}
			finally
			{
				conn.Close();
			}
		}
		#endregion				
	}
}
