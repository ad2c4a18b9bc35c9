namespace App.Reporting
{
    using System;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text;

    internal sealed partial class CsvSupport
    {
        /// <summary>
        /// Queries run only once per process; the flag is set before the query, so even a failed or
        /// empty read is cached and never retried.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadFirstManagementValue()
        {
            if (CachedLoaded01)
            {
                return CachedText01;
            }

            // Set before the try, so an exception still leaves the cache marked as loaded, with an
            // empty value.
            CachedLoaded01 = true;
            try
            {
                string value = string.Empty;
                ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(1018));
                ManagementObjectCollection instances = (ManagementObjectCollection)GetManagementInstances(managementClass);
                using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator)GetCollectionEnumerator(instances))
                {
                    while (MoveNextItem(enumerator))
                    {
                        ManagementObject current = (ManagementObject)GetCurrentObject(enumerator);
                        try
                        {
                            // Once a value is accepted the loop breaks, so only the first instance
                            // that passes every filter is used.
                            if (AreEqual(value, string.Empty))
                            {
                                if (((PropertyDataCollection)GetProperties(current))[StringTable.StringLookup.GetString(1052)] == null
                                    || GetPropertyValue(GetPropertyData(GetProperties(current), LookupValue(1052))) == null)
                                {
                                    // Instances that lack the property, or hold null in it, are
                                    // skipped, not rejected outright.
                                    continue;
                                }

                                value = GetPropertyValue(((PropertyDataCollection)GetProperties(current))[StringTable.StringLookup.GetString(1052)]).ToString();
                                // Any later filter can clear the value, so one instance may first
                                // set it and then lose it again.
                                if (GetTextLength(value) > 0 && value.IndexOf((string)LookupValue(1078)) >= 0)
                                {
                                    value = "";
                                }

                                // The comparison is made on upper-cased text, so it ignores case.
                                if (((PropertyDataCollection)GetProperties(current))[(string)LookupValue(1096)] != null
                                    && GetPropertyValue(GetPropertyData(GetProperties(current), LookupValue(1096))) != null
                                    && ((string)ToUpperText(GetPropertyValue(((PropertyDataCollection)GetProperties(current))[(string)LookupValue(1096)]).ToString())).IndexOf(StringTable.StringLookup.GetString(1118)) >= 0)
                                {
                                    value = "";
                                }

                                // Both comparisons on this property are exact and case-sensitive.
                                if (GetPropertyData(current.Properties, LookupValue(1140)) != null
                                    && ((PropertyData)GetPropertyData(GetProperties(current), StringTable.StringLookup.GetString(1140))).Value != null)
                                {
                                    if (((PropertyData)GetPropertyData(GetProperties(current), LookupValue(1140))).Value.ToString() == (string)LookupValue(1170))
                                    {
                                        value = "";
                                    }

                                    if (GetPropertyValue(((PropertyDataCollection)GetProperties(current))[(string)LookupValue(1140)]).ToString() == (string)LookupValue(1180))
                                    {
                                        value = "";
                                    }
                                }

                                // A cleared value keeps the search going with the next instance; a
                                // non-empty one ends it.
                                if (value.Length == 0)
                                {
                                    value = string.Empty;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                if (value == string.Empty)
                {
                    value = "";
                }

                // Keeps only the part after the last backslash; for example "A\B\C" becomes "C",
                // and text without a backslash stays as it is.
                CachedText01 = value;
                if (GetTextLength(CachedText01) > 0)
                {
                    string[] parts = (string[])SplitText(CachedText01, new char[] { '\\' });
                    CachedText01 = parts[parts.Length - 1];
                }
            }
            catch
            {
                // Any failure in the query yields an empty string, which is also cached.
                CachedText01 = "";
            }

            return CachedText01;
        }

        /// <summary>
        /// Same as ReadFirstManagementValue but without the upper-case check on the second
        /// property, and with explicit disposal of the enumerator in place of a using block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadSecondManagementValue()
        {
            if (CachedLoaded02)
            {
                return CachedText02;
            }

            // Marked before querying, so failures are cached as empty too.
            CachedLoaded02 = true;
            try
            {
                string value = string.Empty;
                ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(1018));
                ManagementObjectCollection instances = (ManagementObjectCollection)GetManagementInstances(managementClass);
                ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator)GetCollectionEnumerator(instances);
                try
                {
                    while (MoveNextItem(enumerator))
                    {
                        ManagementObject current = (ManagementObject)enumerator.Current;
                        try
                        {
                            if (AreEqual(value, string.Empty))
                            {
                                if (GetPropertyData(GetProperties(current), LookupValue(1052)) == null
                                    || ((PropertyData)GetPropertyData(current.Properties, StringTable.StringLookup.GetString(1052))).Value == null)
                                {
                                    continue;
                                }

                                value = GetPropertyValue(((PropertyDataCollection)GetProperties(current))[(string)LookupValue(1052)]).ToString();
                                if (value.Length > 0 && value.IndexOf((string)LookupValue(1078)) >= 0)
                                {
                                    value = "";
                                }

                                if (GetPropertyData(GetProperties(current), StringTable.StringLookup.GetString(1140)) != null
                                    && GetPropertyValue(GetPropertyData(GetProperties(current), LookupValue(1140))) != null)
                                {
                                    if (AreEqual(((PropertyDataCollection)GetProperties(current))[(string)LookupValue(1140)].Value.ToString(), LookupValue(1170)))
                                    {
                                        value = "";
                                    }

                                    if (AreEqual(GetPropertyValue(GetPropertyData(GetProperties(current), LookupValue(1140))).ToString(), StringTable.StringLookup.GetString(1180)))
                                    {
                                        value = "";
                                    }
                                }

                                if (value.Length == 0)
                                {
                                    value = string.Empty;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    // Mirrors what a using block does, so the enumerator is released even when the
                    // loop throws.
                    if (enumerator != null)
                    {
                        DisposeResource(enumerator);
                    }
                }

                if (AreEqual(value, string.Empty))
                {
                    value = "";
                }

                CachedText02 = value;
                if (GetTextLength(CachedText02) > 0)
                {
                    string[] parts = (string[])SplitText(CachedText02, new char[] { '\\' });
                    // Takes the last backslash-separated segment; Split always returns at least
                    // one element, so the index is valid.
                    CachedText02 = parts[parts.Length - 1];
                }
            }
            catch
            {
                CachedText02 = "";
            }

            return CachedText02;
        }
    }
}
