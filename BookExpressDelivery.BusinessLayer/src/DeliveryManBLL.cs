/*
 * Forwards delivery-man lookups, listings and saves to an IDeliveryMan created by DeliveryManDAL
 * on each call.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using BookExpressDelivery.Modules;
using BookExpressDelivery.DALFactory;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.BusinessLayer
{
	public class DeliveryManBLL	
	{
		public DeliveryManBLL()
		{
		}

		public DeliveryManInfo GetManByCode(string manCode)
		{
			// Only an empty code returns null here; a null code is passed through to GetByCode.
			if(manCode == "") return null;

			IDeliveryMan man = DeliveryManDAL.Create();
			return man.GetByCode(manCode);
		}

		public ArrayList GetAllMan()
		{
			IDeliveryMan man = DeliveryManDAL.Create();
			return man.GetAllMan();
		}

		public void SaveManInfo(DeliveryManInfo manInfo)
		{
			IDeliveryMan man = DeliveryManDAL.Create();

			try
			{
				man.SaveDeliveryMan(manInfo);
			}
			catch(Exception ex)
			{
				// Rewraps the failure as a plain Exception that keeps only its message.
				throw new Exception(ex.Message);
			}
		}

		public ArrayList GetAvailMan()
		{
			IDeliveryMan man = DeliveryManDAL.Create();
			return man.GetAvailMan();			
		}
	}
}
