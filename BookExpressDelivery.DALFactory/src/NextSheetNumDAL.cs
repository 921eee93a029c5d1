using System.Configuration;
using System.Reflection;
using BookExpressDelivery.IDAL;

namespace BookExpressDelivery.DALFactory
{
	public class NextSheetNumDAL
	{
		public NextSheetNumDAL()
		{
		}

		public static INextSheetNum Create()
		{
			string str = ConfigurationSettings.AppSettings["WebDAL"];
			string str1 = string.Concat(str, ".DBNextSheetNum");
			// A fresh DBNextSheetNum instance is built on every call; nothing is cached between
			// calls.
			return (INextSheetNum)Assembly.Load(str).CreateInstance(str1);
		}
	}
}
