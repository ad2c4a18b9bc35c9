/*
 * Holds INI-style data in memory. LicenseRecord keeps one named section's entries in the order
 * they were added, keyed by name. IRecordVisitor keeps sections keyed by their Name.
 * IndentedWriter holds indent and quoting settings for output. SetValue and AppendValue create an
 * entry on first use and update it in place afterwards. LogUpdate adds pseudo entries under
 * generated keys, and GetKeys leaves those out.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections;

namespace pLdwZPwK1eRUE1aNPf
{
    internal sealed partial class LicenseCore
    {
        internal sealed partial class LicenseRecord
        {
            /// <summary>
            /// Maps each key to its IniEntry in insertion order, so GetEntryAt(index) and GetKeys
            /// follow the order in which entries were added; ordinary and pseudo entries share this
            /// table.
            /// </summary>
            private OrderedDictionary entries = new OrderedDictionary();
            private string sectionName = "";
            /// <summary>
            /// Set from the constructor's second argument and returned unchanged by
            /// GetDefaultValue; the one-argument constructor leaves it null.
            /// </summary>
            private string defaultValue;
            /// <summary>
            /// Counter for generated pseudo keys; it only ever grows, so successive LogUpdate calls
            /// produce prj0, prj1, prj2 and so on.
            /// </summary>
            private int updateCount;

            /// <summary>
            /// Create a new LicenseRecord instance
            /// </summary>
            public LicenseRecord(string name, string source)
            {
                this.sectionName = name;
                this.defaultValue = source;
            }

            public LicenseRecord(string name) : this(name, default(string))
            {
            }

            public string Name
            {
                get { return sectionName; }
            }
            public string GetDefaultValue()
            {
                return defaultValue;
            }
            public int GetEntryCount()
            {
                return entries.Count;
            }
            public string GetValue(string key)
            {
                // Stays null when the key is absent, so callers cannot tell a missing key from an
                // entry whose value is null.
                var value = default(string);
                if (ContainsKey(key))
                {
                    var entry = (IniEntry)entries[key];
                    value = entry.GetValue();
                }
                return value;
            }
            public IniEntry GetEntryAt(int index)
            {
                return (IniEntry)entries.GetEntryAt(index);
            }
            /// <summary>
            /// Only Default-kind entries are returned, in insertion order; after SetValue("a"),
            /// LogUpdate and SetValue("b"), the section holds a, prj0 and b, but GetKeys gives
            /// ["a", "b"].
            /// </summary>
            public string[] GetKeys()
            {
                var keys = new System.Collections.ArrayList();
                for (var i = 0; i < entries.Count; i++)
                {
                    var entry = (IniEntry)entries.GetEntryAt(i);
                    if (entry.GetKind() == LineKind.Default)
                        keys.Add(entry.Name);
                }
                var result = new string[keys.Count];
                keys.CopyTo(result, 0);
                return result;
            }
            public bool ContainsKey(string key)
            {
                // A key counts as present only when the lookup yields a non-null object.
                return (entries[key] != default(object));
            }
            /// <summary>
            /// On first use this creates a Default entry at the end of the section; later calls
            /// update value and comment in place, so the key keeps its original position.
            /// </summary>
            public void SetValue(string key, string value, string comment)
            {
                var entry = default(IniEntry);
                if (!(ContainsKey(key)))
                {
                    entry = new IniEntry(key, value, LineKind.Default, comment);
                    entries.Add(key, entry);
                }
                else
                {
                    entry = (IniEntry)entries[key];
                    entry.SetValue(value);
                    entry.SetComment(comment);
                }
            }
            public void AppendValue(string key, string value)
            {
                var entry = default(IniEntry);
                if (!(ContainsKey(key)))
                {
                    entry = new IniEntry(key, value, LineKind.Default, default(string));
                    entries.Add(key, entry);
                }
                else
                {
                    entry = (IniEntry)entries[key];
                    entry.SetValue(value);
                    // An existing entry's comment is cleared, as a new entry starts with none.
                    entry.SetComment(default(string));
                }
            }
            public void LogUpdate(string comment)
            {
                // The key comes from the counter, so the third call on a fresh record uses "prj2".
                var key = "prj" + updateCount;
                var entry = new IniEntry(key, default(string), LineKind.Pseudo, comment);
                entries.Add(key, entry);
                // The counter advances only after the entry has been added.
                updateCount++;
            }
            public void LogUpdateDefault()
            {
                this.LogUpdate(default(string));
            }
            public void RemoveKey(string key)
            {
                // Removing an absent key does nothing.
                if (ContainsKey(key))
                    entries.Remove(key);
            }
        }
        /// <summary>
        /// Sections are stored keyed by their Name in the order they were added, and enumeration
        /// goes through the ordered enumerator, so foreach visits them in that order.
        /// </summary>
        internal class IRecordVisitor : System.Collections.ICollection, System.Collections.IEnumerable
        {
            private OrderedDictionary sectionTable;
            public LicenseRecord GetSectionAt(int index)
            {
                return (LicenseRecord)sectionTable.GetEntryAt(index);
            }
            public LicenseRecord GetSection(string name)
            {
                return (LicenseRecord)sectionTable[name];
            }
            public int Count
            {
                get { return sectionTable.Count; }
            }
            public object SyncRoot
            {
                get { return sectionTable.SyncRoot; }
            }
            public bool IsSynchronized
            {
                get { return sectionTable.IsSynchronized; }
            }
            public void AddSection(LicenseRecord section)
            {
                // Duplicate names are rejected before anything is added, so adding a second
                // section named "x" leaves the first one in place.
                if (sectionTable.Contains(section.Name))
                    throw new ArgumentException("Error: Key Exists");
                sectionTable.Add(section.Name, section);
            }
            public void RemoveSection(string name)
            {
                sectionTable.Remove(name);
            }
            public void CopyTo(System.Array array, int index)
            {
                sectionTable.CopyTo(array, index);
            }
            public void CopyToSectionArray(LicenseCore.LicenseRecord[] array, int index)
            {
                ((ICollection)sectionTable).CopyTo(array, index);
            }
            public IEnumerator GetEnumerator()
            {
                return sectionTable.GetOrderedEnumerator();
            }
            public IRecordVisitor()
            {
                sectionTable = new OrderedDictionary();
            }
        }
        internal partial class IndentedWriter : System.IDisposable
        {
            private int indentLevel;
            private bool isQuoting;
            private LicenseCore.WriterState state;
            private char commentChar;
            private char separator;
            private TextWriter writer;
            private string newLine;
            /// <summary>
            /// Holds exactly indentLevel spaces and is rebuilt by SetIndent whenever the level
            /// changes.
            /// </summary>
            private StringBuilder indentText;
            private Stream baseStream;
            private bool isDisposed;
            public int GetIndent()
            {
                return this.indentLevel;
            }
            public void SetIndent(int level)
            {
                // Negative levels throw before any state changes, so the level and its text stay
                // consistent.
                if (level < 0)
                    throw new System.ArgumentException("Out of range");
                indentLevel = level;
                // The text is cleared before it is rebuilt, so repeated calls replace the indent
                // rather than add to it; SetIndent(4) followed by SetIndent(2) leaves two spaces.
                indentText.Remove(0, indentText.Length);
                for (var i = 0; i < level; i++)
                    indentText.Append(' ');
            }
            /// <summary>
            /// GetCompact and SetCompact read and write the isQuoting field directly, with no other
            /// effect in this code.
            /// </summary>
            public bool GetCompact()
            {
                return isQuoting;
            }
            public void SetCompact(bool value)
            {
                isQuoting = value;
            }
        }
    }
}
