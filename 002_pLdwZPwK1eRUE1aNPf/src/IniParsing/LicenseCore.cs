/*
 * Reads identifiers from WMI management classes and turns them into short text codes. Each Get*
 * method keeps its result in a paired flag and text slot, so the value fixed on the first call
 * stays for the rest of the process. The three Query* methods scan the same management class, each
 * reading a different property, and keep the first non-empty value, returning empty text on any
 * failure. BuildAssembledText and BuildFormattedText each chain four sections, where a cleared
 * flag makes a section derive bytes from the text built so far. Both then append two closing bytes
 * computed over the whole result.
 */
using System;
using dufOQLVV1RChLJ7BUS;
using System.Text;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace pLdwZPwK1eRUE1aNPf
{
    internal sealed partial class LicenseCore
    {

        /// <summary>
        /// Reads a value once per process and holds it in SlotText09, and SlotFlag09 is set even
        /// when the attempt throws, so a failure is never retried. GetNestedSource is tried first,
        /// and WMI is queried only when it gives an empty string. A null from it makes Length
        /// throw, which the outer catch swallows, leaving SlotText09 as it was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetBoardSerial()
        {

            if (!SlotFlag09)
            {
                try
                {
                    string serial = (string)GetNestedSource();

                    if (serial.Length == 0)
                    {
                        serial = string.Empty;

                        ManagementClass managementClass = new ManagementClass((string)BoxInt(1492));

                        ManagementObjectCollection instances = managementClass.GetInstances();

                        // Instances are scanned in the order WMI returns them, and the first one
                        // that passes every check supplies the value.
                        foreach (ManagementObject instance in instances)
                        {
                            if (serial != string.Empty)
                                break;

                            try
                            {
                                // An instance counts only if the first property exists and reads
                                // as true when cast to bool, and the second property is present
                                // with non-empty text. An exception inside one instance, such as a
                                // failed cast, is swallowed and the scan moves on.
                                if (GetManagementItem(instance, BoxInt(1562)) != null)
                                {
                                    if ((bool)GetManagementItem(instance, ByteTransforms.GetString(1562))
                                        && instance[(string)BoxInt(1584)] != null
                                        && GetManagementItem(instance, ByteTransforms.GetString(1584)).ToString().Length > 0)
                                    {
                                        // The value is upper-cased and every occurrence of the
                                        // string at 1608 is removed, so two readings that differ
                                        // only in case or in that substring give the same result.
                                        serial = (string)ToUpperCase(instance[ByteTransforms.GetString(1584)].ToString());
                                        serial = serial.Replace((string)BoxInt(1608), "");
                                    }
                                }
                            }
                            catch { }
                        }

                    }
                    SlotText09 = serial;
                }
                catch
                {
                }
                // Set outside the try, so a thrown exception still marks the slot as done.
                SlotFlag09 = true;
            }

            if (SlotText09 == string.Empty)
                SlotText09 = "";

            return SlotText09;

        }



        /// <summary>
        /// Joins two key-material values with the separator at 990 and caches the result in
        /// SlotText10. As in GetBoardSerial, the flag is set even if the join throws, which leaves
        /// SlotText10 unchanged for the rest of the process.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetComputerUuid()
        {

            if (!SlotFlag10)
            {
                try
                {
                    SlotText10 = (string)ConcatThree(ResolveKeyMaterialL(), ByteTransforms.GetString(990), ResolveKeyMaterialM());
                }
                catch
                {
                }

                SlotFlag10 = true;
            }

            if (SlotText10 == string.Empty)
                SlotText10 = "";

            return SlotText10;

        }



        /// <summary>
        /// Builds a five-slot array with the 990 separator in slots 1 and 3 between the L, M and N
        /// key-material values. With values a, b, c and separator s, for example, it passes a, s,
        /// b, s, c to ConcatStringArray.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetCombinedIdentifier()
        {


            if (!SlotFlag11)
            {
                try
                {
                    var parts = new string[5];

                    parts[0] = (string)ResolveKeyMaterialL();

                    parts[1] = (string)BoxInt(990);

                    parts[2] = (string)ResolveKeyMaterialM();

                    parts[3] = (string)BoxInt(990);

                    parts[4] = (string)ResolveKeyMaterialN();

                    SlotText11 = (string)ConcatStringArray(parts);
                }
                catch
                {
                }

                // Set whether or not the build succeeded, so a failed build leaves SlotText11 at
                // its prior value for good.
                SlotFlag11 = true;
            }

            if (SlotText11 == string.Empty)
                SlotText11 = "";


            return SlotText11;
        }



        /// <summary>
        /// No try is needed here because QueryProcessorId catches its own exceptions and returns
        /// text in every case, so the cache holds a string after the first call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetCachedProcessorId()
        {

            if (!SlotFlag12)
            {
                SlotText12 = QueryProcessorId();

                SlotFlag12 = true;
            }

            return SlotText12;

        }



        /// <summary>
        /// Scans instances of the class at 860 for the property at 1614 and returns its first
        /// non-empty value as text. QueryMacAddress and QueryDiskSerial read the same class. A
        /// failure inside one instance is skipped, and a failure creating or enumerating the class
        /// returns empty text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string QueryProcessorId()
        {

            try
            {
                string id = string.Empty;

                ManagementClass managementClass = new ManagementClass((string)BoxInt(860));

                ManagementObjectCollection moc = (ManagementObjectCollection)GetManagementInstances(managementClass);

                foreach (ManagementObject mo in moc)
                {
                    try
                    {
                        if (mo.Properties[(string)BoxInt(1614)] != null)
                        {
                            // The id == string.Empty test keeps an earlier hit from being
                            // overwritten, although the break below already ends the loop on the
                            // first non-empty value.
                            if (GetPropertyValue(GetPropertyDataByName(mo.Properties, BoxInt(1614))) != null && id == string.Empty)
                            {
                                id = mo.Properties[(string)BoxInt(1614)].Value.ToString();
                                if (id.Length != 0)
                                    break;
                                // An empty value does not stop the scan, so the next instance
                                // still gets a chance to supply one.
                                id = string.Empty;
                            }
                        }
                    }
                    catch
                    {
                    }
                }


                if (id == string.Empty)
                    id = "";

                return id;
            }
            catch
            {
                return "";
            }

        }



        /// <summary>
        /// Caches the ResolveKeyMaterialO result in SlotText13. There is no try, so an exception
        /// from that call propagates and leaves SlotFlag13 false, and the next call tries again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetCachedDiskSerial()
        {

            if (!SlotFlag13)
            {
                SlotText13 = (string)ResolveKeyMaterialO();

                SlotFlag13 = true;
            }

            return SlotText13;

        }



        /// <summary>
        /// Uses the same scan as QueryProcessorId over the class at 860 but reads the property at
        /// 776. It checks both the property and its Value for null before converting, so an
        /// instance with a null Value is simply skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string QueryMacAddress()
        {

            try
            {
                string id = string.Empty;

                ManagementClass managementClass = new ManagementClass((string)BoxInt(860));

                ManagementObjectCollection moc = (ManagementObjectCollection)GetManagementInstances(managementClass);

                foreach (ManagementObject mo in moc)
                {
                    try
                    {
                        if (id == string.Empty)
                        {
                            if (mo.Properties[(string)BoxInt(776)] != null && mo.Properties[(string)BoxInt(776)].Value != null)
                            {
                                id = GetPropertyValue(GetPropertyDataByName(mo.Properties, ByteTransforms.GetString(776))).ToString();
                                if (id.Length != 0)
                                    break;
                                id = string.Empty;
                            }
                        }
                    }
                    catch
                    {
                    }
                }


                if (id == string.Empty)
                    id = "";

                return id;
            }
            catch
            {
                return "";
            }

        }



        /// <summary>
        /// Follows the same caching rule as GetCachedDiskSerial, using ResolveKeyMaterialP. A throw
        /// leaves SlotFlag14 false, so the next call retries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetCachedMacAddress()
        {

            if (!SlotFlag14)
            {
                SlotText14 = (string)ResolveKeyMaterialP();

                SlotFlag14 = true;
            }

            return SlotText14;

        }



        /// <summary>
        /// Reads the property at 1308 from the class at 860, looking it up through
        /// GetPropertyDataByName three times per instance. An instance where that lookup gives null
        /// or a null value is skipped, and the first non-empty text wins.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string QueryDiskSerial()
        {

            try
            {
                string id = string.Empty;

                ManagementClass managementClass = new ManagementClass((string)BoxInt(860));

                ManagementObjectCollection moc = (ManagementObjectCollection)GetManagementInstances(managementClass);

                foreach (ManagementObject mo in moc)
                {
                    try
                    {
                        if (id == string.Empty)
                        {
                            if (GetPropertyDataByName(mo.Properties, BoxInt(1308)) != null
                                && GetPropertyValue(GetPropertyDataByName(mo.Properties, ByteTransforms.GetString(1308))) != null)
                            {
                                id = GetPropertyValue(GetPropertyDataByName(mo.Properties, BoxInt(1308))).ToString();
                                if (id.Length != 0)
                                    break;
                                id = string.Empty;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (id == string.Empty)
                    id = "";

                return id;
            }
            catch
            {
                return "";
            }

        }


        /// <summary>
        /// Builds a code from four sections in fixed order, each appending two bytes formatted with
        /// the format at 996, with a 990 separator after the second byte. An included section reads
        /// bytes 3 and 11 of its item after encoding and ParseBytes. A skipped first section starts
        /// from the text at 1004. Later skipped sections read other positions from the text built
        /// so far, so each fallback depends on every earlier section. Nothing is caught, so an
        /// array shorter than the index used throws IndexOutOfRangeException to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string BuildAssembledText(bool includePrimary, bool includeDefault, bool includeCached, bool includeRoot)
        {
            string text = "";
            // Sets a process-wide static: RSA key containers created after this line use the
            // machine key store rather than the current user's profile.
            RSACryptoServiceProvider.UseMachineKeyStore = true;

            if (includePrimary)
            {
                // Indices 3 and 11 need at least 12 bytes from ParseBytes. For example, if
                // ParseBytes kept the length of its UTF-16 input, the item would need at least 6
                // characters, since Encoding.Unicode gives 2 bytes per character.
                byte[] primaryBytes = (byte[])ParseBytes(GetEncodedBytes(Encoding.Unicode, GetPrimaryItem()));
                text = (string)ConcatStrings(text, primaryBytes[3].ToString((string)BoxInt(996)));
                text = (string)ConcatThree(text, primaryBytes[11].ToString((string)BoxInt(996)), ByteTransforms.GetString(990));
            }
            else
            {
                // A skipped first section replaces text with a fixed string rather than appending
                // to it, and adds no separator.
                text = (string)BoxInt(1004);
            }

            if (includeDefault)
            {
                byte[] defaultBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), GetDefaultItem()));
                text = (string)ConcatStrings(text, defaultBytes[3].ToString((string)BoxInt(996)));
                text = (string)ConcatThree(text, defaultBytes[11].ToString((string)BoxInt(996)), BoxInt(990));
            }
            else
            {
                // Unlike the other fallbacks in this method, this one runs the text through
                // ByteTransforms.Transform and reads positions 15 and 7. The text so far must
                // therefore yield at least 16 bytes.
                byte[] textBytes = ByteTransforms.Transform((byte[])GetEncodedBytes(Encoding.Unicode, text));
                text += textBytes[15].ToString(ByteTransforms.GetString(996));
                text = string.Concat(text, textBytes[7].ToString((string)BoxInt(996)), ByteTransforms.GetString(990));
            }

            if (includeCached)
            {
                byte[] cachedBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), GetCachedItem()));
                text = (string)ConcatStrings(text, cachedBytes[3].ToString((string)BoxInt(996)));
                text = (string)ConcatThree(text, cachedBytes[11].ToString((string)BoxInt(996)), BoxInt(990));
            }
            else
            {
                // Re-encodes the text including everything the earlier sections added, so the
                // bytes at positions 2 and 14 change whenever an earlier section changes.
                byte[] textBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, textBytes[2].ToString((string)BoxInt(996)));
                text = string.Concat(text, textBytes[14].ToString((string)BoxInt(996)), (string)BoxInt(990));
            }

            if (includeRoot)
            {
                byte[] rootBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes((string)GetRootItem()));
                text = (string)ConcatStrings(text, rootBytes[3].ToString((string)BoxInt(996)));
                text = string.Concat(text, rootBytes[11].ToString((string)BoxInt(996)), (string)BoxInt(990));
            }
            else
            {
                // Reads positions 1 and 9, the same pair the closing step uses, but over the
                // shorter text that does not yet contain this section.
                byte[] textBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, textBytes[1].ToString((string)BoxInt(996)));
                text = (string)ConcatThree(text, textBytes[9].ToString(ByteTransforms.GetString(996)), BoxInt(990));
            }

            // The closing pair is followed by no separator, so the result ends in two formatted
            // bytes rather than the 990 string.
            byte[] finalBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes(text));
            text = (string)ConcatStrings(text, finalBytes[1].ToString((string)BoxInt(996)));
            text = (string)ConcatStrings(text, finalBytes[9].ToString((string)BoxInt(996)));
            return text;
        }

        /// <summary>
        /// Same layout as BuildAssembledText, but the first section uses the IP adapter's MAC
        /// address with TransformBytes, and the third fallback uses TransformBytes instead of
        /// ParseBytes, so equal flags still give different text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string BuildFormattedText(bool includeMacAddress, bool includeDefault, bool includeCached, bool includeNext)
        {
            string text = "";
            // This static setting affects the whole process, as in BuildAssembledText.
            RSACryptoServiceProvider.UseMachineKeyStore = true;

            if (includeMacAddress)
            {
                // Positions 3 and 11 are read from the transformed array, so it must hold at least
                // 12 bytes. Every other included item in the two builders goes through ParseBytes
                // instead.
                byte[] macAddressBytes = ByteTransforms.Transform((byte[])GetEncodedBytes(GetUnicodeEncoding(), GetIpAdapterMacAddress()));
                text += macAddressBytes[3].ToString((string)BoxInt(996));
                text = (string)ConcatThree(text, macAddressBytes[11].ToString((string)BoxInt(996)), ByteTransforms.GetString(990));
            }
            else
            {
                // As in BuildAssembledText, a skipped first section starts from the text at 1004,
                // so both methods begin from the same text when this flag is false.
                text = (string)BoxInt(1004);
            }

            if (includeDefault)
            {
                byte[] defaultBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes((string)GetDefaultItem()));
                text = (string)ConcatStrings(text, defaultBytes[3].ToString((string)BoxInt(996)));
                text = (string)ConcatThree(text, defaultBytes[11].ToString((string)BoxInt(996)), BoxInt(990));
            }
            else
            {
                // This fallback matches the second fallback of BuildAssembledText, using Transform
                // and positions 15 and 7.
                byte[] textBytes = ByteTransforms.Transform((byte[])GetEncodedBytes(GetUnicodeEncoding(), text));
                text += textBytes[15].ToString((string)BoxInt(996));
                text = string.Concat(text, textBytes[7].ToString((string)BoxInt(996)), ByteTransforms.GetString(990));
            }

            if (includeCached)
            {
                byte[] cachedBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), GetCachedItem()));
                text = (string)ConcatStrings(text, cachedBytes[3].ToString((string)BoxInt(996)));
                text = (string)ConcatThree(text, cachedBytes[11].ToString((string)BoxInt(996)), BoxInt(990));
            }
            else
            {
                // Here the third fallback uses TransformBytes, where BuildAssembledText uses
                // ParseBytes, so keep the two methods apart when editing.
                byte[] textBytes = ByteTransforms.Transform((byte[])GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, textBytes[2].ToString((string)BoxInt(996)));
                text = (string)ConcatThree(text, textBytes[14].ToString(ByteTransforms.GetString(996)), BoxInt(990));
            }

            if (includeNext)
            {
                // GetNextItem takes the slot that GetRootItem holds in BuildAssembledText, and the
                // byte positions and separator are the same.
                byte[] nextBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes((string)GetNextItem()));
                text = (string)ConcatStrings(text, nextBytes[3].ToString(ByteTransforms.GetString(996)));
                text = (string)ConcatThree(text, nextBytes[11].ToString(ByteTransforms.GetString(996)), ByteTransforms.GetString(990));
            }
            else
            {
                // Matches the fourth fallback of BuildAssembledText, reading positions 1 and 9 of
                // the text built so far.
                byte[] textBytes = (byte[])ParseBytes(GetEncodedBytes(GetUnicodeEncoding(), text));
                text = (string)ConcatStrings(text, textBytes[1].ToString(ByteTransforms.GetString(996)));
                text = string.Concat(text, textBytes[9].ToString((string)BoxInt(996)), (string)BoxInt(990));
            }

            // As in BuildAssembledText, the closing bytes cover the full text, so any change to
            // a section changes them too.
            byte[] finalBytes = (byte[])ParseBytes(((Encoding)GetUnicodeEncoding()).GetBytes(text));
            text += finalBytes[1].ToString((string)BoxInt(996));
            text = (string)ConcatStrings(text, finalBytes[9].ToString(ByteTransforms.GetString(996)));
            return text;
        }
    }
}
