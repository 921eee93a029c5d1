/*
 * Forwards delivery lookups and saves to an IBookDelivery created by BookDeliveryDAL on each call,
 * and screens out empty keys first.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using BookExpressDelivery.Modules;
using BookExpressDelivery.DALFactory;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.BusinessLayer
{
	public class BookDeliveryBLL	
	{
		public BookDeliveryBLL()
		{
		}

		public BookDeliveryInfo GetByCode(string poCode)
		{
			// String.Format with no arguments returns the code as given, so this compares the code
			// to empty; a null code makes Format throw ArgumentNullException.
			if(String.Format(poCode) == String.Empty) return null;

			IBookDelivery bookdelivery = BookDeliveryDAL.Create();
			return bookdelivery.GetByCode(poCode);
		}

		public ArrayList GetByManAndDate(string manCode, string dt)
		{
			// Null is caught here as well as empty, and the date string is passed on unchecked.
			if(manCode == "" || manCode == null) return null;

			IBookDelivery bookdelivery = BookDeliveryDAL.Create();
			return bookdelivery.GetByManAndDate(manCode, dt);			
		}

		public BookDeliveryInfo GetByPOCode(string poCode)
		{
			if(String.Format(poCode) == String.Empty) return null;

			IBookDelivery bookdelivery = BookDeliveryDAL.Create();
			return bookdelivery.GetByPOCode(poCode);
		}

		public void SaveBookDelivery(BookDeliveryInfo bdInfo)
		{
			// A null record is ignored without reaching storage.
			if(bdInfo == null) return;

			IBookDelivery bookDelivery = BookDeliveryDAL.Create();

			try
			{
				bookDelivery.Save(bdInfo);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
	}
}
