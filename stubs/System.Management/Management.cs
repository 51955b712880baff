// Stand-in for the framework's System.Management (not Windows' WMI), which Mono leaves
// unimplemented. "SELECT * FROM Class" is answered from the repository file named by the
// environment variable WMI_REPOSITORY, read again on every query: one "[Class]" line starts each
// instance, "Name=Value" lines give its properties, "Name[]=a|b" a string array.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value, bool isLocal)
        {
            Name = name;
            Value = value;
            IsLocal = isLocal;
        }

        public string Name { get; }
        public object Value { get; }
        public bool IsLocal { get; }
    }

    public class PropertyDataCollection : IEnumerable<PropertyData>
    {
        private readonly List<PropertyData> properties = new List<PropertyData>();

        internal void Add(PropertyData property) => properties.Add(property);

        /// <summary>A property that the instance does not hold has no value and is not local.</summary>
        public PropertyData this[string propertyName] =>
            properties.FirstOrDefault(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase))
            ?? new PropertyData(propertyName, null, false);

        public IEnumerator<PropertyData> GetEnumerator() => properties.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ManagementBaseObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();

        /// <summary>
        /// A name the instance does not hold gives null in this stub, unlike System.Management,
        /// which throws ManagementException for an unknown property.
        /// </summary>
        public object this[string propertyName] => Properties[propertyName].Value;
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public int Count => objects.Count;

        public IEnumerator GetEnumerator() => objects.GetEnumerator();

        /// <summary>The results are plain objects: nothing to release.</summary>
        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString) : this(@"root\CIMV2", queryString)
        {
        }

        /// <summary>
        /// The scope is ignored here, whereas System.Management queries the namespace it names.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            // Only this bare form is accepted. WHERE clauses, property lists and other WQL that
            // System.Management handles all throw here.
            Match query = Regex.Match(queryString, @"^\s*select\s+\*\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!query.Success)
                throw new ManagementException("Invalid query");
            string repository = Environment.GetEnvironmentVariable("WMI_REPOSITORY");
            if (string.IsNullOrEmpty(repository) || !File.Exists(repository))
                throw new ManagementException("Invalid namespace");

            string className = query.Groups[1].Value;
            List<ManagementObject> found = new List<ManagementObject>();
            ManagementObject current = null;
            foreach (string line in File.ReadAllLines(repository))
            {
                if (line.StartsWith("#") || line.Trim().Length == 0)
                    continue;
                if (line.StartsWith("["))
                {
                    current = string.Equals(line.Trim().Trim('[', ']'), className, StringComparison.OrdinalIgnoreCase) ? new ManagementObject() : null;
                    if (current != null)
                        found.Add(current);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (current == null || equals < 0)
                    continue;
                string name = line.Substring(0, equals);
                string value = line.Substring(equals + 1);
                // Values stay strings or string arrays, whereas System.Management returns values
                // typed by the WMI class, such as UInt32.
                if (name.EndsWith("[]"))
                    current.Properties.Add(new PropertyData(name.Substring(0, name.Length - 2), value.Split('|'), true));
                else
                    current.Properties.Add(new PropertyData(name, value, true));
            }
            return new ManagementObjectCollection(found);
        }

        /// <summary>A query holds no connection here: nothing to release.</summary>
        public void Dispose()
        {
        }
    }
}
