/*
 * Passes a table and column name unchecked to the INextSheetNum from NextSheetNumDAL and returns
 * its string result unchanged.
 */
using System.Data.SqlClient;
using BookExpressDelivery.Modules;
using BookExpressDelivery.DALFactory;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.BusinessLayer
{
	public class NextSheetNumBLL	
	{
		public NextSheetNumBLL()
		{
		}

		public string GetNextSheetNum(string tableName, string colName)
		{			
			INextSheetNum nextSheetNum = NextSheetNumDAL.Create();
			return nextSheetNum.GetNextNum(tableName, colName);
		}
	}
}
