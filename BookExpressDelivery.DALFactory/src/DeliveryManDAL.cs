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
			// If "WebDAL" is absent from settings, Assembly.Load receives null and throws before
			// any instance is created.
			string str = ConfigurationSettings.AppSettings["WebDAL"];
			string str1 = string.Concat(str, ".DBDeliveryMan");
			return (IDeliveryMan)Assembly.Load(str).CreateInstance(str1);
		}
	}
}
