/*
 * Declares purchase order data access: one order by code, lists of all orders, by customer, or by
 * customer and date, and saving one.
 */
using System;
using System.Collections;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.IDAL
{
	/// <summary>
	/// PurchaseOrder 的数据访问接口。
	/// </summary>
	public interface IPurchaseOrder
	{
		PurchaseOrderInfo GetByCode(string purchaseOrderCode);
		ArrayList GetAllPO();
		ArrayList GetByCustomer(string customerCode);
		ArrayList GetByCustomerAndDate(string customerCode,string dateTime);
		void SavePurchaseOrder(PurchaseOrderInfo po);
	}
}
