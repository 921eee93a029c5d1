/*
 * Creates objects by reflection from the assembly named in the WebDAL app setting.
 */
using System.Configuration;
using System.Reflection;

namespace BBS.DALFactory
{
    public class Factory
    {
        public Factory() { }

        public static object Create(string className)
        {
            string path = ConfigurationSettings.AppSettings["WebDAL"];
            string obj_path = path + "." + className;
            // The setting also serves as namespace: "X" with "User" loads assembly X and creates
            // type X.User.
            return Assembly.Load(path).CreateInstance(obj_path);
        }
    }
}
