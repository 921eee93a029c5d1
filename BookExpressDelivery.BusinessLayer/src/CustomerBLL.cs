/*
 * Forwards customer lookups, by code or by user name, and customer saves to an ICustomer created
 * by CustomerDAL on each call.
 */
using System;
using System.Data.SqlClient;
using BookExpressDelivery.Modules;
using BookExpressDelivery.DALFactory;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.BusinessLayer
{
	public class CustomerBLL	
	{
		public CustomerBLL()
		{
		}

		public CustomerInfo GetCustomerByCode(string CustomerCode)
		{
			// An empty code returns null before storage is reached.
			if(CustomerCode == String.Empty) return null;

			// A null code is not equal to String.Empty, so it passes the check and is sent on to
			// the lookup.
			ICustomer customer = CustomerDAL.Create();
			return customer.GetCustomerByCode(CustomerCode);
		}

		public CustomerInfo GetCustomerByName(string CustomerName)
		{
			// Searches by user name; an empty name returns null.
			if(CustomerName == String.Empty) return null;

			ICustomer customer = CustomerDAL.Create();
			return customer.GetCustomerByUserName(CustomerName);			
		}

		public void SaveCustomer(CustomerInfo cin)
		{
			ICustomer customer = CustomerDAL.Create();

			try
			{
				customer.SaveCustomer(cin);
			}
			catch(Exception ex)
			{
				// Only the message survives this rethrow; the original exception type and stack
				// trace are lost.
				throw new Exception(ex.Message);
			}
		}
	}
}
