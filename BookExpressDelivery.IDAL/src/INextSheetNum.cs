/*
 * Declares a single call that hands back the next number, as a string, for a table and item name.
 */
using System;
using System.Collections;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.IDAL
{
	/// <summary>
	/// NextSheetNum 的数据访问接口。
	/// </summary>
	public interface INextSheetNum
	{
		string GetNextNum(string tableName,string itemName);
	}
}
