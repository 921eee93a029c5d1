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
			string str = ConfigurationSettings.AppSettings["WebDAL"];
			string str1 = string.Concat(str, ".DBBookDelivery");
			// CreateInstance returns null when "<WebDAL>.DBBookDelivery" is not found, so callers
			// can receive null.
			return (IBookDelivery)Assembly.Load(str).CreateInstance(str1);
		}
	}
}
