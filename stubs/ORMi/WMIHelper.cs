// Replacement for the ORMi library (not its code): maps the instances of a WMI class, queried
// through System.Management, onto the properties of a class marked with [WMIClass].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Reflection;

namespace ORMi
{
    [AttributeUsage(AttributeTargets.Class)]
    public class WMIClass : Attribute
    {
        public WMIClass(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class WMIInstance
    {
    }

    public class WMIHelper
    {
        private readonly string scope;

        public WMIHelper(string scope)
        {
            this.scope = scope;
        }

        public IEnumerable<T> Query<T>() where T : new()
        {
            WMIClass wmiClass = typeof(T).GetCustomAttribute<WMIClass>();
            string className = wmiClass != null ? wmiClass.Name : typeof(T).Name;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, "SELECT * FROM " + className);
            List<T> result = new List<T>();
            foreach (ManagementObject wmiObject in searcher.Get())
            {
                T item = new T();
                foreach (PropertyInfo property in typeof(T).GetProperties().Where(p => p.CanWrite))
                {
                    object value = wmiObject[property.Name];
                    if (value != null)
                        property.SetValue(item, property.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
                }
                result.Add(item);
            }
            return result;
        }

        public T QueryFirstOrDefault<T>() where T : new()
        {
            return Query<T>().FirstOrDefault();
        }
    }
}
