/*
 * Returns a new INextSheetNum by loading the DBNextSheetNum type, through reflection, from the
 * assembly named by WebDAL.
 */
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
			string assemblyName = ConfigurationSettings.AppSettings["WebDAL"];
			// For WebDAL "X" the type loaded is "X.DBNextSheetNum", so the type must sit in a
			// namespace named after the assembly.
			string typeName = string.Concat(assemblyName, ".DBNextSheetNum");
			return (INextSheetNum)Assembly.Load(assemblyName).CreateInstance(typeName);
		}
	}
}
