/*
 * Creates the IBookDelivery data-access object by reflection from the assembly named in the WebDAL
 * app setting.
 */
using System.Configuration;
using System.Reflection;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.DALFactory
{
	public class BookDeliveryDAL
	{
		public BookDeliveryDAL()
		{
		}

		public static IBookDelivery Create()
		{
			string assemblyName = ConfigurationSettings.AppSettings["WebDAL"];
			// The assembly name doubles as the namespace, so WebDAL "X" gives type
			// "X.DBBookDelivery".
			string typeName = string.Concat(assemblyName, ".DBBookDelivery");
			return (IBookDelivery)Assembly.Load(assemblyName).CreateInstance(typeName);
		}
	}
}
