/*
 * Reads the WebDAL setting on each call and creates that assembly's DBCustomer type as an
 * ICustomer.
 */
using System.Configuration;
using System.Reflection;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.DALFactory
{
	public class CustomerDAL
	{
		public static ICustomer Create()
		{
			string assemblyName = ConfigurationSettings.AppSettings["WebDAL"];
			string typeName = string.Concat(assemblyName, ".DBCustomer");
			// A missing type gives null, and a type that does not implement ICustomer throws
			// InvalidCastException.
			return (ICustomer)Assembly.Load(assemblyName).CreateInstance(typeName);
		}

		public CustomerDAL()
		{
		}
	}
}
