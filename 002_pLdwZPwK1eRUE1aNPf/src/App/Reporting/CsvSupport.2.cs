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
        /// Builds one text from four optional sources; each flag either hashes its source or, when
        /// off, derives two bytes from the text built so far, so the result depends on both the
        /// flags and the order of the steps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ComposeProtectedText(bool includePrimary, bool includeDefault, bool includeCached, bool includeRoot)
        {
            string text = "";
            // Makes RSA key containers use the machine store for the whole process, not only this
            // call, since the setting is static.
            RSACryptoServiceProvider.UseMachineKeyStore = true;

            if (includePrimary)
            {
                // Reads fixed positions 3 and 11, so the byte array from ParseBytes must have at
                // least 12 entries or this throws IndexOutOfRangeException.
                byte[] primaryBytes = (byte[])ParseBytes(GetEncodedBytes(Encoding.Unicode, GetPrimaryItem()));
                text = (string)ConcatStrings(text, primaryBytes[3].ToString((string)LookupValue(996)));
                text = (string)ConcatThree(text, primaryBytes[11].ToString((string)LookupValue(996)), StringTable.StringLookup.GetString(990));
            }
            else
            {
                // When the first source is off, the text starts from a table value instead of the
                // empty string, so later fallback steps never hash an empty text.
                text = (string)LookupValue(1004);
            }

            if (includeDefault)
            {
                byte[] defaultBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), GetDefaultItem()));
                text = (string)ConcatStrings(text, defaultBytes[3].ToString((string)LookupValue(996)));
                text = (string)ConcatThree(text, defaultBytes[11].ToString((string)LookupValue(996)), LookupValue(990));
            }
            else
            {
                // This fallback reads index 15, so the transformed bytes must have at least 16
                // entries.
                byte[] textBytes = StringTable.StringLookup.TransformBytes((byte[])GetEncodedBytes(Encoding.Unicode, text));
                // Mixes += and ConcatStrings; both append, so the order of the appended pieces is
                // what counts.
                text += textBytes[15].ToString(StringTable.StringLookup.GetString(996));
                text = string.Concat(text, textBytes[7].ToString((string)LookupValue(996)), StringTable.StringLookup.GetString(990));
            }

            if (includeCached)
            {
                byte[] cachedBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), GetCachedItem()));
                text = (string)ConcatStrings(text, cachedBytes[3].ToString((string)LookupValue(996)));
                text = (string)ConcatThree(text, cachedBytes[11].ToString((string)LookupValue(996)), LookupValue(990));
            }
            else
            {
                // Hashes the text accumulated so far, so changing any earlier step changes every
                // later fallback byte.
                byte[] textBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, textBytes[2].ToString((string)LookupValue(996)));
                text = string.Concat(text, textBytes[14].ToString((string)LookupValue(996)), (string)LookupValue(990));
            }

            if (includeRoot)
            {
                byte[] rootBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes((string)GetRootItem()));
                text = (string)ConcatStrings(text, rootBytes[3].ToString((string)LookupValue(996)));
                text = string.Concat(text, rootBytes[11].ToString((string)LookupValue(996)), (string)LookupValue(990));
            }
            else
            {
                byte[] textBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, textBytes[1].ToString((string)LookupValue(996)));
                text = (string)ConcatThree(text, textBytes[9].ToString(StringTable.StringLookup.GetString(996)), LookupValue(990));
            }

            // The closing two bytes are taken from the whole text, so they depend on every section
            // before them.
            byte[] finalBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes(text));
            text = (string)ConcatStrings(text, finalBytes[1].ToString((string)LookupValue(996)));
            // The final pair gets no separator, unlike the four sections above.
            text = (string)ConcatStrings(text, finalBytes[9].ToString((string)LookupValue(996)));
            return text;
        }

        /// <summary>
        /// Same layout as ComposeProtectedText, but the first section uses the BIOS serial with
        /// TransformBytes, and the third fallback uses TransformBytes instead of ParseBytes, so
        /// equal flags still give different text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ComposeSecondaryText(bool includeBios, bool includeDefault, bool includeCached, bool includeNext)
        {
            string text = "";
            // This static setting affects the whole process, as in ComposeProtectedText.
            RSACryptoServiceProvider.UseMachineKeyStore = true;

            if (includeBios)
            {
                // TransformBytes must return at least 12 bytes for indexes 3 and 11.
                byte[] biosBytes = StringTable.StringLookup.TransformBytes((byte[])GetEncodedBytes(GetUnicodeEncoding(), GetBiosSerial()));
                text += biosBytes[3].ToString((string)LookupValue(996));
                text = (string)ConcatThree(text, biosBytes[11].ToString((string)LookupValue(996)), StringTable.StringLookup.GetString(990));
            }
            else
            {
                text = (string)LookupValue(1004);
            }

            if (includeDefault)
            {
                byte[] defaultBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes((string)GetDefaultItem()));
                text = (string)ConcatStrings(text, defaultBytes[3].ToString((string)LookupValue(996)));
                text = (string)ConcatThree(text, defaultBytes[11].ToString((string)LookupValue(996)), LookupValue(990));
            }
            else
            {
                // The result has to keep at least 16 bytes for index 15.
                byte[] textBytes = StringTable.StringLookup.TransformBytes((byte[])GetEncodedBytes(GetUnicodeEncoding(), text));
                text += textBytes[15].ToString((string)LookupValue(996));
                text = string.Concat(text, textBytes[7].ToString((string)LookupValue(996)), StringTable.StringLookup.GetString(990));
            }

            if (includeCached)
            {
                byte[] cachedBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), GetCachedItem()));
                text = (string)ConcatStrings(text, cachedBytes[3].ToString((string)LookupValue(996)));
                text = (string)ConcatThree(text, cachedBytes[11].ToString((string)LookupValue(996)), LookupValue(990));
            }
            else
            {
                // Here the third fallback uses TransformBytes, where ComposeProtectedText uses
                // ParseBytes, so keep the two methods apart when editing.
                byte[] textBytes = StringTable.StringLookup.TransformBytes((byte[])GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, textBytes[2].ToString((string)LookupValue(996)));
                text = (string)ConcatThree(text, textBytes[14].ToString(StringTable.StringLookup.GetString(996)), LookupValue(990));
            }

            if (includeNext)
            {
                byte[] nextBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes((string)GetNextItem()));
                text = (string)ConcatStrings(text, nextBytes[3].ToString(StringTable.StringLookup.GetString(996)));
                text = (string)ConcatThree(text, nextBytes[11].ToString(StringTable.StringLookup.GetString(996)), StringTable.StringLookup.GetString(990));
            }
            else
            {
                byte[] textBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, textBytes[1].ToString(StringTable.StringLookup.GetString(996)));
                text = string.Concat(text, textBytes[9].ToString((string)LookupValue(996)), (string)LookupValue(990));
            }

            // As in ComposeProtectedText, the closing bytes cover the full text, so any change to
            // a section changes them too.
            byte[] finalBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes(text));
            text += finalBytes[1].ToString((string)LookupValue(996));
            text = (string)ConcatStrings(text, finalBytes[9].ToString(StringTable.StringLookup.GetString(996)));
            return text;
        }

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
