/*
 * Creates an object by reflection from the assembly named in the WebDAL app setting.
 */
using System;

namespace DALFactory
{
    public class Factory
    {
        public Factory() { }

        public static Object Create(string className)
        {
            string path = System.Configuration.ConfigurationSettings.AppSettings["WebDAL"];
            // The setting is also the namespace prefix, so className needs its own leading dot.
            string ClassNamespace = path + className;
            return System.Reflection.Assembly.Load(path).CreateInstance(ClassNamespace);
        }
    }
}
