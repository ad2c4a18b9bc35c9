using System;
using System.Text;
using System.Management;

namespace IniParsing
{
    internal sealed partial class LicenseCore
    {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetBoardSerial2()
        {

            // Board serial is cached in SlotText09 behind SlotFlag09; later calls return the
            // stored value without querying again.
            if (!SlotFlag09)
            {
                try
                {
                    // Each lookup runs once per process: the flag is set after the first attempt
                    // even when the query throws, so a failed lookup is not retried and the slot
                    // keeps whatever it held before.
                    string s = (string)GetNestedSource();

                    // A non-empty value from GetNestedSource wins and the management query is
                    // skipped entirely.
                    if (s.Length == 0)
                    {
                        s = string.Empty;

                        ManagementClass mc = new ManagementClass((string)BoxInt(1492));

                        ManagementObjectCollection m = mc.GetInstances();

                        foreach (ManagementObject mo in m)
                        {
                            // Stops at the first instance that produced a non-empty serial, so
                            // with several instances the result depends on enumeration order.
                            if (s != string.Empty)
                                break;

                            // A failure on one instance is swallowed so the remaining instances
                            // are still tried.
                            try
                            {
                                if (GetManagementItem(mo, BoxInt(1562)) != null)
                                {
                                    // The property read at 1562 is cast to bool and must be true
                                    // before the serial property is taken; a non-bool value throws
                                    // and is caught for that instance only.
                                    if ((bool)GetManagementItem(mo, ByteTransforms.GetString(1562))
                                        && mo[(string)BoxInt(1584)] != null
                                        && GetManagementItem(mo, ByteTransforms.GetString(1584)).ToString().Length > 0)
                                    {
                                        // The serial is upper-cased and the string at 1608
                                        // removed, so formatting differences in the same serial
                                        // give one value.
                                        s = (string)ToUpperCase(mo[ByteTransforms.GetString(1584)].ToString());
                                        s = s.Replace((string)BoxInt(1608), "");
                                    }
                                }
                            }
                            catch { }
                        }

                    }
                    SlotText09 = s;
                }
                catch
                {
                }
                // Set outside the try so an exception still marks the slot as done.
                SlotFlag09 = true;
            }

            if (SlotText09 == string.Empty)
                SlotText09 = "";

            return SlotText09;

        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetComputerUuid()
        {

            if (!SlotFlag10)
            {
                try
                {
                    // ResolveKeyMaterialL and ResolveKeyMaterialM joined by the separator at 990;
                    // if either throws, SlotText10 stays as it was.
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



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetCombinedIdentifier()
        {


            if (!Meha7IvnNi)
            {
                try
                {
                    // Five parts in fixed order: L, separator, M, separator, N. Reordering changes
                    // the combined identifier and any licence tied to it.
                    var c = new string[5];

                    c[0] = (string)ResolveKeyMaterialL();

                    c[1] = (string)BoxInt(990);

                    c[2] = (string)ResolveKeyMaterialM();

                    c[3] = (string)BoxInt(990);

                    c[4] = (string)ResolveKeyMaterialN();

                    psfaps6Dvx = (string)ConcatStringArray(c);
                }
                catch
                {
                }

                Meha7IvnNi = true;
            }

            if (psfaps6Dvx == string.Empty)
                psfaps6Dvx = "";


            return psfaps6Dvx;
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetCachedProcessorId()
        {

            if (!EimaOa4NyO)
            {
                // QueryProcessorId never throws and returns "" on failure, so an empty result is
                // cached and not retried.
                SlotText12 = QueryProcessorId();

                EimaOa4NyO = true;
            }

            return SlotText12;

        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string QueryProcessorId()
        {

            try
            {
                string id = string.Empty;

                // The same management class (860) is queried by the processor, MAC and disk
                // lookups; only the property key differs (1614, 776, 1308).
                ManagementClass mo = new ManagementClass((string)BoxInt(860));

                ManagementObjectCollection moc = (ManagementObjectCollection)GetManagementInstances(mo);

                foreach (ManagementObject mo_1 in moc)
                {
                    try
                    {
                        if (mo_1.Properties[(string)BoxInt(1614)] != null)
                        {
                            // Only the first instance with a non-null, non-empty value is used; an
                            // empty value resets id and the loop continues.
                            if (GetPropertyValue(GetPropertyDataByName(mo_1.Properties, BoxInt(1614))) != null && id == string.Empty)
                            {
                                id = mo_1.Properties[(string)BoxInt(1614)].Value.ToString();
                                if (id.Length != 0)
                                    break;
                                // Restores the exact empty marker so the `id == string.Empty`
                                // guard keeps accepting later instances.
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
                // Any failure creating the class or enumerating instances yields "", never null.
                return "";
            }

        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetCachedDiskSerial()
        {

            if (!SlotFlag13)
            {
                // Disk serial comes from ResolveKeyMaterialO and is cached with SlotFlag13; an
                // exception there propagates and leaves the flag unset, so the next call tries
                // again.
                SlotText13 = (string)ResolveKeyMaterialO();

                SlotFlag13 = true;
            }

            return SlotText13;

        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string QueryMacAddress()
        {

            try
            {
                string id = string.Empty;

                ManagementClass mo = new ManagementClass((string)BoxInt(860));

                ManagementObjectCollection moc = (ManagementObjectCollection)GetManagementInstances(mo);

                foreach (ManagementObject mo_1 in moc)
                {
                    try
                    {
                        // Once a value is found, remaining instances are skipped by this check as
                        // well as by the break.
                        if (id == string.Empty)
                        {
                            if (mo_1.Properties[(string)BoxInt(776)] != null && mo_1.Properties[(string)BoxInt(776)].Value != null)
                            {
                                id = GetPropertyValue(GetPropertyDataByName(mo_1.Properties, ByteTransforms.GetString(776))).ToString();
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



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetCachedMacAddress()
        {

            if (!SlotFlag14)
            {
                // MAC address comes from ResolveKeyMaterialP; like the disk serial, a throw leaves
                // SlotFlag14 unset so the lookup is retried on the next call.
                SlotText14 = (string)ResolveKeyMaterialP();

                SlotFlag14 = true;
            }

            return SlotText14;

        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string QueryDiskSerial()
        {

            try
            {
                string id = string.Empty;

                ManagementClass mo = new ManagementClass((string)BoxInt(860));

                ManagementObjectCollection moc = (ManagementObjectCollection)GetManagementInstances(mo);

                foreach (ManagementObject mo_1 in moc)
                {
                    try
                    {
                        if (id == string.Empty)
                        {
                            // Both the property and its value must be non-null before ToString is
                            // called on the value.
                            if (GetPropertyDataByName(mo_1.Properties, BoxInt(1308)) != null
                                && GetPropertyValue(GetPropertyDataByName(mo_1.Properties, ByteTransforms.GetString(1308))) != null)
                            {
                                id = GetPropertyValue(GetPropertyDataByName(mo_1.Properties, BoxInt(1308))).ToString();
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

    }
}
