using System;
using System.IO;
using System.Text;

namespace App.Reporting
{
    internal sealed partial class CsvSupport
    {
        /// <summary>
        /// Describes set of named fields of a single record
        /// </summary>
        internal sealed partial class ConfigRecord
        {
            /// <summary>
            /// Create a new ConfigRecord instance
            /// </summary>
            public ConfigRecord(string name) : this(name, null) { }

            public string Name
            {
                get { return name; }
            }

            public string GetSource()
            {
                return source;
            }

            public int GetFieldCount()
            {
                return fieldsByName.Count;
            }

            public string GetFieldValue(string key)
            {
                // A missing key gives null rather than an exception.
                if (!HasField(key))
                    return null;

                IniEntry entry = (IniEntry)fieldsByName[key];
                return entry.GetValue();
            }

            public IniEntry GetEntryAt(int index)
            {
                return (IniEntry)GetByIndex(fieldsByName, index);
            }
        }
    }
}
