/*
 * Declares delivery man data access: one by code, all or the available ones as ArrayLists, and
 * saving one.
 */
using System;
using System.Collections;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.IDAL
{
	/// <summary>
	/// DeliveryMan 的数据访问接口。
	/// </summary>
	public interface IDeliveryMan
	{
		DeliveryManInfo GetByCode(string manCode);
		ArrayList GetAllMan();
		void SaveDeliveryMan(DeliveryManInfo manInfo);
		ArrayList GetAvailMan();
	}
}
