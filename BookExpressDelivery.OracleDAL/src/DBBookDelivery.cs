/*
 * Reads and saves delivery records in BED.BookDelivery, taking columns by position as 0 delivery
 * code, 1 delivery date, 2 purchase order code and 3 delivery man code. GetByCode and GetByPOCode
 * both look a record up by purchase order code, and each reads only the first match. Save uses
 * GetByCode to decide between two paths: reuse the existing delivery code and UPDATE, or draw a
 * new code from DBNextSheetNum and INSERT.
 */
using System;
using System.Data.OracleClient;
using System.Data;
using System.Collections;
using System.Text;

namespace BookExpressDelivery.OracleDAL
{
	/// <summary>
	/// Oracle IBookDelivery 的实现
	/// </summary>
	public class DBBookDelivery:BookExpressDelivery.IDAL.IBookDelivery
	{
		public DBBookDelivery()
		{
			
		}
		/// <summary>
		/// 根据编号读取发送单信息
		/// </summary>
		/// <param name="POCode">采购单编号</param>
		/// <returns>发送单信息</returns>
		public BookExpressDelivery.Modules.BookDeliveryInfo GetByCode(string POCode)
		{
			//oracle
			OracleParameter[] paramsBookDel=
			{
				new OracleParameter(":POCode",OracleType.VarChar,20)
			};
			paramsBookDel[0].Value=POCode;
			// The filter is on POCode, not on the delivery code, and the comparison is exact, case
			// included.
			string commandText="SELECT * FROM BED.BookDelivery WHERE POCode = :POCode";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,paramsBookDel);

			string bookDeliveryCode,deliveryDate,manCode,poCode;
			// Only the first matching row is read; with no match the reader is closed and null is
			// returned.
			if(reader.Read())
			{
				bookDeliveryCode=reader.IsDBNull(0)?"":reader.GetString(0);
				// The date is formatted by DateTime.ToString(), so its text depends on the current
				// culture.
				deliveryDate=reader.IsDBNull(1)?"":reader.GetDateTime(1).ToString();
				poCode=reader.IsDBNull(2)?"":reader.GetString(2);
				manCode=reader.IsDBNull(3)?"":reader.GetString(3);
				reader.Close();
				//get the return
				return new BookExpressDelivery.Modules.BookDeliveryInfo(bookDeliveryCode,deliveryDate,poCode,manCode);
			}
			else
			{
				reader.Close();
				return null;
			}
		}
		/// <summary>
		/// 根据送货人编号和送货日期读取送货记录
		/// </summary>
		/// <param name="manCode">送货人编号</param>
		/// <param name="deliveryDate">配送日期</param>
		/// <returns>配送记录集</returns>
		public ArrayList GetByManAndDate(string manCode,string deliveryDate)
		{
			// The list stays null until a row is read, so a call with no matches returns null
			// rather than an empty list.
			ArrayList arraylist=null;
			//oracle
			OracleParameter[] paramsBookDel=
				{
					new OracleParameter(":ManCode",OracleType.VarChar,20),
					new OracleParameter(":DeliveryDate",OracleType.VarChar)
				};
			paramsBookDel[0].Value=manCode;
			paramsBookDel[1].Value=deliveryDate;
			// DeliveryDate is bound as a VarChar and compared to the column directly, so a match
			// depends on Oracle converting that text with the session's date settings.
			string commandText="SELECT * FROM BED.BookDelivery WHERE ManCode=:ManCode AND DeliveryDate = :DeliveryDate";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,paramsBookDel);

			string bookDeliveryCode,poCode;
			if(reader.HasRows)
			{
				while(reader.Read())
				{
					if(arraylist==null)
						arraylist=new ArrayList();
					// Only columns 0 and 2 are read. The date and man code in each result are the
					// caller's arguments, not the stored values.
					bookDeliveryCode=reader.IsDBNull(0)?"":reader.GetString(0);
					poCode=reader.IsDBNull(2)?"":reader.GetString(2);
					//get the return
					BookExpressDelivery.Modules.BookDeliveryInfo bookDeliveryInfo=
						new BookExpressDelivery.Modules.BookDeliveryInfo(bookDeliveryCode,deliveryDate,poCode,manCode);
					arraylist.Add(bookDeliveryInfo);
				}
			}
			reader.Close();
			return arraylist;
		}

		/// <summary>
		/// 根据采购单编号读取配送缮炜
		/// </summary>
		/// <param name="poCode">采购单编号</param>
		/// <returns>配送记录信息</returns>
		public BookExpressDelivery.Modules.BookDeliveryInfo GetByPOCode(string poCode)
		{
			//oracle
			OracleParameter[] paramsBookDel=
			{
				new OracleParameter(":POCode",OracleType.VarChar,20)
			};
			paramsBookDel[0].Value=poCode;
			string commandText="SELECT * FROM BED.BookDelivery WHERE POCode = :POCode";
			OracleDataReader reader=OraHelper.ExecuteReader(OraHelper.GetOracleConnection(),CommandType.Text,commandText,paramsBookDel);

			string bookDeliveryCode,deliveryDate,manCode;
			if(reader.Read())
			{
				// The result carries the caller's poCode, so only columns 0, 1 and 3 are read.
				bookDeliveryCode=reader.IsDBNull(0)?"":reader.GetString(0);
				deliveryDate=reader.IsDBNull(1)?"":reader.GetDateTime(1).ToString();
				manCode=reader.IsDBNull(3)?"":reader.GetString(3);
				reader.Close();
				//get the return
				return new BookExpressDelivery.Modules.BookDeliveryInfo(bookDeliveryCode,deliveryDate,poCode,manCode);
			}
			else
			{
				reader.Close();
				return null;
			}
		}
		/// <summary>
		/// 保存配送缮炜
		/// </summary>
		/// <param name="bookDeliveryInfo">配送单信息</param>
		public void Save(BookExpressDelivery.Modules.BookDeliveryInfo bookDeliveryInfo)
		{
			// A null argument is rejected before any lookup.
			if(bookDeliveryInfo==null)
				throw new Exception("The bookDelivery Object is null,Can't Save Null object!");
			//Oracle
			OracleParameter[] bookDeliveryParams=
				{
					new OracleParameter(":DeliveryDate",OracleType.VarChar),
					new OracleParameter(":POCode",OracleType.VarChar,20),
					new OracleParameter(":ManCode",OracleType.VarChar,20),
					new OracleParameter(":BookDeliveryCode",OracleType.VarChar,20)
				};
			// An existing delivery for the same purchase order keeps its BookDeliveryCode.
			// Otherwise a new number is drawn from DBNextSheetNum for table "BookDelivery", column
			// "BookDeliveryCode". Each GetByCode call here is a separate query.
			if(this.GetByCode(bookDeliveryInfo.POCode)!=null)
				bookDeliveryParams[3].Value=this.GetByCode(bookDeliveryInfo.POCode).BookDeliveryCode;
			else
				bookDeliveryParams[3].Value=new DBNextSheetNum().GetNextNum("BookDelivery","BookDeliveryCode");
			bookDeliveryParams[0].Value=bookDeliveryInfo.DeliveryDate;
			bookDeliveryParams[1].Value=bookDeliveryInfo.POCode;
			bookDeliveryParams[2].Value=bookDeliveryInfo.ManCode;
			
			//Generate the command
			StringBuilder sb=new StringBuilder("Begin ");
			// The same lookup picks the statement: an UPDATE keyed on the delivery code found
			// above, or an INSERT with the new code in column order.
			if(this.GetByCode(bookDeliveryInfo.POCode)!=null)
			{
				string commandText="UPDATE BED.BookDelivery SET DeliveryDate=TO_DATE(:DeliveryDate,'rrrr-mm-dd hh24:mi:ss'),POCode=:POCode,ManCode = :ManCode\r\n\t\t\t\t\t\t\t\t\t\t WHERE BookDeliveryCode = :BookDeliveryCode;";
				sb.Append(commandText);
			}
			else
			{
				string commandText="INSERT INTO BED.BookDelivery VALUES(:BookDeliveryCode,TO_DATE(:DeliveryDate,'rrrr-mm-dd hh24;mi:ss'),:POCode,:ManCode);";
				sb.Append(commandText);
			}
			sb.Append("END;");
			//Execute the command
			try
			{
				// Errors reach the caller as a plain Exception that carries only the message.
				OraHelper.ExecuteNonQuery(OraHelper.GetOracleConnection(),CommandType.Text,sb.ToString(),bookDeliveryParams);
			}
			catch(Exception err)
			{
				throw new Exception(err.Message);
			}
		}
	}
}
