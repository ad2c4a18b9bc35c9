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
        // The flag is set before any work, so collection runs at most once per process. A later
        // call returns at once even if an earlier run threw partway through, and the lists then
        // stay partly filled.
        if (attemptedInit)
          return;
        attemptedInit = true;
        // Lines 24 to 31 sit outside any try. If the transform gives fewer than 12 bytes, indexing
        // byte 11 throws to the caller, and the flag is already set.
        byte[] bytes1 = (byte[]) TransformBytes(((Encoding) GetUnicodeEncoding()).GetBytes((string) GetDriveSerialValue()));
        // A segment is always made of transformed bytes 3 and 11. Each is formatted with string
        // 996, and the result is uppercased, so lists only ever hold uppercase segments that
        // compare exactly.
        DriveSerialSuffix = bytes1[3].ToString((string) LookupString(996));
        DriveSerialSuffix = (string) ConcatStrings((object) DriveSerialSuffix, (object) bytes1[11].ToString((string) LookupString(996)));
        DriveSerialSuffix = (string) ToUpperText((object) DriveSerialSuffix);
        byte[] bytes2 = (byte[]) TransformBytes(EncodeString(GetUnicodeEncoding(), GetCombinedIdentifierValue()));
        ExpectedSuffix = bytes2[3].ToString((string) LookupString(996));
        ExpectedSuffix = (string) ConcatStrings((object) ExpectedSuffix, (object) bytes2[11].ToString((string) LookupString(996)));
        ExpectedSuffix = ExpectedSuffix.ToUpper();
        try
        {
          string str = LicenseCore.NestedSource.GetFirstAdapterAddress();
          // Only a 12-character identifier counts, and only when it differs from string 1710. Null
          // or other lengths are dropped silently.
          if (str != null && GetStringLength((object) str) == 12 && StringNotEquals((object) str, LookupString(1710)))
          {
            byte[] bytes = (byte[]) TransformBytes((object) Encoding.Unicode.GetBytes(str));
            string s = bytes[3].ToString(ByteTransforms.GetString(996));
            s += bytes[11].ToString((string) LookupString(996));
            s = (string) ToUpperText((object) s);
            // The check keeps each segment in the list only once, so the same value from several
            // sources does not pile up.
            if (!AllowedSegments.Contains((object) s))
              AllowedSegments.Add((object) s);
          }
        }
        catch
        {
        }
        // Each source has its own try, so a failing query leaves earlier segments in place and
        // does not stop the next source.
        try
        {
          ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator) GetManagementEnumerator((object) new ManagementClass((string) LookupString(1492)).GetInstances());
          try
          {
            while (MoveNextManagement((object) enumerator))
            {
              ManagementObject current = (ManagementObject) enumerator.Current;
              // This per-object try means one bad instance skips only itself, not the rest of the
              // enumeration.
              try
              {
                if (GetManagementProperty((object) current, LookupString(1584)) != null)
                {
                  // String 1608 is removed after uppercasing, and the 12-character rule is applied
                  // to what remains.
                  string s = (string) ReplaceText((object) current[(string) LookupString(1584)].ToString().ToUpper(), LookupString(1608), (object) "");
                  if (GetStringLength((object) s) == 12 && s != ByteTransforms.GetString(1710))
                  {
                    byte[] bytes = (byte[]) TransformBytes(EncodeString(GetUnicodeEncoding(), (object) s));
                    string segment = bytes[3].ToString((string) LookupString(996));
                    segment += bytes[11].ToString((string) LookupString(996));
                    segment = (string) ToUpperText((object) segment);
                    if (!ListContains((object) AllowedSegments, (object) segment))
                      AddToList((object) AllowedSegments, (object) segment);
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
            // The enumerator is disposed by hand because it is created outside a using block.
            if (enumerator != null)
              DisposeObject((object) enumerator);
          }
        }
        catch
        {
        }
        // The three adapter address values share this try. If an earlier lookup throws, the
        // later ones and both adapter queries are skipped.
        try
        {
          byte[] bytes3 = ByteTransforms.Transform((byte[]) EncodeString((object) Encoding.Unicode, (object) LicenseCore.GetSubnetMacAddress()));
          string s1 = bytes3[3].ToString((string) LookupString(996));
          s1 = (string) ConcatStrings((object) s1, (object) bytes3[11].ToString((string) LookupString(996)));
          s1 = s1.ToUpper();
          if (!ListContains((object) KnownSegments, (object) s1))
            AddToList((object) KnownSegments, (object) s1);
          byte[] bytes4 = (byte[]) TransformBytes(EncodeString(GetUnicodeEncoding(), GetFirstAdapterAddressValue()));
          string s2 = bytes4[3].ToString((string) LookupString(996));
          s2 += bytes4[11].ToString((string) LookupString(996));
          s2 = (string) ToUpperText((object) s2);
          if (!ListContains((object) KnownSegments, (object) s2))
            AddToList((object) KnownSegments, (object) s2);
          byte[] bytes5 = (byte[]) TransformBytes((object) ((Encoding) GetUnicodeEncoding()).GetBytes(LicenseCore.GetIpAdapterMacAddress()));
          string s3 = bytes5[3].ToString((string) LookupString(996));
          s3 += bytes5[11].ToString(ByteTransforms.GetString(996));
          s3 = (string) ToUpperText((object) s3);
          if (!KnownSegments.Contains((object) s3))
            KnownSegments.Add((object) s3);
          try
          {
            using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator) GetManagementEnumerator(QueryManagementObjects((object) new ManagementObjectSearcher((string) LookupString(1192)))))
            {
              while (MoveNextManagement((object) enumerator))
              {
                ManagementObject current = (ManagementObject) enumerator.Current;
                // An object is kept only if property 1254 is present and property 1140 differs
                // from both 1170 and 1180. If property 1096 equals 1274, the object is also
                // dropped.
                if (GetManagementProperty((object) current, LookupString(1254)) == null)
                  continue;
                if (current[(string) LookupString(1140)] == null || !StringNotEquals((object) GetManagementProperty((object) current, (object) ByteTransforms.GetString(1140)).ToString(), LookupString(1170)))
                  continue;
                if (!(current[(string) LookupString(1140)].ToString() != (string) LookupString(1180)))
                  continue;
                bool flag = true;
                if (current[(string) LookupString(1096)] != null && StringEquals((object) GetManagementProperty((object) current, LookupString(1096)).ToString(), LookupString(1274)))
                  flag = false;
                if (!flag)
                  continue;
                if (GetManagementProperty((object) current, LookupString(1308)) == null)
                  continue;
                object obj = GetManagementProperty((object) current, LookupString(1308));
                if (obj == null)
                  continue;
                if (StringEquals((object) obj.ToString().Trim(), (object) string.Empty))
                  continue;
                // A value whose first character is code 31 is skipped. That is checked on the
                // untrimmed text, while emptiness is checked after trimming.
                if (GetCharAt((object) obj.ToString(), 0) == IntToChar(31))
                  continue;
                string s = obj.ToString().Trim();
                if (GetStringLength((object) s) <= 0)
                  continue;
                byte[] bytes6 = (byte[]) TransformBytes(EncodeString(GetUnicodeEncoding(), (object) s));
                s = bytes6[3].ToString(ByteTransforms.GetString(996));
                s = (string) ConcatStrings((object) s, (object) bytes6[11].ToString((string) LookupString(996)));
                s = (string) ToUpperText((object) s);
                if (!ListContains((object) KnownSegments, (object) s))
                  AddToList((object) KnownSegments, (object) s);
              }
            }
            ManagementObjectCollection collection = (ManagementObjectCollection) QueryManagementObjects((object) new ManagementObjectSearcher((string) LookupString(1336)));
            ManagementObjectCollection.ManagementObjectEnumerator adapterEnumerator = (ManagementObjectCollection.ManagementObjectEnumerator) GetManagementEnumerator((object) collection);
            try
            {
              while (MoveNextManagement((object) adapterEnumerator))
              {
                ManagementObject current = (ManagementObject) GetManagementCurrent((object) adapterEnumerator);
                if (GetManagementProperty((object) current, LookupString(1308)) == null)
                  continue;
                object obj = GetManagementProperty((object) current, (object) ByteTransforms.GetString(1308));
                if (obj == null)
                  continue;
                if (StringEquals((object) obj.ToString(), (object) string.Empty) || obj.ToString()[0] == IntToChar(31))
                  continue;
                // String 320 is removed after trimming. A value that becomes empty through this is
                // dropped by the length check below.
                string str = (string) ReplaceText(TrimText((object) obj.ToString()), (object) ByteTransforms.GetString(320), (object) "");
                if (GetStringLength((object) str) <= 0)
                  continue;
                byte[] bytes6 = (byte[]) TransformBytes(EncodeString((object) Encoding.Unicode, (object) str));
                str = bytes6[3].ToString(ByteTransforms.GetString(996));
                str = (string) ConcatStrings((object) str, (object) bytes6[11].ToString((string) LookupString(996)));
                str = (string) ToUpperText((object) str);
                if (!KnownSegments.Contains((object) str))
                  AddToList((object) KnownSegments, (object) str);
              }
            }
            finally
            {
              if (adapterEnumerator != null)
                DisposeObject((object) adapterEnumerator);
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
        // An empty cache means the key has not been built yet. The fallback value from the catch
        // is cached too, so a failure is never retried.
        if (GetStringLength((object) CachedValue) > 0)
          return CachedValue;
        try
        {
          // The same assembled text feeds both the SHA-256 bytes and the CRC bytes.
          string str = (string) BuildConfig(true, true, true, false);
          byte[] hashBytes = (byte[]) ConvertToBytes((object) str);
          // The CRC state is initialized before ComputeAsciiHash runs on the text, so this call
          // must stay ahead of it.
          ReleaseHandles();
          byte[] checksumBytes = (byte[]) ParseHexBytes((object) str);
          str = "";
          // The checksum bytes come first and the hash bytes follow. Only the first 20 characters
          // survive, so with two-character formatting they come from a 4-byte checksum plus 6 hash
          // bytes.
          for (int index = 0; index < checksumBytes.Length; ++index)
            str = (string) ConcatStrings((object) str, (object) checksumBytes[index].ToString((string) LookupString(996)));
          for (int index = 0; index < hashBytes.Length; ++index)
            str = (string) ConcatStrings((object) str, (object) hashBytes[index].ToString((string) LookupString(996)));
          // Fewer than 20 characters would make Substring throw, and the key would become the
          // fallback.
          str = (string) SubstringOf((object) str, 0, 20);
          // The 20 characters are split into five groups of four, with string 990 between them.
          // For example, "0123456789ABCDEFGHIJ" becomes 0123, 4567, 89AB, CDEF and GHIJ joined by
          // that separator.
          string[] strArray = new string[9]
          {
            (string) SubstringOf((object) str, 0, 4),
            ByteTransforms.GetString(990),
            (string) SubstringOf((object) str, 4, 4),
            (string) LookupString(990),
            (string) SubstringOf((object) str, 8, 4),
            (string) LookupString(990),
            (string) SubstringOf((object) str, 12, 4),
            (string) LookupString(990),
            (string) SubstringOf((object) str, 16, 4)
          };
          str = (string) JoinParts((object) strArray);
          CachedValue = str;
        }
        catch
        {
          CachedValue = (string) LookupString(1738);
        }
        return CachedValue;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      static CipherState()
      {
        // PrepareState and TriggerExternalRoutine run before any field below is assigned. They
        // therefore see the defaults and must not rely on the lists or cache existing yet.
        PrepareState();
        TriggerExternalRoutine();
        LicenseCore.CipherState.CachedValue = "";
        LicenseCore.CipherState.Initialized = true;
        LicenseCore.CipherState.WasStarted = true;
        LicenseCore.CipherState.Completed = true;
        LicenseCore.CipherState.IsPending = false;
        // Both suffix fields start empty, and the lists start empty. They are filled only by
        // CollectSegments.
        LicenseCore.CipherState.DriveSerialSuffix = "";
        LicenseCore.CipherState.ExpectedSuffix = "";
        LicenseCore.CipherState.AllowedSegments = new ArrayList();
        LicenseCore.CipherState.KnownSegments = new ArrayList();
        // The flag starts false, so the first CollectSegments call does the work.
        LicenseCore.CipherState.attemptedInit = false;
      }

      /// <summary>
      /// Every id here resolves through ByteTransforms.GetString, so call sites using either form
      /// read the same value.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object LookupString(int id) => (object) ByteTransforms.GetString(id);

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object BuildConfig(
        bool first,
        bool second,
        bool third,
        bool fourth)
      {
        return (object) LicenseCore.BuildAssembledText(first, second, third, fourth);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ConvertToBytes(object text)
      {
        return (object) LicenseCore.ComputeUnicodeSha256((string) text);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void ReleaseHandles()
      {
        // This only delegates. The reset has to happen before each CRC computation in
        // BuildHostKey.
        LicenseCore.Crc32.InitializeDefault();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ParseHexBytes(object text)
      {
        return (object) LicenseCore.Crc32.ComputeAsciiHash((string) text);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object ConcatStrings(object first, object second)
      {
        return (object) string.Concat((string) first, (string) second);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object SubstringOf(object text, int start, int length)
      {
        return (object) ((string) text).Substring(start, length);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object JoinParts(object parts)
      {
        return (object) string.Concat((string[]) parts);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool AlwaysTrue() => true;
    }
  }
}
