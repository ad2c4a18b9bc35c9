/*
 * Derives short hexless-looking "segments" from machine values and builds a cached, dash-grouped
 * host key from them. CollectSegments runs at most once per process: it turns each value into a
 * two-byte segment and stores the results in the static fields DriveSerialSuffix, ExpectedSuffix,
 * AllowedSegments and KnownSegments. Each segment comes from bytes 3 and 11 of TransformBytes
 * applied to the value's UTF-16 bytes, formatted with LookupString(996) and upper-cased. Values
 * come from helper calls and from WMI queries through System.Management. BuildHostKey separately
 * hashes assembled text and caches a 20-character key split into five groups. The static
 * constructor resets all of this state before either method runs.
 */
using System;
using System.Collections;
using System.Management;
using System.Runtime.CompilerServices;
using System.Text;
using dufOQLVV1RChLJ7BUS;

namespace pLdwZPwK1eRUE1aNPf
{
  internal sealed partial class LicenseCore
  {
    internal partial class CipherState
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void CollectSegments()
      {
        // The flag is static and set before any work, so every later call returns at once, even
        // after a partial failure. The lists are filled only by the first call.
        if (attemptedInit)
          return;
        attemptedInit = true;
        // The two suffixes below sit outside any try. If the transform gives fewer than 12 bytes,
        // indexing byte 11 throws to the caller, and the flag is already set.
        byte[] driveSerialBytes = (byte[]) TransformBytes(((Encoding) GetUnicodeEncoding()).GetBytes((string) GetDriveSerialValue()));
        DriveSerialSuffix = driveSerialBytes[3].ToString((string) LookupString(996));
        DriveSerialSuffix = (string) ConcatStrings(DriveSerialSuffix, driveSerialBytes[11].ToString((string) LookupString(996)));
        DriveSerialSuffix = (string) ToUpperText(DriveSerialSuffix);
        byte[] combinedBytes = (byte[]) TransformBytes(EncodeString(GetUnicodeEncoding(), GetCombinedIdentifierValue()));
        ExpectedSuffix = combinedBytes[3].ToString((string) LookupString(996));
        ExpectedSuffix = (string) ConcatStrings(ExpectedSuffix, combinedBytes[11].ToString((string) LookupString(996)));
        ExpectedSuffix = ExpectedSuffix.ToUpper();
        try
        {
          // In this block, a null address, an address whose length is not 12, or one equal to
          // LookupString(1710) adds nothing. Any exception is swallowed.
          string adapterAddress = LicenseCore.NestedSource.GetFirstAdapterAddress();
          if (adapterAddress != null && GetStringLength(adapterAddress) == 12 && StringNotEquals(adapterAddress, LookupString(1710)))
          {
            byte[] addressBytes = (byte[]) TransformBytes(Encoding.Unicode.GetBytes(adapterAddress));
            string segment = addressBytes[3].ToString(ByteTransforms.GetString(996));
            segment += addressBytes[11].ToString((string) LookupString(996));
            segment = (string) ToUpperText(segment);
            // The Contains check keeps each list free of duplicate segments even when several
            // sources give the same bytes.
            if (!AllowedSegments.Contains(segment))
              AllowedSegments.Add(segment);
          }
        }
        catch
        {
        }
        try
        {
          // Enumerates all instances of the WMI class named by LookupString(1492). Values from
          // this class go into AllowedSegments, as the adapter address above does.
          ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator) GetManagementEnumerator(new ManagementClass((string) LookupString(1492)).GetInstances());
          try
          {
            while (MoveNextManagement(enumerator))
            {
              ManagementObject current = (ManagementObject) enumerator.Current;
              // This per-object try lets one failing instance be skipped without ending the
              // enumeration.
              try
              {
                if (GetManagementProperty(current, LookupString(1584)) != null)
                {
                  // The property is upper-cased and every LookupString(1608) is removed before the
                  // length test. A value of 12 characters before removal can therefore fail.
                  string serial = (string) ReplaceText(current[(string) LookupString(1584)].ToString().ToUpper(), LookupString(1608), "");
                  // Uses the same 12-character filter and the same excluded value,
                  // LookupString(1710), as the adapter address above.
                  if (GetStringLength(serial) == 12 && serial != ByteTransforms.GetString(1710))
                  {
                    byte[] serialBytes = (byte[]) TransformBytes(EncodeString(GetUnicodeEncoding(), serial));
                    string segment = serialBytes[3].ToString((string) LookupString(996));
                    segment += serialBytes[11].ToString((string) LookupString(996));
                    segment = (string) ToUpperText(segment);
                    if (!ListContains(AllowedSegments, segment))
                      AddToList(AllowedSegments, segment);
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
            // The finally block disposes the enumerator even if MoveNextManagement or the loop
            // body throws.
            if (enumerator != null)
              DisposeObject(enumerator);
          }
        }
        catch
        {
        }
        // The three adapter address values share this try. If an earlier lookup throws, the
        // later ones and both adapter queries are skipped.
        try
        {
          // The three values from GetSubnetMacAddress, GetFirstAdapterAddressValue and
          // GetIpAdapterMacAddress feed KnownSegments rather than AllowedSegments. The two lists
          // are filled from separate sources.
          byte[] subnetMacBytes = ByteTransforms.Transform((byte[]) EncodeString(Encoding.Unicode, LicenseCore.GetSubnetMacAddress()));
          string subnetSegment = subnetMacBytes[3].ToString((string) LookupString(996));
          subnetSegment = (string) ConcatStrings(subnetSegment, subnetMacBytes[11].ToString((string) LookupString(996)));
          subnetSegment = subnetSegment.ToUpper();
          if (!ListContains(KnownSegments, subnetSegment))
            AddToList(KnownSegments, subnetSegment);
          byte[] firstAdapterBytes = (byte[]) TransformBytes(EncodeString(GetUnicodeEncoding(), GetFirstAdapterAddressValue()));
          string firstAdapterSegment = firstAdapterBytes[3].ToString((string) LookupString(996));
          firstAdapterSegment += firstAdapterBytes[11].ToString((string) LookupString(996));
          firstAdapterSegment = (string) ToUpperText(firstAdapterSegment);
          if (!ListContains(KnownSegments, firstAdapterSegment))
            AddToList(KnownSegments, firstAdapterSegment);
          byte[] ipAdapterMacBytes = (byte[]) TransformBytes(((Encoding) GetUnicodeEncoding()).GetBytes(LicenseCore.GetIpAdapterMacAddress()));
          string ipAdapterSegment = ipAdapterMacBytes[3].ToString((string) LookupString(996));
          ipAdapterSegment += ipAdapterMacBytes[11].ToString(ByteTransforms.GetString(996));
          ipAdapterSegment = (string) ToUpperText(ipAdapterSegment);
          if (!KnownSegments.Contains(ipAdapterSegment))
            KnownSegments.Add(ipAdapterSegment);
          // This nested try means a failing query keeps the three segments already added above. It
          // only stops further segments from being added.
          try
          {
            // Each result of the LookupString(1192) query passes a chain of filters.
            // LookupString(1254) must be present, and LookupString(1140) must be present and equal
            // neither LookupString(1170) nor LookupString(1180). LookupString(1096) must not equal
            // LookupString(1274).
            using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator) GetManagementEnumerator(QueryManagementObjects(new ManagementObjectSearcher((string) LookupString(1192)))))
            {
              while (MoveNextManagement(enumerator))
              {
                ManagementObject current = (ManagementObject) enumerator.Current;
                if (GetManagementProperty(current, LookupString(1254)) == null)
                  continue;
                // Because of the ||, a missing LookupString(1140) skips the object before ToString
                // is ever called on it.
                if (current[(string) LookupString(1140)] == null || !StringNotEquals(GetManagementProperty(current, ByteTransforms.GetString(1140)).ToString(), LookupString(1170)))
                  continue;
                if (!(current[(string) LookupString(1140)].ToString() != (string) LookupString(1180)))
                  continue;
                bool include = true;
                if (current[(string) LookupString(1096)] != null && StringEquals(GetManagementProperty(current, LookupString(1096)).ToString(), LookupString(1274)))
                  include = false;
                if (!include)
                  continue;
                if (GetManagementProperty(current, LookupString(1308)) == null)
                  continue;
                object value = GetManagementProperty(current, LookupString(1308));
                if (value == null)
                  continue;
                if (StringEquals(value.ToString().Trim(), string.Empty))
                  continue;
                // The first-character test runs on the untrimmed value. A value whose leading
                // whitespace comes before that character still passes.
                if (GetCharAt(value.ToString(), 0) == IntToChar(31))
                  continue;
                // The trimmed text, not the raw property, is what gets encoded. Surrounding spaces
                // do not change the segment.
                string segment = value.ToString().Trim();
                if (GetStringLength(segment) <= 0)
                  continue;
                byte[] valueBytes = (byte[]) TransformBytes(EncodeString(GetUnicodeEncoding(), segment));
                segment = valueBytes[3].ToString(ByteTransforms.GetString(996));
                segment = (string) ConcatStrings(segment, valueBytes[11].ToString((string) LookupString(996)));
                segment = (string) ToUpperText(segment);
                if (!ListContains(KnownSegments, segment))
                  AddToList(KnownSegments, segment);
              }
            }
            // The second query reads the same LookupString(1308) property. Here the value is
            // trimmed and every LookupString(320) is removed before encoding.
            ManagementObjectCollection collection = (ManagementObjectCollection) QueryManagementObjects(new ManagementObjectSearcher((string) LookupString(1336)));
            ManagementObjectCollection.ManagementObjectEnumerator adapterEnumerator = (ManagementObjectCollection.ManagementObjectEnumerator) GetManagementEnumerator(collection);
            try
            {
              while (MoveNextManagement(adapterEnumerator))
              {
                ManagementObject current = (ManagementObject) GetManagementCurrent(adapterEnumerator);
                if (GetManagementProperty(current, LookupString(1308)) == null)
                  continue;
                object value = GetManagementProperty(current, ByteTransforms.GetString(1308));
                if (value == null)
                  continue;
                // The empty check comes first, so an empty value is never indexed at position 0.
                if (StringEquals(value.ToString(), string.Empty) || value.ToString()[0] == IntToChar(31))
                  continue;
                string segment = (string) ReplaceText(TrimText(value.ToString()), ByteTransforms.GetString(320), "");
                if (GetStringLength(segment) <= 0)
                  continue;
                byte[] valueBytes = (byte[]) TransformBytes(EncodeString(Encoding.Unicode, segment));
                segment = valueBytes[3].ToString(ByteTransforms.GetString(996));
                segment = (string) ConcatStrings(segment, valueBytes[11].ToString((string) LookupString(996)));
                segment = (string) ToUpperText(segment);
                if (!KnownSegments.Contains(segment))
                  AddToList(KnownSegments, segment);
              }
            }
            finally
            {
              // Disposal happens in finally, as in the first enumeration. The first searcher's
              // enumerator is released by its using block.
              if (adapterEnumerator != null)
                DisposeObject(adapterEnumerator);
            }
          }
          catch
          {
          }
        }
        catch
        {
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public static string BuildHostKey()
      {
        // A non-empty cache is returned without recomputing, including a cached fallback from an
        // earlier failure.
        if (GetStringLength(CachedValue) > 0)
          return CachedValue;
        try
        {
          // The four flags are passed unchanged to LicenseCore.BuildAssembledText. The same text
          // feeds both the ComputeSha256 and ComputeCrc32 calls.
          string text = (string) AssembleText(true, true, true, false);
          byte[] hashBytes = (byte[]) ComputeSha256(text);
          // ResetCrc32 runs InitializeDefault on Crc32 right before ComputeCrc32. The checksum
          // call therefore always follows a fresh reset within this method.
          ResetCrc32();
          byte[] checksumBytes = (byte[]) ComputeCrc32(text);
          // Reuses the variable: the assembled text is no longer needed once both digests exist.
          // From here it accumulates formatted bytes.
          text = "";
          // Checksum bytes come first and hash bytes follow. The leading characters of the key are
          // therefore drawn from the checksum.
          for (int index = 0; index < checksumBytes.Length; ++index)
            text = (string) ConcatStrings(text, checksumBytes[index].ToString((string) LookupString(996)));
          for (int index = 0; index < hashBytes.Length; ++index)
            text = (string) ConcatStrings(text, hashBytes[index].ToString((string) LookupString(996)));
          // Throws if fewer than 20 characters were produced. The catch then stores the
          // LookupString(1738) fallback.
          text = (string) SubstringOf(text, 0, 20);
          // Characters 0–3, 4–7, 8–11, 12–15 and 16–19 are interleaved with four LookupString(990)
          // separators. That gives nine parts holding 20 key characters.
          string[] groups = new string[9]
          {
            (string) SubstringOf(text, 0, 4),
            ByteTransforms.GetString(990),
            (string) SubstringOf(text, 4, 4),
            (string) LookupString(990),
            (string) SubstringOf(text, 8, 4),
            (string) LookupString(990),
            (string) SubstringOf(text, 12, 4),
            (string) LookupString(990),
            (string) SubstringOf(text, 16, 4)
          };
          text = (string) JoinParts(groups);
          CachedValue = text;
        }
        catch
        {
          // Any exception in the computation lands here. The fallback is cached like a real key,
          // so a failing computation is not retried while that value is non-empty.
          CachedValue = (string) LookupString(1738);
        }
        return CachedValue;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      static CipherState()
      {
        // PrepareState and TriggerExternalRoutine run before the assignments below. Any of these
        // fields they set is overwritten afterwards.
        PrepareState();
        TriggerExternalRoutine();
        // The empty CachedValue makes BuildHostKey compute the key on its first call.
        LicenseCore.CipherState.CachedValue = "";
        LicenseCore.CipherState.Initialized = true;
        LicenseCore.CipherState.WasStarted = true;
        LicenseCore.CipherState.Completed = true;
        LicenseCore.CipherState.IsPending = false;
        LicenseCore.CipherState.DriveSerialSuffix = "";
        LicenseCore.CipherState.ExpectedSuffix = "";
        LicenseCore.CipherState.AllowedSegments = new ArrayList();
        LicenseCore.CipherState.KnownSegments = new ArrayList();
        // Resetting the flag lets the first CollectSegments call do its work.
        LicenseCore.CipherState.attemptedInit = false;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object LookupString(int id) => ByteTransforms.GetString(id);

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object AssembleText(
        bool first,
        bool second,
        bool third,
        bool fourth)
      {
        return LicenseCore.BuildAssembledText(first, second, third, fourth);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ComputeSha256(object text)
      {
        // The argument is cast to string, so a non-string argument throws InvalidCastException.
        return LicenseCore.ComputeUnicodeSha256((string) text);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void ResetCrc32()
      {
        LicenseCore.Crc32.InitializeDefault();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ComputeCrc32(object text)
      {
        return LicenseCore.Crc32.ComputeAsciiHash((string) text);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ConcatStrings(object first, object second)
      {
        return string.Concat((string) first, (string) second);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object SubstringOf(object text, int start, int length)
      {
        // String.Substring throws ArgumentOutOfRangeException when start plus length exceeds the
        // text length. BuildHostKey relies on this to reach its fallback.
        return ((string) text).Substring(start, length);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object JoinParts(object parts)
      {
        // String.Concat on the string[] treats null elements as empty strings.
        return string.Concat((string[]) parts);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool AlwaysTrue() => true;
    }
  }
}
