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
			string str = ConfigurationSettings.AppSettings["WebDAL"];
			string str1 = string.Concat(str, ".DBBook");
			// The type is looked up as "<WebDAL>.DBBook", so its namespace must match the assembly
			// name.
			return (IBook)Assembly.Load(str).CreateInstance(str1);
		}
	}
}
