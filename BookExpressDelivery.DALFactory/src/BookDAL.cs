/*
 * Creates the IBook data-access object by reflection from the assembly named in the WebDAL app
 * setting.
 */
using System.Configuration;
using System.Reflection;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.DALFactory
{
	public class BookDAL
	{
		public BookDAL()
		{
		}

		public static IBook Create()
		{
			string assemblyName = ConfigurationSettings.AppSettings["WebDAL"];
			string typeName = string.Concat(assemblyName, ".DBBook");
			// Returns null if that assembly has no such type.
			return (IBook)Assembly.Load(assemblyName).CreateInstance(typeName);
		}
	}
}
