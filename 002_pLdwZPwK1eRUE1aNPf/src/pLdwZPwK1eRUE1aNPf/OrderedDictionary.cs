using System;
using System.Collections;
using dufOQLVV1RChLJ7BUS;

namespace pLdwZPwK1eRUE1aNPf
{
    internal sealed partial class IniParsing
    {
        internal sealed partial class OrderedDictionary : IDictionary, ICollection, IEnumerable
        {
            /// <summary>
            /// The hash table gives lookup by key and the list keeps insertion order with position
            /// access; every change has to update both or they drift apart.
            /// </summary>
            private Hashtable hashTable;
            private ArrayList entries;

            public int Count
            {
                get
                {
                    return GetListCount(entries);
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

            public object GetEntryAt(int index)
            {
                // The index is not checked here, so an out-of-range position fails inside the list
                // access and not with the argument error that SetEntryAt gives.
                return ((DictionaryEntry)GetEntryAt(entries, index)).Value;
            }

            public void SetEntryAt(int index, object value)
            {
                if (index < 0 || index >= Count)
                {
                    throw new ArgumentOutOfRangeException(ByteTransforms.Qim2yZOru(3416));
                }
                DictionaryEntry entry = (DictionaryEntry)GetEntryAt(entries, index);
                object key = entry.Key;
                // The entry is replaced in place with the same key, so the key keeps its position
                // and only the value changes.
                SetListItem(entries, index, new DictionaryEntry(key, value));
                SetHashItem(hashTable, key, value);
            }

            public object this[object key]
            {
                get
                {
                    return hashTable[key];
                }
                set
                {
                    // An unknown key is appended at the end, while an existing key keeps its
                    // position and only has its value replaced in both stores.
                    if (!HashContains(hashTable, key))
                    {
                        Add(key, value);
                        return;
                    }
                    hashTable[key] = value;
                    SetListItem(entries, IndexOfKey(key), new DictionaryEntry(key, value));
                }
            }

            public ICollection Keys
            {
                get
                {
                    // A new list is built on every call, so later changes to the map do not show
                    // up in a collection already returned.
                    ArrayList keys = new ArrayList();
                    for (int i = 0; i < GetListCount(entries); i++)
                    {
                        ListAdd(keys, ((DictionaryEntry)GetEntryAt(entries, i)).Key);
                    }
                    return keys;
                }
            }

            public ICollection Values
            {
                get
                {
                    ArrayList values = new ArrayList();
                    for (int i = 0; i < GetListCount(entries); i++)
                    {
                        ListAdd(values, ((DictionaryEntry)GetEntryAt(entries, i)).Value);
                    }
                    return values;
                }
            }

            public object SyncRoot
            {
                get
                {
                    return this;
                }
            }

            public void Add(object key, object value)
            {
                // Adding to the hash table first means a duplicate key throws before the list
                // changes, so the two stores stay in step.
                hashTable.Add(key, value);
                ListAdd(entries, new DictionaryEntry(key, value));
            }

            public void Clear()
            {
                // Both stores are cleared together so that Count, which reads the list, agrees
                // with key lookups.
                ClearHash(hashTable);
                ClearList(entries);
            }
        }
    }
}
