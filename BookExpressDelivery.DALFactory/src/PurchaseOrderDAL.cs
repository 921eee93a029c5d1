using System.Configuration;
using System.Reflection;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.DALFactory
{
	public class PurchaseOrderDAL
	{
		public PurchaseOrderDAL()
		{
		}

		public static IPurchaseOrder Create()
		{
			string str = ConfigurationSettings.AppSettings["WebDAL"];
			string str1 = string.Concat(str, ".DBPurchaseOrder");
			// The type name must be namespace-qualified exactly, e.g. setting "X" resolves
			// "X.DBPurchaseOrder".
			return (IPurchaseOrder)Assembly.Load(str).CreateInstance(str1);
		}
	}
}
