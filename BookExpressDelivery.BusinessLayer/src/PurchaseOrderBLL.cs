/*
 * Forwards purchase-order lookups, by code, by customer, or by customer and date, and saves to an
 * IPurchaseOrder created by PurchaseOrderDAL on each call.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using BookExpressDelivery.Modules;
using BookExpressDelivery.DALFactory;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.BusinessLayer
{
	public class PurchaseOrderBLL	
	{
		public PurchaseOrderBLL()
		{
		}

		public PurchaseOrderInfo GetPOByCode(string POCode)
		{
			// String.Format without arguments returns its text, so this tests for an empty code; a
			// null code throws ArgumentNullException from Format.
			if(String.Format(POCode) == String.Empty) return null;

			IPurchaseOrder po = PurchaseOrderDAL.Create();
			return po.GetByCode(POCode);
		}

		public ArrayList GetAllPO()
		{
			IPurchaseOrder po = PurchaseOrderDAL.Create();
			return po.GetAllPO();			
		}

		public ArrayList GetPOByCustomer(string customerCode)
		{
			if(String.Format(customerCode) == String.Empty) return null;

			IPurchaseOrder po = PurchaseOrderDAL.Create();
			return po.GetByCustomer(customerCode);			
		}

		public void SavePurchaseOrder(PurchaseOrderInfo poInfo)
		{
			IPurchaseOrder po = PurchaseOrderDAL.Create();

			try
			{
				po.SavePurchaseOrder(poInfo);
			}
			catch(Exception ex)
			{
				// Rethrows with only the original message, dropping its type and stack trace.
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Only the customer code is checked here; the date goes to GetByCustomerAndDate as given.
		/// </summary>
		public ArrayList GetPOByCustomer(string customerCode, string date)
		{
			if(String.Format(customerCode) == String.Empty) return null;

			IPurchaseOrder po = PurchaseOrderDAL.Create();
			return po.GetByCustomerAndDate(customerCode, date);			
		}
	}
}
