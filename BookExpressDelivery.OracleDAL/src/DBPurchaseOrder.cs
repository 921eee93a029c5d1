/*
 * Loads and saves orders in BED.PurchaseOrder as PurchaseOrderInfo objects. The four read methods
 * run a SELECT through OraHelper.ExecuteReader, map eleven columns by position with defaults for
 * nulls, and attach each order's lines from DBPODetail.GetByPOCode. SavePurchaseOrder calls
 * GetByCode to choose between an UPDATE of every column and an INSERT of a subset, each sent as a
 * PL/SQL block; only the INSERT branch then writes the order's lines through
 * DBPODetail.SavePODetail. The list methods return null rather than an empty list when nothing
 * matches.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OracleClient;
using System.Text;
using System.Globalization;
using BookExpressDelivery.IDAL;
using BookExpressDelivery.Modules;


namespace BookExpressDelivery.OracleDAL
{
	public class DBPurchaseOrder:IPurchaseOrder
	{
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public DBPurchaseOrder()
		{
		}
		#endregion

		#region 根据定单编号查询定单
		/// <summary>
		/// 根据定单编号查询定单
		/// </summary>
		/// <param name="purchaseOrderCode">定单编号</param>
		/// <returns>返回返回定单模型类型定单对象</returns>
		public PurchaseOrderInfo GetByCode(string purchaseOrderCode)
		{
			//生成一个查询参数
			OracleParameter[] parms = new OracleParameter[] {new OracleParameter(":POCode", OracleType.VarChar, 20)};
			//给参数赋值
			parms[0].Value = purchaseOrderCode;
		
			//组织Transact-SQL字符串
			string sql = "SELECT * FROM BED.PurchaseOrder WHERE POCode = :POCode";

			//执行查询
			OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text, sql,parms);

			//如果找到则生成定单，放回处理
			if (dr.HasRows)
			{
				// Only the first matching row is read.
				dr.Read();

				// Columns by position: 0 code, 1 to 3 ordered, ship and finish dates, 4 ship-to, 5
				// to 8 ship fees, original sum, discount ratio and income, 9 status, 10 customer
				// code.
				string sDBPOCode = dr.IsDBNull(0)?"":dr.GetString(0);
				// Dates become strings in the 'rrrr-mm-dd hh24:mi:ss' form that the save path parses,
				// and a null date becomes "", which the save path treats as "no date".
				string sDBOrderedDate = dr.IsDBNull(1)?"":dr.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss",DateTimeFormatInfo.InvariantInfo);
				string sDBShipDate = dr.IsDBNull(2)?"":dr.GetDateTime(2).ToString("yyyy-MM-dd HH:mm:ss",DateTimeFormatInfo.InvariantInfo);
				string sDBFinishDate = dr.IsDBNull(3)?"":dr.GetDateTime(3).ToString("yyyy-MM-dd HH:mm:ss",DateTimeFormatInfo.InvariantInfo);
				string sDBShipTo = dr.IsDBNull(4)?"":dr.GetString(4);
				float froatDBShipFees = dr.IsDBNull(5)?(float)0.0:dr.GetFloat(5);
				float froatDBOriginalSum = dr.IsDBNull(6)?(float)0.0:dr.GetFloat(6);
				// A null discount ratio becomes 1.0, while the other amounts default to 0.0.
				float froatDBDiscountRatio = dr.IsDBNull(7)?(float)1.0:dr.GetFloat(7);
				float froatDBActuralIncome = dr.IsDBNull(8)?(float)0.0:dr.GetFloat(8);
				string sDBPOStatus = dr.IsDBNull(9)?"":dr.GetString(9);
				string sDBCustomerCode = dr.IsDBNull(10)?"":dr.GetString(10);

				// The last argument is null because PODetail is filled on the next line.
				PurchaseOrderInfo po = new PurchaseOrderInfo(sDBPOCode,sDBOrderedDate,
					sDBShipDate,sDBFinishDate,sDBShipTo,froatDBShipFees,froatDBOriginalSum,
					froatDBDiscountRatio,froatDBActuralIncome,sDBPOStatus,
					sDBCustomerCode,null);
				// Runs while dr is still open; GetByPOCode opens its own connection, so the two
				// readers don't share one. PODetail is null for an order with no lines.
				po.PODetail = new DBPODetail().GetByPOCode(purchaseOrderCode);

				dr.Close();
				
				return po;
			}
			else
			{
				dr.Close();
				// Null tells SavePurchaseOrder that the code is new and must be inserted.
				return null;
			}
		}
		#endregion

		#region 查询所有定单
		/// <summary>
		/// 查询所有定单
		/// </summary>
		public ArrayList GetAllPO()
		{
			// Stays null until the first row, so an empty table yields null.
			ArrayList list = null;

			//组织Transact-SQL字符串
			string sql = "SELECT * FROM BED.PurchaseOrder";
			//执行查询
			OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text, sql,null);

			//如果找到则生成定单，放回处理
			if (dr.HasRows)
			{
				
				while(dr.Read())
				{
					string sGDPOCode = dr.IsDBNull(0)?"":dr.GetString(0);
					// DateTime.ToString() with no format follows the current culture, so this text
					// can differ from the fixed form GetByCode writes.
					string sGDOrderedDate = dr.IsDBNull(1)?"":dr.GetDateTime(1).ToString();
					string sGDShipDate = dr.IsDBNull(2)?"":dr.GetDateTime(2).ToString();
					string sGDFinishDate = dr.IsDBNull(3)?"":dr.GetDateTime(3).ToString();
					string sGDShipTo = dr.IsDBNull(4)?"":dr.GetString(4);
					float froatGDShipFees = dr.IsDBNull(5)?(float)0.0:dr.GetFloat(5);
					float froatGDOriginalSum = dr.IsDBNull(6)?(float)0.0:dr.GetFloat(6);
					float froatGDDiscountRatio = dr.IsDBNull(7)?(float)1.0:dr.GetFloat(7);
					float froatGDActuralIncome = dr.IsDBNull(8)?(float)0.0:dr.GetFloat(8);
					string sGDPOStatus = dr.IsDBNull(9)?"":dr.GetString(9);
					string sGDCustomerCode = dr.IsDBNull(10)?"":dr.GetString(10);

					PurchaseOrderInfo po = new PurchaseOrderInfo(sGDPOCode,sGDOrderedDate,
						sGDShipDate,sGDFinishDate,sGDShipTo,froatGDShipFees,froatGDOriginalSum,
						froatGDDiscountRatio,froatGDActuralIncome,sGDPOStatus,
						sGDCustomerCode,null);
					// One extra query per order: 10 orders run 11 SELECTs in all, each on its own
					// connection.
					po.PODetail = new DBPODetail().GetByPOCode(sGDPOCode);

					if(list == null) list = new ArrayList();
					
					list.Add(po);
				}
			}
			// Reached whether or not rows came back; closing the reader also closes its
			// connection.
			dr.Close();
			
			return list;
		}
		#endregion

		#region 根据客户代码查询定单
		/// <summary>
		/// 根据客户代码查询定单
		/// </summary>
		/// <param name="customerCode">客户代码</param>
		public ArrayList GetByCustomer(string customerCode)
		{
			// Stays null unless the customer has at least one order.
			ArrayList list=null;

			//生成一个查询参数
			OracleParameter[] parms = new OracleParameter[] {new OracleParameter(":CustomerCode", OracleType.VarChar, 20)};
			//给参数赋值
			parms[0].Value = customerCode;
			
			//组织Transact-SQL字符串
			string sql = "SELECT * FROM BED.PurchaseOrder WHERE CustomerCode = :CustomerCode";

			//执行查询
			OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text, sql,parms);
			
			//如果找到则生成定单，放回处理
			if (dr.HasRows)
			{
				PurchaseOrderInfo po;

				while(dr.Read()) 
				{
					string sCUPOCode = dr.IsDBNull(0)?"":dr.GetString(0);
					// Dates follow the current culture here too, as in GetAllPO.
					string sCUOrderedDate = dr.IsDBNull(1)?"":dr.GetDateTime(1).ToString();
					string sCUShipDate = dr.IsDBNull(2)?"":dr.GetDateTime(2).ToString();
					string sCUFinishDate = dr.IsDBNull(3)?"":dr.GetDateTime(3).ToString();
					string sCUShipTo = dr.IsDBNull(4)?"":dr.GetString(4);
					float froatCUShipFees = dr.IsDBNull(5)?(float)0.0:dr.GetFloat(5);
					float froatCUOriginalSum = dr.IsDBNull(6)?(float)0.0:dr.GetFloat(6);
					float froatCUDiscountRatio = dr.IsDBNull(7)?(float)1.0:dr.GetFloat(7);
					float froatCUActuralIncome = dr.IsDBNull(8)?(float)0.0:dr.GetFloat(8);
					string sCUPOStatus = dr.IsDBNull(9)?"":dr.GetString(9);
					string sCUCustomerCode = dr.IsDBNull(10)?"":dr.GetString(10);

					po = new PurchaseOrderInfo(sCUPOCode, sCUOrderedDate,sCUShipDate,sCUFinishDate,sCUShipTo,
						froatCUShipFees,froatCUOriginalSum,froatCUDiscountRatio,froatCUActuralIncome,sCUPOStatus,sCUCustomerCode,null);

					// Loaded with this row's code, so every order in the list gets its own lines.
					po.PODetail = new DBPODetail().GetByPOCode(sCUPOCode);

					if(list == null) list = new ArrayList();

					list.Add(po);
				}
				
				
			}

			dr.Close();

			return list;
		}
		#endregion
	
		#region 根据客户代码和订单定购日期查询订单
		/// <summary>
		/// 根据客户代码和订单定购日期查询订单
		/// </summary>
		/// <param name="customerCode">客户代码</param>
		/// <param name="dateTime">订单定购日期</param>
		public ArrayList GetByCustomerAndDate(string customerCode,string dateTime)
		{
			// Null unless at least one order of that customer falls on the given day.
			ArrayList list=null;

			//生成一个查询参数
			OracleParameter[] parms = new OracleParameter[] {	
													new OracleParameter(":CustomerCode", OracleType.VarChar, 20),
													new OracleParameter(":DateTime", OracleType.VarChar,20)
													};
			//给参数赋值
			parms[0].Value = customerCode;
			// The date travels as a string and TO_DATE parses it as 'rrrr-mm-dd', e.g.
			// "2004-03-15"; a time part or another format fails. The stored date is cut to its day,
			// so orders at any time of that day are found.
			parms[1].Value = dateTime;

			//组织Transact-SQL字符串
			string sql = "SELECT * FROM BED.PurchaseOrder WHERE CustomerCode = :CustomerCode AND TRUNC(OrderedDate)=TO_DATE(:DateTime,'rrrr-mm-dd')";

			//执行查询
			OracleDataReader dr = OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text, sql,parms);
			
			//如果找到则生成定单，放回处理
			if (dr.HasRows)
			{
				PurchaseOrderInfo po;

				while(dr.Read()) 
				{
					string sCUPOCode = dr.IsDBNull(0)?"":dr.GetString(0);
					// Culture-dependent date text, as in GetByCustomer.
					string sCUOrderedDate = dr.IsDBNull(1)?"":dr.GetDateTime(1).ToString();
					string sCUShipDate = dr.IsDBNull(2)?"":dr.GetDateTime(2).ToString();
					string sCUFinishDate = dr.IsDBNull(3)?"":dr.GetDateTime(3).ToString();
					string sCUShipTo = dr.IsDBNull(4)?"":dr.GetString(4);
					float froatCUShipFees = dr.IsDBNull(5)?(float)0.0:dr.GetFloat(5);
					float froatCUOriginalSum = dr.IsDBNull(6)?(float)0.0:dr.GetFloat(6);
					float froatCUDiscountRatio = dr.IsDBNull(7)?(float)1.0:dr.GetFloat(7);
					float froatCUActuralIncome = dr.IsDBNull(8)?(float)0.0:dr.GetFloat(8);
					string sCUPOStatus = dr.IsDBNull(9)?"":dr.GetString(9);
					string sCUCustomerCode = dr.IsDBNull(10)?"":dr.GetString(10);

					po = new PurchaseOrderInfo(sCUPOCode, sCUOrderedDate,sCUShipDate,sCUFinishDate,sCUShipTo,
						froatCUShipFees,froatCUOriginalSum,froatCUDiscountRatio,froatCUActuralIncome,sCUPOStatus,sCUCustomerCode,null);

					// One extra detail query per matched order.
					po.PODetail = new DBPODetail().GetByPOCode(sCUPOCode);

					if(list == null)list = new ArrayList();

					list.Add(po);
				}
				
				
			}

			dr.Close();

			return list;
		}
 
		#endregion 

		#region 保存订单数据
		/// <summary>
		/// 保存订单数据
		/// </summary>
		/// <param name="po">订单模型类型数据</param>
		public void SavePurchaseOrder(PurchaseOrderInfo po)
		{
			//检查参数是否合法Start
			if (po.PODetail.Count<=0)
				throw new Exception("PurchaseOrder Has Not Any Items,Can't Save It!");
			//检查参数是否合法End

			//创建数据连接对象实例
			OracleConnection conn = new OracleConnection(OraHelper.GetOracleConnection());
			// Opened before GetByCode, which uses a connection of its own; this one serves only
			// the write below.
			conn.Open();

			//组织执行查询的Transact_SQL
			StringBuilder sbSql = new StringBuilder("Begin ");
			//如果所传参数的记录已经存在则更新
			if (GetByCode(po.POCode)!=null) 
			{
				//生成查询参数
				OracleParameter[] parms = new OracleParameter[] {
														new OracleParameter(":OrderedDate", OracleType.VarChar,20),
														new OracleParameter(":ShipDate", OracleType.VarChar,20),
														new OracleParameter(":FinishDate", OracleType.VarChar,20),
														new OracleParameter(":ShipTo", OracleType.VarChar,200), 
														new OracleParameter(":ShipFees", OracleType.Number),
														new OracleParameter(":OriginalSum", OracleType.Number),
														new OracleParameter(":DiscountRatio", OracleType.Number),
														new OracleParameter(":ActuralIncome", OracleType.Number), 
														new OracleParameter(":POStatus", OracleType.VarChar,20),
														new OracleParameter(":CustomerCode", OracleType.VarChar,20), 
														new OracleParameter(":POCode", OracleType.VarChar,20)};
				
				//给查询参数赋值
				parms[0].Value = po.OrderedDate;
				// Dates are bound as strings and parsed in SQL with 'rrrr-mm-dd hh24:mi:ss', so
				// they must arrive in that format, as GetByCode and the pages write them.
				parms[1].Value = po.ShipDate;
				parms[2].Value = po.FinishDate;
				parms[3].Value = po.ShipTo;
				// The amounts are bound as OracleType.Number from the object's values.
				parms[4].Value = po.ShipFees;
				parms[5].Value = po.OriginalSum;
				parms[6].Value = po.DiscountRatio;
				parms[7].Value = po.ActuralIncome;
				
				/*根据时间产生不同的定单状态*/
				if (po.ShipDate != "")	po.POStatus = "Handling";			
				// The later stage wins: a ship date alone gives "Handling", a finish date gives
				// "Handled" with or without a ship date, and with neither the incoming POStatus is
				// kept.
				if (po.FinishDate != "") po.POStatus = "Handled";
				
				// Bound after the status is set, so the database gets the derived value, and the
				// passed po object shows it too.
				parms[8].Value = po.POStatus;
				parms[9].Value = po.CustomerCode;
				// POCode comes last because it is used only in the WHERE clause.
				parms[10].Value = po.POCode;

				//组织Transact_SQL查询语句
				string sUpdateSql = @"UPDATE BED.PurchaseOrder SET ORDEREDDATE = TO_DATE(:OrderedDate,'rrrr-mm-dd hh24:mi:ss'),
										SHIPDATE = (CASE :ShipDate WHEN null THEN null ELSE TO_DATE(:ShipDate,'rrrr-mm-dd hh24:mi:ss')  end),
										FINISHDATE = (CASE :FinishDate WHEN '' THEN null ELSE TO_DATE(:FinishDate,'rrrr-mm-dd hh24:mi:ss') end),
										SHIPTO = :ShipTo,
										SHIPFEES = :ShipFees,
										ORIGINALSUM = :OriginalSum,
										DISCOUNTRATIO = :DiscountRatio,
										ACTURALINCOME = :ActuralIncome,
										POSTATUS = :POStatus,
										CUSTOMERCODE = :CustomerCode
										WHERE POCODE = :POCode ;";
				
				//生成Transact_SQL
				sbSql.Append(sUpdateSql);
				//放回首执行的Transact_SQL
				sbSql.Append("END;");
				
				try 
				{
					//执行更新
					OraHelper.ExecuteNonQuery(conn,CommandType.Text,sbSql.ToString(),parms);
				}
				catch (Exception e)
				{
					// The new exception keeps only the message; the original type and stack trace
					// are dropped.
					throw new Exception(e.Message);
				}
				finally
				{
					// Closes the connection opened at the top, as OraHelper leaves a passed
					// connection open.
					conn.Close();
				}
			}
			else //否则就增加
			{
			
				//生成查询参数
				OracleParameter[] parms = new OracleParameter[] {
													new OracleParameter(":POCode", OracleType.VarChar, 20),
													new OracleParameter(":OrderedDate", OracleType.VarChar,20),
													new OracleParameter(":ShipTo", OracleType.VarChar,200),
													new OracleParameter(":OriginalSum", OracleType.Float,6), 
													new OracleParameter(":ActuralIncome", OracleType.Float,6),
													new OracleParameter(":POStatus", OracleType.VarChar,20),
													new OracleParameter(":CustomerCode", OracleType.VarChar,20)};

				//给查询参数赋值
				parms[0].Value = po.POCode;
				// The INSERT sets only seven columns; ship date, finish date, ship fees and
				// discount ratio are not given here.
				parms[1].Value = po.OrderedDate;
				parms[2].Value = po.ShipTo;
				parms[3].Value = po.OriginalSum;
				parms[4].Value = po.ActuralIncome;
				// The status is stored as passed; the date-based status rule applies only on
				// update.
				parms[5].Value = po.POStatus;
				parms[6].Value = po.CustomerCode;

				//组织Transact-SQL查询语句
				string sInsertSql = @"INSERT INTO PurchaseOrder(POCode,OrderedDate,ShipTo,OriginalSum,ActuralIncome,POStatus,CustomerCode)
										VALUES(:POCode,to_date(:OrderedDate,'rrrr-mm-dd hh24:mi:ss'),:ShipTo,:OriginalSum,:ActuralIncome,:POStatus,:CustomerCode);";
				//生成Transact_SQL Start
				sbSql.Append(sInsertSql);
				//生成Transact_SQL End

				//执行Transact_SQL Start
				sbSql.Append("END;");
				try 
				{
					OraHelper.ExecuteNonQuery(conn,CommandType.Text,sbSql.ToString(),parms);
				}
				catch (Exception e)
				{
					// As in the update branch, only the message survives.
					throw new Exception(e.Message);
				}
				finally
				{
					conn.Close();
				}
				//执行Transact_SQL End
			
		/* 当保存定单时如果此定单代表的定单详细数据记录条数大于0，
		 * 则应该先得到所需的数据返回值再添加到数据库
		 */
				if (po.PODetail.Count > 0)
				{
					// Each line is written by its own SavePODetail call after the order row,
					// outside any transaction.
					DBPODetail sdt = new DBPODetail();
					for (int j=0;j<po.PODetail.Count;j++)
					{
						// Each item's ToString() becomes the book code and the quantity is 1, e.g.
						// an item reading "B001" saves (POCode, "B001", 1); a repeated code
						// updates that row instead of adding one.
						sdt.SavePODetail(new PODetailInfo(po.POCode,po.PODetail[j].ToString(),1));
					}
				}
			}

		}
		#endregion
	}
}
