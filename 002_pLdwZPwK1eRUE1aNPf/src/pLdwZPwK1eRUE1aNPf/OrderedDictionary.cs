/*
 * Keeps key/value pairs in two stores updated together: a Hashtable for key lookups and an
 * ArrayList of DictionaryEntry items in insertion order. Key reads and Contains use the Hashtable,
 * while positional access, Keys, Values and enumeration use the list, so those follow insertion
 * order. CopyTo and CopyEntriesTo read from the Hashtable instead, so their order is the hash
 * order. HybridDictionaryEnumerator walks the live list directly, with no snapshot.
 */
using System;
using System.Collections;
using dufOQLVV1RChLJ7BUS;

namespace pLdwZPwK1eRUE1aNPf
{
    internal sealed partial class LicenseCore
    {
        internal sealed partial class OrderedDictionary : IDictionary, ICollection, IEnumerable
        {
            /// <summary>
            /// Maps each key to its value; it must always hold exactly the keys that entries holds.
            /// </summary>
            private Hashtable hashTable;
            /// <summary>
            /// DictionaryEntry items in insertion order; the position in this list is the index
            /// used by the index-based methods.
            /// </summary>
            private ArrayList entries;

            /// <summary>
            /// Counted from the list, which matches the Hashtable's count as long as both stores
            /// stay in step.
            /// </summary>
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

            /// <summary>
            /// Returns the value at a zero-based position; an out-of-range index throws
            /// ArgumentOutOfRangeException from ArrayList.
            /// </summary>
            public object GetEntryAt(int index)
            {
                return ((DictionaryEntry)GetEntryAt(entries, index)).Value;
            }

            /// <summary>
            /// Keeps the key at that position and replaces only the value in both stores, so the
            /// order does not change.
            /// </summary>
            public void SetEntryAt(int index, object value)
            {
                if (index < 0 || index >= Count)
                {
                    throw new ArgumentOutOfRangeException(ByteTransforms.Qim2yZOru(3416));
                }
                DictionaryEntry entry = (DictionaryEntry)GetEntryAt(entries, index);
                object key = entry.Key;
                SetListItem(entries, index, new DictionaryEntry(key, value));
                SetHashItem(hashTable, key, value);
            }

            /// <summary>
            /// Reading a missing key returns null, as Hashtable does. Setting a new key appends it
            /// through Add. Setting an existing key updates it in place, so with keys a, b, c,
            /// setting b keeps it at index 1.
            /// </summary>
            public object this[object key]
            {
                get
                {
                    return hashTable[key];
                }
                set
                {
                    if (!HashContains(hashTable, key))
                    {
                        Add(key, value);
                        return;
                    }
                    hashTable[key] = value;
                    // IndexOfKey scans the list with Equals, so this update costs time
                    // proportional to Count.
                    SetListItem(entries, IndexOfKey(key), new DictionaryEntry(key, value));
                }
            }

            /// <summary>
            /// Builds a new ArrayList on every call, so the result is a snapshot that later changes
            /// do not touch.
            /// </summary>
            public ICollection Keys
            {
                get
                {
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

            /// <summary>
            /// SyncRoot returns the instance itself, and IsSynchronized is false, so callers must
            /// lock on their own.
            /// </summary>
            public object SyncRoot
            {
                get
                {
                    return this;
                }
            }

            /// <summary>
            /// hashTable.Add runs first, so a duplicate key (ArgumentException) or a null key
            /// (ArgumentNullException) throws before the list changes.
            /// </summary>
            public void Add(object key, object value)
            {
                hashTable.Add(key, value);
                ListAdd(entries, new DictionaryEntry(key, value));
            }

            public void Clear()
            {
                ClearHash(hashTable);
                ClearList(entries);
            }

            public bool Contains(object key)
            {
                return this.hashTable.Contains(key);
            }

            /// <summary>
            /// Copies from the Hashtable, so elements arrive as DictionaryEntry items in hash
            /// order, not insertion order.
            /// </summary>
            public void CopyTo(Array array, int index)
            {
                this.hashTable.CopyTo(array, index);
            }

            public void CopyEntriesTo(DictionaryEntry[] array, int index)
            {
                this.hashTable.CopyTo(array, index);
            }

            public void Insert(int index, object key, object value)
            {
                // An index equal to Count appends. For example, with Count 3, index 3 places the
                // entry last. A duplicate key throws from hashTable.Add before entries changes.
                if (index > this.Count)
                {
                    throw new ArgumentOutOfRangeException(ByteTransforms.Qim2yZOru(3416));
                }
                this.hashTable.Add(key, value);
                this.entries.Insert(index, new DictionaryEntry(key, value));
            }

            /// <summary>
            /// For an absent key, Hashtable.Remove does nothing, but IndexOfKey returns -1 and
            /// RemoveAt(-1) throws ArgumentOutOfRangeException.
            /// </summary>
            public void Remove(object key)
            {
                this.hashTable.Remove(key);
                this.entries.RemoveAt(this.IndexOfKey(key));
            }

            /// <summary>
            /// A negative index passes this check, but entries[index] then throws before the
            /// Hashtable is touched.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index >= this.Count)
                {
                    throw new ArgumentOutOfRangeException(ByteTransforms.Qim2yZOru(3416));
                }
                // The key is read from entries before RemoveAt, so hashTable drops the matching
                // key.
                this.hashTable.Remove(((DictionaryEntry)this.entries[index]).Key);
                this.entries.RemoveAt(index);
            }

            /// <summary>
            /// All three enumerators share the live list, so changing the dictionary while
            /// enumerating affects the enumeration in progress.
            /// </summary>
            public IEnumerator GetOrderedEnumerator()
            {
                return new HybridDictionaryEnumerator(this.entries);
            }

            IDictionaryEnumerator IDictionary.GetEnumerator()
            {
                return new HybridDictionaryEnumerator(this.entries);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return new HybridDictionaryEnumerator(this.entries);
            }
            public OrderedDictionary()
            {
                hashTable = new Hashtable();
                entries = new ArrayList();
            }

            /// <summary>
            /// Position of the key in insertion order, or -1 when it is absent.
            /// </summary>
            public int IndexOfKey(object key)
            {
                // A linear scan using each stored key's Equals. Null never matches, because the
                // Hashtable refuses null keys, so stored keys are never null.
                for (int i = 0; i < GetListCount(entries); i++)
                {
                    if (((DictionaryEntry)GetEntryAt(entries, i)).Key.Equals(key))
                    {
                        return i;
                    }
                }
                return -1;
            }

            /// <summary>
            /// These static helpers cast object arguments to ArrayList or Hashtable and make one
            /// call each; any other type throws InvalidCastException.
            /// </summary>
            internal static int GetListCount(object list)
            {
                return ((ArrayList)list).Count;
            }

            internal static object GetEntryAt(object list, int index)
            {
                return ((ArrayList)list)[index];
            }

            internal static void SetListItem(object list, int index, object value)
            {
                ((ArrayList)list)[index] = value;
            }

            internal static void SetHashItem(object table, object key, object value)
            {
                ((Hashtable)table)[key] = value;
            }

            internal static bool HashContains(object table, object key)
            {
                return ((Hashtable)table).Contains(key);
            }

            internal static int ListAdd(object list, object value)
            {
                return ((ArrayList)list).Add(value);
            }

            internal static void ClearHash(object table)
            {
                ((Hashtable)table).Clear();
            }

            internal static void ClearList(object list)
            {
                ((ArrayList)list).Clear();
            }
        }

        /// <summary>
        /// Walks a list of DictionaryEntry items in list order.
        /// </summary>
        internal sealed class HybridDictionaryEnumerator : IDictionaryEnumerator
        {
            /// <summary>
            /// This is the dictionary's own list reference, not a copy.
            /// </summary>
            private readonly ArrayList entries;
            /// <summary>
            /// Starting at -1 means reading Entry before the first MoveNext throws
            /// ArgumentOutOfRangeException from ArrayList.
            /// </summary>
            private int position = -1;

            public HybridDictionaryEnumerator(ArrayList entries)
            {
                this.entries = entries;
            }

            public DictionaryEntry Entry
            {
                get { return (DictionaryEntry)entries[position]; }
            }

            public object Key
            {
                get { return Entry.Key; }
            }

            public object Value
            {
                get { return Entry.Value; }
            }

            public object Current
            {
                // Current returns the boxed DictionaryEntry, so foreach over the dictionary yields
                // DictionaryEntry items.
                get { return Entry; }
            }

            /// <summary>
            /// The position keeps rising even past the end; with two entries, successive calls
            /// return true, true, false, false.
            /// </summary>
            public bool MoveNext()
            {
                position++;
                return position < entries.Count;
            }

            public void Reset()
            {
                // Returning to -1 restarts the walk from the first entry on the next MoveNext.
                position = -1;
            }
        }
    }
}
