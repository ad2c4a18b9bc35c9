using System;
using System.Collections.Generic;
using System.Collections;

namespace App.Reporting
{
    internal sealed partial class CsvSupport
    {
        internal sealed partial class CsvFieldCollection : IDictionary, ICollection, IEnumerable
        {
            // Fields
            private Hashtable hashIndex;
            /// <summary>
            /// entries keeps insertion order and hashIndex gives lookup by key. Every mutator
            /// updates both so they always hold the same keys.
            /// </summary>
            private ArrayList entries;

            // Methods
            public int Count
            {
                get
                {
                    return this.entries.Count;
                }
            }

            public bool IsFixedSize
            {
                get
                {
                    return false;
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public bool IsSynchronized
            {
                get
                {
                    return false;
                }
            }

            public object this[object key]
            {
                get
                {
                    return this.hashIndex[key];
                }
                set
                {
                    // Assigning a new key appends it at the end. Assigning an existing key keeps
                    // its position and replaces the value in both stores.
                    if (!this.hashIndex.Contains(key))
                    {
                        this.Add(key, value);
                    }
                    else
                    {
                        this.hashIndex[key] = value;
                        // The entry is rebuilt because DictionaryEntry is a struct stored boxed in
                        // the list.
                        this.entries[this.IndexOfKey(key)]
                            = new DictionaryEntry(key, value);
                    }
                }
            }

            public ICollection Keys
            {
                get
                {
                    ArrayList e;
                    int o;

                    // Keys and Values return new lists in insertion order. Changing them does not
                    // change the collection.
                    e = new ArrayList();
                    for (o = 0; o < this.entries.Count; o++)
                    {
                        e.Add(((DictionaryEntry)this.entries[o]).Key);
                    }
                    return e;
                }
            }

            public ICollection Values
            {
                get
                {
                    ArrayList e;
                    int o;

                    e = new ArrayList();
                    for (o = 0; o < this.entries.Count; o++)
                    {
                        e.Add(((DictionaryEntry)this.entries[o]).Value);
                    }
                    return e;
                }
            }

            public object SyncRoot
            {
                get
                {
                    return this;
                }
            }

            public object GetValueAt(int index)
            {
                return ((DictionaryEntry)this.entries[index]).Value;
            }

            public void InsertAt(int index, object value)
            {
                DictionaryEntry entry;
                object key;

                // InsertAt replaces the value at an existing position and keeps its key. It never
                // adds, so index must be in 0..Count-1.
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException(StringTable.StringLookup.c1xF64inI(3416) as string);
                }
                if (index >= this.Count)
                {
                    throw new ArgumentOutOfRangeException(StringTable.StringLookup.c1xF64inI(3416) as string);
                }
                entry = (DictionaryEntry)this.entries[index];
                key = entry.Key;
                this.entries[index] = new DictionaryEntry(key, value);
                this.hashIndex[key] = value;
            }

            public void Add(object key, object value)
            {
                // hashIndex.Add runs first, so a duplicate or null key throws before entries is
                // touched.
                this.hashIndex.Add(key, value);
                this.entries.Add(new DictionaryEntry(key, value));
            }

            public void Clear()
            {
                this.hashIndex.Clear();
                this.entries.Clear();
            }

        }
    }
}
