/*
 * Reads identifier strings from WMI and caches each one in its own CachedLoadedNN flag and
 * CachedTextNN field, so each WMI query runs at most once per flag. GetProcessorId and
 * GetBaseBoardSerial run the same two query texts. The first query yields candidate objects and a
 * key string from each; the second is then searched for an object whose entry-1406 property equals
 * that key. GetBiosSerial, GetProductUuid and GetMacAddress instead enumerate a single class's
 * instances and take the first usable property value. Every method swallows exceptions, so
 * failures surface as an empty or cached string rather than an exception.
 */
using System;
using System.Collections;
using System.Management;
using System.Runtime.CompilerServices;

namespace App.Reporting
{
    internal sealed partial class CsvSupport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetProcessorId()
        {
            if (CachedLoaded03)
            {
                return CachedText03;
            }
            // The flag is set before any query runs, so a search that throws or finds nothing is
            // not retried; later calls return CachedText03 as it stands.
            CachedLoaded03 = true;
            try
            {
                // Collects the entry-1254 key of each candidate that passed the filters but had no
                // usable entry-1308 value; the second query resolves these keys.
                ArrayList arrayList = new ArrayList();
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(StringTable.StringLookup.GetString(1192));
                ManagementObjectCollection.ManagementObjectEnumerator enumerator = ((ManagementObjectCollection)RunQuery(managementObjectSearcher)).GetEnumerator();
                try
                {
                    while (MoveNextItem(enumerator))
                    {
                        ManagementObject managementObject = (ManagementObject)GetCurrentObject(enumerator);
                        // An object without the key property can be neither returned nor looked up
                        // later, so it is skipped.
                        if (GetObjectProperty(managementObject, LookupValue(1254)) == null)
                        {
                            continue;
                        }
                        if (managementObject[(string)LookupValue(1140)] == null || !AreNotEqual(GetObjectProperty(managementObject, LookupValue(1140)).ToString(), LookupValue(1170)))
                        {
                            continue;
                        }
                        if (!AreNotEqual(managementObject[(string)LookupValue(1140)].ToString(), LookupValue(1180)))
                        {
                            continue;
                        }
                        if (GetObjectProperty(managementObject, LookupValue(1096)) != null && AreEqual(GetObjectProperty(managementObject, StringTable.StringLookup.GetString(1096)).ToString(), LookupValue(1274)))
                        {
                            continue;
                        }
                        object value = GetObjectProperty(managementObject, LookupValue(1308));
                        if (value != null && (string)TrimText(value.ToString()) != string.Empty && GetCharAt(value.ToString(), 0) != IntToChar(31))
                        {
                            // The first usable value wins; enumeration stops and the enumerator is
                            // disposed by the finally block.
                            CachedText03 = (string)TrimText(value.ToString());
                            return CachedText03;
                        }
                        AddToList(arrayList, GetObjectProperty(managementObject, LookupValue(1254)).ToString());
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        DisposeResource(enumerator);
                    }
                }
                // Runs only when no candidate from the first query had a usable value directly, so
                // the keys in arrayList are tried in the order they were added.
                managementObjectSearcher = new ManagementObjectSearcher((string)LookupValue(1336));
                ManagementObjectCollection adapters = (ManagementObjectCollection)RunQuery(managementObjectSearcher);
                IEnumerator indexEnumerator = (IEnumerator)GetListEnumerator(arrayList);
                try
                {
                    while (MoveNextEntry(indexEnumerator))
                    {
                        string index = (string)GetEnumeratedItem(indexEnumerator);
                        // A fresh enumerator over the same result collection is created for each
                        // key, so every key scans all objects from the start.
                        ManagementObjectCollection.ManagementObjectEnumerator adapterEnumerator = (ManagementObjectCollection.ManagementObjectEnumerator)GetCollectionEnumerator(adapters);
                        try
                        {
                            while (MoveNextItem(adapterEnumerator))
                            {
                                ManagementObject managementObject2 = (ManagementObject)GetCurrentObject(adapterEnumerator);
                                if (GetObjectProperty(managementObject2, StringTable.StringLookup.GetString(1406)) == null)
                                {
                                    continue;
                                }
                                string adapterIndex = GetObjectProperty(managementObject2, LookupValue(1406)).ToString();
                                // Only the object whose entry-1406 value string-equals the key is
                                // examined further; keys compare as text, so "7" matches "7" but
                                // not "07".
                                if (adapterIndex != index)
                                {
                                    continue;
                                }
                                if (GetObjectProperty(managementObject2, LookupValue(1308)) == null)
                                {
                                    continue;
                                }
                                object objectValue = GetObjectProperty(managementObject2, LookupValue(1308));
                                // Unlike the first phase, an unusable value here ends the scan for
                                // this key with break rather than continue, and moves on to the
                                // next key. The untrimmed string is tested, so a value of spaces
                                // passes here.
                                if (objectValue == null || AreEqual(objectValue.ToString(), string.Empty) || objectValue.ToString()[0] == IntToChar(31))
                                {
                                    break;
                                }
                                // The trimmed value also has every occurrence of LookupValue(320)
                                // removed before it is cached and returned.
                                CachedText03 = ((string)TrimText(objectValue.ToString())).Replace((string)LookupValue(320), "");
                                return CachedText03;
                            }
                        }
                        finally
                        {
                            if (adapterEnumerator != null)
                            {
                                DisposeResource(adapterEnumerator);
                            }
                        }
                    }
                }
                finally
                {
                    // The list enumerator is disposed only if it implements IDisposable; ArrayList
                    // enumerators generally do not, so this is usually skipped.
                    IDisposable disposable = indexEnumerator as IDisposable;
                    if (disposable != null)
                    {
                        DisposeResource(disposable);
                    }
                }
            }
            catch
            {
                // Any exception in either query or in the casts ends the search and the method
                // returns an empty string.
                CachedText03 = "";
            }
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMachineName()
        {
            if (CachedLoaded04)
            {
                return CachedText04;
            }
            CachedLoaded04 = true;
            try
            {
                CachedText04 = (string)GetSessionState();
            }
            catch
            {
                CachedText04 = (string)LookupValue(1416);
            }
            return CachedText04;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetBaseBoardSerial()
        {
            if (CachedLoaded05)
            {
                return CachedText05;
            }
            CachedLoaded05 = true;
            try
            {
                ArrayList arrayList = new ArrayList();
                ManagementObjectCollection.ManagementObjectEnumerator enumerator1 = (ManagementObjectCollection.ManagementObjectEnumerator)GetCollectionEnumerator(ExecuteQuery(new ManagementObjectSearcher((string)LookupValue(1192))));
                try
                {
                    while (enumerator1.MoveNext())
                    {
                        ManagementObject managementObject = (ManagementObject)GetCurrentObject(enumerator1);
                        if (GetObjectProperty(managementObject, LookupValue(1254)) == null)
                        {
                            continue;
                        }
                        // This filter has no entry-1096 check and does not look at entry 1308, so
                        // more objects reach arrayList here than in GetProcessorId.
                        if (GetObjectProperty(managementObject, LookupValue(1140)) == null)
                        {
                            continue;
                        }
                        if (!(managementObject[(string)LookupValue(1140)].ToString() != (string)LookupValue(1170)))
                        {
                            continue;
                        }
                        if (AreNotEqual(GetObjectProperty(managementObject, LookupValue(1140)).ToString(), LookupValue(1180)))
                        {
                            AddToList(arrayList, GetObjectProperty(managementObject, LookupValue(1254)).ToString());
                        }
                    }
                }
                finally
                {
                    if (enumerator1 != null)
                    {
                        DisposeResource(enumerator1);
                    }
                }
                // Every qualifying key from the first pass is tried in order, and the first match
                // with a usable entry-1308 value supplies the result.
                ManagementObjectCollection adapters = (ManagementObjectCollection)ExecuteQuery(new ManagementObjectSearcher((string)LookupValue(1336)));
                IEnumerator indexEnumerator = arrayList.GetEnumerator();
                try
                {
                    while (MoveNextEntry(indexEnumerator))
                    {
                        string index = (string)GetEnumeratedItem(indexEnumerator);
                        ManagementObjectCollection.ManagementObjectEnumerator enumerator2 = adapters.GetEnumerator();
                        try
                        {
                            while (MoveNextItem(enumerator2))
                            {
                                ManagementObject managementObject2 = (ManagementObject)GetCurrentObject(enumerator2);
                                if (GetObjectProperty(managementObject2, LookupValue(1406)) == null)
                                {
                                    continue;
                                }
                                if (!AreEqual(managementObject2[(string)LookupValue(1406)].ToString(), index))
                                {
                                    continue;
                                }
                                if (GetObjectProperty(managementObject2, StringTable.StringLookup.GetString(1308)) == null)
                                {
                                    continue;
                                }
                                object objectValue = GetObjectProperty(managementObject2, StringTable.StringLookup.GetString(1308));
                                if (objectValue == null || objectValue.ToString() == string.Empty || objectValue.ToString()[0] == IntToChar(31))
                                {
                                    break;
                                }
                                CachedText05 = (string)TrimText(objectValue.ToString());
                                return CachedText05;
                            }
                        }
                        finally
                        {
                            if (enumerator2 != null)
                            {
                                DisposeResource(enumerator2);
                            }
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = indexEnumerator as IDisposable;
                    if (disposable != null)
                    {
                        DisposeResource(disposable);
                    }
                }
            }
            catch
            {
                // On an exception the cache becomes empty, and the method returns an empty string
                // whether the search failed or found nothing.
                CachedText05 = "";
            }
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetBiosSerial()
        {
            if (!CachedLoaded06)
            {
                try
                {
                    string str = string.Empty;
                    ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(908));
                    ManagementObjectCollection instances = managementClass.GetInstances();
                    ManagementObjectCollection.ManagementObjectEnumerator enumerator = instances.GetEnumerator();
                    try
                    {
                        while (MoveNextItem(enumerator))
                        {
                            ManagementObject managementObject = (ManagementObject)GetCurrentObject(enumerator);
                            // str is always empty at this point because the loop breaks as soon as
                            // it holds text, so each instance gets one attempt.
                            if (AreEqual(str, string.Empty))
                            {
                                try
                                {
                                    // Reads entry 964 through the instance's property collection.
                                    // If the property is missing or its value is null, the
                                    // exception is swallowed and the next instance is tried.
                                    str = GetPropertyValue(GetPropertyData(GetProperties(managementObject), StringTable.StringLookup.GetString(964))).ToString();
                                    if (str.Length != 0)
                                    {
                                        break;
                                    }
                                    // A zero-length value is reset and the loop continues, so the
                                    // first instance with a non-empty value wins.
                                    str = string.Empty;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            DisposeResource(enumerator);
                        }
                    }
                    // Skipped when the query itself throws, so CachedText06 then keeps whatever it
                    // held before.
                    CachedText06 = str;
                }
                catch
                {
                }
                CachedLoaded06 = true;
            }
            // An empty result is normalised to "" before being returned.
            if (AreEqual(CachedText06, string.Empty))
            {
                CachedText06 = "";
            }
            return CachedText06;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetProductUuid()
        {
            if (!CachedLoaded07)
            {
                string str = string.Empty;
                try
                {
                    if (AreEqual(str, string.Empty))
                    {
                        ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(1450));
                        ManagementObjectCollection instances = managementClass.GetInstances();
                        ManagementObjectCollection.ManagementObjectEnumerator enumerator = instances.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                // The as-cast yields null for a non-ManagementObject item. The
                                // following property access then throws, and the empty catch moves
                                // on to the next instance.
                                ManagementObject managementObject = enumerator.Current as ManagementObject;
                                if (AreEqual(str, string.Empty))
                                {
                                    try
                                    {
                                        // Reads entry 1308 from the instance's property
                                        // collection; a missing property or null value throws and
                                        // is ignored.
                                        string text = ((PropertyData)GetPropertyData(GetProperties(managementObject), StringTable.StringLookup.GetString(1308))).Value.ToString();
                                        str = text;
                                        // Breaks on the first non-empty value. A zero-length
                                        // string resets str and the scan continues through later
                                        // instances.
                                        if (GetTextLength(str) != 0)
                                        {
                                            break;
                                        }
                                        str = string.Empty;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (enumerator != null)
                            {
                                DisposeResource(enumerator);
                            }
                        }
                    }
                }
                catch
                {
                }
                CachedText07 = str;
                CachedLoaded07 = true;
            }
            // An empty cached value is normalised to "" before being returned.
            if (AreEqual(CachedText07, string.Empty))
            {
                CachedText07 = "";
            }
            return CachedText07;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMacAddress()
        {
            if (!CachedLoaded08)
            {
                try
                {
                    string text = string.Empty;
                    ManagementClass managementClass = new ManagementClass((string)LookupValue(1492));
                    ManagementObjectCollection instances = (ManagementObjectCollection)GetManagementInstances(managementClass);
                    ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator)GetCollectionEnumerator(instances);
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            ManagementObject managementObject = enumerator.Current as ManagementObject;
                            // The non-empty check runs at the top of each iteration. After a
                            // match, the loop therefore ends on the following MoveNext, or simply
                            // runs out, and never overwrites the first match.
                            if (!AreEqual(text, string.Empty))
                            {
                                break;
                            }
                            try
                            {
                                // An instance qualifies only if entry 1562 is present and true and
                                // entry 1584 is present. A non-boolean value in 1562 makes the
                                // cast throw, which the inner catch swallows.
                                if (GetObjectProperty(managementObject, LookupValue(1562)) != null && (bool)managementObject[StringTable.StringLookup.GetString(1562)] && managementObject[(string)LookupValue(1584)] != null)
                                {
                                    text = managementObject[StringTable.StringLookup.GetString(1584)].ToString();
                                    // Removes every occurrence of the text at entry 1608 from the
                                    // entry-1584 value before it is kept.
                                    text = (string)ReplaceText(text, LookupValue(1608), "");
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            DisposeResource(enumerator);
                        }
                    }
                    // Skipped if the class query throws, in which case CachedText08 is left
                    // unchanged while CachedLoaded08 is still set.
                    CachedText08 = text;
                }
                catch
                {
                }
                CachedLoaded08 = true;
            }
            // An empty cached value is normalised to "" before being returned.
            if (AreEqual(CachedText08, string.Empty))
            {
                CachedText08 = "";
            }
            return CachedText08;
        }
    }
}
