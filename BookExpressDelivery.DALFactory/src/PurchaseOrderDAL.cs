/*
 * Creates the IPurchaseOrder data-access object by reflection from the DBPurchaseOrder type in the
 * WebDAL-named assembly.
 */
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
			string assemblyName = ConfigurationSettings.AppSettings["WebDAL"];
			string typeName = string.Concat(assemblyName, ".DBPurchaseOrder");
			// Callers get null if DBPurchaseOrder is absent from that assembly, so check it before
			// use.
			return (IPurchaseOrder)Assembly.Load(assemblyName).CreateInstance(typeName);
		}
	}
}
