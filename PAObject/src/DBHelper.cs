/*
 * Exposes the Oracle connection string read from application settings.
 */
using System.Configuration;
namespace PAObject
{
public class DBHelper
{
    public static string conn = ConfigurationSettings.AppSettings["SiteOracleServer"];
	
	public DBHelper()
	{
	}
}
}
