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
			string str = ConfigurationSettings.AppSettings["WebDAL"];
			string str1 = string.Concat(str, ".DBPODetail");
			// The cast fails at run time if DBPODetail exists but does not implement IPODetail.
			return (IPODetail)Assembly.Load(str).CreateInstance(str1);
		}
	}
}
