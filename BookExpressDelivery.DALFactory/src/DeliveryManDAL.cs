/*
 * Creates DBDeliveryMan from the assembly named by WebDAL and returns it as an IDeliveryMan.
 */
using System.Configuration;
using System.Reflection;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.DALFactory
{
	public class DeliveryManDAL
	{
		public DeliveryManDAL()
		{
		}

		public static IDeliveryMan Create()
		{
			// A missing WebDAL key yields null here, so Assembly.Load throws.
			string assemblyName = ConfigurationSettings.AppSettings["WebDAL"];
			string typeName = string.Concat(assemblyName, ".DBDeliveryMan");
			return (IDeliveryMan)Assembly.Load(assemblyName).CreateInstance(typeName);
		}
	}
}
