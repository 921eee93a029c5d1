/*
 * Produces an IPODetail by loading the WebDAL-named assembly and creating its DBPODetail type with
 * the public parameterless constructor.
 */
using System.Configuration;
using System.Reflection;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.DALFactory
{
	public class PODetailDAL
	{
		public PODetailDAL()
		{
		}

		public static IPODetail Create()
		{
			string assemblyName = ConfigurationSettings.AppSettings["WebDAL"];
			string typeName = string.Concat(assemblyName, ".DBPODetail");
			// Each call makes a new instance, and nothing is cached.
			return (IPODetail)Assembly.Load(assemblyName).CreateInstance(typeName);
		}
	}
}
