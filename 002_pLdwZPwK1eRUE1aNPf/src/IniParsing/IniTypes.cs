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
            /// Fields are looked up both by key and by position in this one collection.
            /// </summary>
            private OrderedDictionary entries = new OrderedDictionary();
            private string sectionName = "";
            private string defaultValue;
            private int updateCount;

            /// <summary>
            /// Create a new LicenseRecord instance
            /// </summary>
            public LicenseRecord(string name, string source)
            {
                this.sectionName = name;
                this.defaultValue = source;
            }

            /// <summary>
            /// The section's default value starts as null.
            /// </summary>
            public LicenseRecord(string e) : this(e, default(string))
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
            public string GetValue(string e)
            {
                // Stays null when the key is absent, so callers cannot tell a missing key from a
                // stored null value.
                var o = default(string);
                if (ContainsKey(e))
                {
                    var @as = (IniEntry)entries[e];
                    o = @as.GetValue();
                }
                return o;
            }
            public IniEntry GetEntryAt(int e)
            {
                return (IniEntry)entries.GetEntryAt(e);
            }
            public string[] GetKeys()
            {
                var e = new System.Collections.ArrayList();
                for (var @as = 0; @as < entries.Count; @as++)
                {
                    var o = (IniEntry)entries.GetEntryAt(@as);
                    // Only Default entries are listed, so pseudo comment lines never appear among
                    // the keys.
                    if (o.GetKind() == LineKind.Default)
                        e.Add(o.Name);
                }
                var by = new string[e.Count];
                e.CopyTo(by, 0);
                return by;
            }
            public bool ContainsKey(string e)
            {
                // A key counts as present only when the lookup yields a non-null entry.
                return (entries[e] != default(object));
            }
            public void SetValue(string e, string o, string @as)
            {
                var by = default(IniEntry);
                // An existing entry is updated in place, so it keeps its position among the
                // entries.
                if (!(ContainsKey(e)))
                {
                    by = new IniEntry(e, o, LineKind.Default, @as);
                    entries.Add(e, by);
                }
                else
                {
                    by = (IniEntry)entries[e];
                    by.SetValue(o);
                    by.SetComment(@as);
                }
            }
            public void AppendValue(string e, string o)
            {
                var @as = default(IniEntry);
                if (!(ContainsKey(e)))
                {
                    @as = new IniEntry(e, o, LineKind.Default, default(string));
                    entries.Add(e, @as);
                }
                else
                {
                    @as = (IniEntry)entries[e];
                    @as.SetValue(o);
                    // An existing entry's comment is cleared, as a new entry starts with none.
                    @as.SetComment(default(string));
                }
            }
            public void LogUpdate(string e)
            {
                // Pseudo keys are "prj" plus the running count, so three calls add "prj0", "prj1"
                // and "prj2". The count only advances after the add returns.
                var o = "prj" + updateCount;
                var @as = new IniEntry(o, default(string), LineKind.Pseudo, e);
                entries.Add(o, @as);
                updateCount++;
            }
            public void LogUpdateDefault()
            {
                // Adds a pseudo line with a null comment.
                this.LogUpdate(default(string));
            }
            public void RemoveKey(string e)
            {
                // Removing an absent key does nothing.
                if (ContainsKey(e))
                    entries.Remove(e);
            }
        }
        internal class IRecordVisitor : System.Collections.ICollection, System.Collections.IEnumerable
        {
            private OrderedDictionary sectionTable;
            public LicenseRecord GetSectionAt(int e)
            {
                return (LicenseRecord)sectionTable.GetEntryAt(e);
            }
            public LicenseRecord GetSection(string e)
            {
                return (LicenseRecord)sectionTable[e];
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
            public void AddSection(LicenseRecord e)
            {
                // Section names must be unique, so a duplicate throws before the table changes.
                if (sectionTable.Contains(e.Name))
                    throw new ArgumentException("Error: Key Exists");
                sectionTable.Add(e.Name, e);
            }
            public void RemoveSection(string e)
            {
                sectionTable.Remove(e);
            }
            public void CopyTo(System.Array e, int o)
            {
                sectionTable.CopyTo(e, o);
            }
            public void CopyToSectionArray(LicenseCore.LicenseRecord[] e, int o)
            {
                ((ICollection)sectionTable).CopyTo(e, o);
            }
            public IEnumerator GetEnumerator()
            {
                return (IEnumerator)sectionTable.GetOrderedEnumerator();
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
            private char indent;
            private char marker;
            private TextWriter writer;
            private string newLine;
            private StringBuilder lineBuffer;
            private Stream baseStream;
            private bool isDisposed;
            public int GetIndent2()
            {
                return this.indentLevel;
            }
            public void SetIndent(int e)
            {
                // Rejects negative levels before any state changes. The space run is rebuilt to
                // match, so level 3 gives three spaces and level 0 gives an empty run.
                if (e < 0)
                    throw new System.ArgumentException("Out of range");
                indentLevel = e;
                lineBuffer.Remove(0, lineBuffer.Length);
                for (var o = 0; o < e; o++)
                    lineBuffer.Append(' ');
            }
            public bool GetCompact()
            {
                return isQuoting;
            }
            public void SetCompact(bool e)
            {
                isQuoting = e;
            }
        }
    }
}
