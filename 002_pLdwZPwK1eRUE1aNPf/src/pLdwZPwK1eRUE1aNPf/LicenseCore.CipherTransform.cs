using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		internal sealed partial class CipherTransform
		{
			/// <summary>
			/// skip
			/// </summary>
			public ForwardingCalls Handle = new ForwardingCalls();
			public string DataPath = "";
			public string Title = "";
			public string Author2 = "";
			public string BackupPath = "";
			public string SignaturePath = "";
			public string Content = "";
			public string Author = "";
			public bool HasExpiry;
			/// <summary>
			/// Kept as is by ReadLicense when the stored date does not cut into a valid one, so a
			/// read can leave the time of construction here.
			/// </summary>
			public DateTime CreatedOn = GetCurrentTime();
			public bool HasTitle;
			public bool IncludeHeaders;
			public bool AllowOffline;
			public bool AllowExport;
			public bool AllowOverwrite;
			public bool IsCompressed;
			public int Edition;
			public int Revision;
			public bool IsDraft;
			public byte[] Payload = new byte[0];
			public bool Pmo4qRAmct;
			public bool IsSigned;
			public int Margin;
			public int MaxDevices;
			public CipherPayload Archive = new CipherPayload();
			public Hashtable Attributes = new Hashtable();
			public byte[] Attachment = new byte[0];
			public bool IsEncrypted;

			/// <summary>
			/// The ids of the six path keys are not in the sources; these are placeholders.
			/// </summary>
			private static readonly int[] PathKeys = { 10100, 10140, 10180, 10220, 10260, 10300 };

			/// <summary>
			/// BuildDocument's record together with the six paths. A compressed report marks the
			/// record compressed; a plain one carries the key container's public text in place
			/// of the raw key.
			/// </summary>
			public CipherPayload BuildReport(bool compressed, bool plain)
			{
				CipherPayload payload = BuildDocument();
				// BuildReport, ReadLicense and ReadLicense2 all open the section under this same
				// key, so the three must change together.
				LicenseRecord element = (LicenseRecord)GetSection(GetBaseStream(payload), ResolveString(12018));
				string[] paths = { DataPath, Title, Author2, BackupPath, SignaturePath, Content };
				// Index i of this array pairs with PathKeys[i], and ReadLicense2 reads the same
				// indexes back into the same fields. Reordering either list alone swaps fields on
				// the next read.
				for (int i = 0; i < paths.Length; i++)
				{
					ApplyValues(element, ResolveString(PathKeys[i]), paths[i], "");
				}
				if (compressed)
				{
					// bool.ToString gives "True", which bool.Parse in ReadLicense accepts.
					ApplyValues(element, ResolveString(11120), true.ToString(), "");
				}
				if (plain)
				{
					// Replaces the key-container entry that ReadLicense hands to
					// Handle.LoadFromText.
					ApplyValues(element, ResolveString(8842), GetHandleObject(Handle), "");
				}
				return payload;
			}

			/// <summary>
			/// The inverse of BuildDocument: each field is read back from the key it is written
			/// under. Byte runs and the date are cut by the lengths of the format strings that
			/// wrote them.
			/// </summary>
			public void ReadLicense(CipherPayload payload)
			{
				LicenseRecord element = (LicenseRecord)GetSection(GetBaseStream(payload), ResolveString(12018));
				Handle.LoadFromText(element.GetValue((string)ResolveString(8842)));
				HasExpiry = bool.Parse(element.GetValue((string)ResolveString(10016)));
				string date = element.GetValue((string)ResolveString(10058));
				// The date is cut by position: the year takes the first yearLength characters, the
				// month the next monthLength, and the day the rest. With lengths 4 and 2, an
				// eight-character text splits at 4 and 6.
				int yearLength = ((string)ResolveString(1640)).Length;
				int monthLength = ((string)ResolveString(1648)).Length;
				try
				{
					CreatedOn = new DateTime(int.Parse(date.Substring(0, yearLength)), int.Parse(date.Substring(yearLength, monthLength)), int.Parse(date.Substring(yearLength + monthLength)));
				}
				catch
				{
					// A date that these lengths do not cut into a valid one leaves CreatedOn as
					// it was.
				}
				// Fields are assigned in order, and bool.Parse or int.Parse throws on text it does
				// not accept. One bad value stops the read with the earlier fields already
				// changed.
				HasTitle = bool.Parse(element.GetValue((string)ResolveString(11070)));
				IncludeHeaders = bool.Parse(element.GetValue((string)ResolveString(9860)));
				AllowOffline = bool.Parse(element.GetValue((string)ResolveString(9898)));
				AllowExport = bool.Parse(element.GetValue((string)ResolveString(9936)));
				AllowOverwrite = bool.Parse(element.GetValue((string)ResolveString(9978)));
				IsCompressed = bool.Parse(element.GetValue((string)ResolveString(11120)));
				Edition = int.Parse(element.GetValue((string)ResolveString(11174)));
				Revision = int.Parse(element.GetValue((string)ResolveString(11224)));
				IsDraft = bool.Parse(element.GetValue((string)ResolveString(10856)));
				// Text that is not valid Base64 throws FormatException.
				Payload = (byte[])DecodeValue(element.GetValue((string)ResolveString(12054)));
				Pmo4qRAmct = bool.Parse(element.GetValue((string)ResolveString(10918)));
				IsSigned = bool.Parse(element.GetValue((string)ResolveString(10990)));
				Margin = int.Parse(element.GetValue((string)ResolveString(10546)));
				MaxDevices = int.Parse(element.GetValue((string)ResolveString(10594)));
				string archiveText = element.GetValue((string)ResolveString(12102));
				int byteLength = ((string)ResolveString(1632)).Length;
				// Each byte takes byteLength characters and a remainder is dropped. With a width
				// of 3, a ten-character text gives three bytes and the last character is ignored.
				// A group above 255 throws OverflowException.
				byte[] archive = new byte[archiveText.Length / byteLength];
				for (int i = 0; i < archive.Length; i++)
				{
					archive[i] = byte.Parse(archiveText.Substring(i * byteLength, byteLength));
				}
				Archive = new CipherPayload(new MemoryStream(archive));
				Author = element.GetValue((string)ResolveString(11974));
				// A new table, so attributes from an earlier read do not survive.
				Attributes = new Hashtable();
				string[] parts = element.GetValue((string)ResolveString(9056)).Replace((string)ResolveString(9050), (string)ResolveString(9044)).Split(new string[] { (string)ResolveString(2460) }, StringSplitOptions.None);
				// Parts alternate key and value. An odd last part has no value and is skipped, and
				// a repeated key keeps its last value.
				for (int i = 0; i + 1 < parts.Length; i += 2)
				{
					Attributes[Unescape(parts[i])] = Unescape(parts[i + 1]);
				}
			}

			/// <summary>
			/// The inverse of BuildReport: the record of ReadLicense and the six paths.
			/// </summary>
			public void ReadLicense2(CipherPayload payload)
			{
				// The base record is read first; if it throws, the six paths keep their old
				// values.
				ReadLicense(payload);
				LicenseRecord element = (LicenseRecord)GetSection(GetBaseStream(payload), ResolveString(12018));
				DataPath = element.GetValue((string)ResolveString(PathKeys[0]));
				Title = element.GetValue((string)ResolveString(PathKeys[1]));
				Author2 = element.GetValue((string)ResolveString(PathKeys[2]));
				BackupPath = element.GetValue((string)ResolveString(PathKeys[3]));
				SignaturePath = element.GetValue((string)ResolveString(PathKeys[4]));
				Content = element.GetValue((string)ResolveString(PathKeys[5]));
			}

			private static string Unescape(string text)
			{
				// The second replacement runs on the output of the first, so the order of the two
				// matters.
				return text.Replace((string)ResolveString(9028), (string)ResolveString(2460)).Replace((string)ResolveString(9012), (string)ResolveString(9006));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InitializeRuntime()
			{
				Bootstrap.Bootstrapper.Warmup();
			}

			/// <summary>
			/// These wrappers only cast and forward; an argument of another type throws
			/// InvalidCastException.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object DecryptWith(object engine, object source, bool useAlternate) { return ((LicenseCore)engine).DecryptStreamToBytes((MemoryStream)source, useAlternate); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetStreamPosition(object stream, long position) { ((Stream)stream).Position = position; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetSection(object visitor, object name) { return ((IRecordVisitor)visitor).GetSection((string)name); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object DecodeValue(object text) { return Convert.FromBase64String((string)text); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool VerifyData(object provider, byte[] data, byte[] signature) { return ForwardingCalls.VerifySignature((HashComparer)provider, data, signature); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ClearProvider(object provider) { ((AsymmetricAlgorithm)provider).Clear(); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object TrimText(object text) { return ((string)text).Trim(); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SavePayload(object payload, object path) { ((CipherPayload)payload).Save((string)path); }
		}
	}
}
