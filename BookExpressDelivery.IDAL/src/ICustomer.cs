/*
 * Declares customer data access: a CustomerInfo found by code or by user name, and saving one.
 */
using System;
using System.Collections;
using BookExpressDelivery.Modules;

namespace BookExpressDelivery.IDAL
{
	/// <summary>
	/// Customer 的数据访问接口。
	/// </summary>
	public interface ICustomer
	{
		CustomerInfo GetCustomerByCode(string userCode);
		CustomerInfo GetCustomerByUserName(string userName);
		void SaveCustomer(CustomerInfo cinfo);
	}
}
