using System.Configuration;
using System.Reflection;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.DALFactory
{
	public class CustomerDAL
	{
		public static ICustomer Create()
		{
			string str = ConfigurationSettings.AppSettings["WebDAL"];
			string str1 = string.Concat(str, ".DBCustomer");
			// The setting is used both as the assembly name and as the namespace prefix of
			// DBCustomer.
			return (ICustomer)Assembly.Load(str).CreateInstance(str1);
		}

		public CustomerDAL()
		{
		}
	}
}
