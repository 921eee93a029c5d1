/*
 * Declares delivery data access: one BookDeliveryInfo by a code or purchase order code, a list by
 * delivery man and date, and saving one.
 */
using System;
using System.Collections;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.IDAL
{
	/// <summary>
	/// BookDelivery 的数据访问接口。
	/// </summary>
	public interface IBookDelivery
	{
		BookDeliveryInfo GetByCode(string POCode);
		ArrayList GetByManAndDate(string manCode,string deliveryDate);
		BookDeliveryInfo GetByPOCode(string poCode);
		void Save(BookDeliveryInfo bookDeliveryInfo);
	}
}
