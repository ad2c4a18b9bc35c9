using System;
using dufOQLVV1RChLJ7BUS;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		internal sealed partial class CipherTransform
		{
			/// <summary>
			/// Reads the whole file, decrypts it, parses the licence and then resolves each
			/// non-empty stored path against basePath.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Load(string basePath)
			{
				FileStream file = new FileStream(basePath, FileMode.Open, FileAccess.Read);
				// The whole file is read from the start. The buffer is sized to the stream's full
				// length.
				file.Position = 0L;
				byte[] raw = new byte[GetStreamLength(file)];
				ReadStream(file, raw, 0, raw.Length);
				CloseStream(file);
				MemoryStream source = new MemoryStream();
				source.Write(raw, 0, raw.Length);
				LicenseCore engine = new LicenseCore();
				byte[] decrypted = (byte[])DecryptWith(engine, source, true);
				MemoryStream buffer = new MemoryStream(decrypted.Length);
				SetStreamPosition(buffer, 0L);
				WriteStream(buffer, decrypted, 0, decrypted.Length);
				SetStreamPosition(buffer, 0L);
				CipherPayload payload = new CipherPayload(buffer);
				CloseStream(buffer);
				ReadLicense2(payload);
				// Only non-empty entries are combined with basePath. Empty entries stay empty
				// instead of turning into the base location itself.
				if (DataPath.Length > 0)
				{
					DataPath = CombineWithBase(basePath, DataPath);
				}
				if (Title.Length > 0)
				{
					Title = CombineWithBase(basePath, Title);
				}
				if (Author2.Length > 0)
				{
					Author2 = CombineWithBase(basePath, Author2);
				}
				if (GetTextLength(BackupPath) > 0)
				{
					BackupPath = CombineWithBase(basePath, BackupPath);
				}
				if (GetTextLength(SignaturePath) > 0)
				{
					SignaturePath = CombineWithBase(basePath, SignaturePath);
				}
				if (GetTextLength(Content) > 0)
				{
					Content = CombineWithBase(basePath, Content);
				}
			}

			/// <summary>
			/// Despite its name, this method decrypts the given bytes and reads the licence from
			/// them. Unlike Load, it leaves the stored paths as they are.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Encrypt(byte[] data)
			{
				MemoryStream source = new MemoryStream();
				WriteStream(source, data, 0, data.Length);
				LicenseCore engine = new LicenseCore();
				byte[] decrypted = engine.DecryptStreamToBytes(source, true);
				MemoryStream buffer = new MemoryStream(decrypted.Length);
				buffer.Position = 0L;
				WriteStream(buffer, decrypted, 0, decrypted.Length);
				buffer.Position = 0L;
				CipherPayload payload = new CipherPayload(buffer);
				CloseStream(buffer);
				ReadLicense2(payload);
			}

			/// <summary>
			/// When encrypted is true, the data holds a signed wrapper. When it is false, the data
			/// is decrypted and read directly with ReadLicense.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void LoadVerified(byte[] data, bool encrypted, CipherTransform owner)
			{
				if (encrypted)
				{
					MemoryStream source = new MemoryStream();
					WriteStream(source, data, 0, data.Length);
					LicenseCore engine = new LicenseCore();
					byte[] decrypted = (byte[])DecryptWith(engine, source, true);
					MemoryStream buffer = new MemoryStream(decrypted.Length);
					SetStreamPosition(buffer, 0L);
					buffer.Write(decrypted, 0, decrypted.Length);
					buffer.Position = 0L;
					CipherPayload payload = new CipherPayload(buffer);
					CloseStream(buffer);
					// The record comes from the decrypted payload's sections. It holds both the
					// inner content and its signature, which are decoded separately below.
					LicenseRecord record = (LicenseRecord)GetSection(GetBaseStream(payload), ResolveString(12142));
					byte[] inner = (byte[])DecodeValue(record.GetValue((string)ResolveString(12190)));
					byte[] signature = (byte[])DecodeValue(record.GetValue((string)ResolveString(12220)));
					// The nested content is loaded only if its signature checks out against the
					// owner's key. The recursive call passes false, so the inner bytes go through
					// the plain branch below.
					if (VerifyData(GetStateValue(owner.Handle), inner, signature))
					{
						// This recursion ends after one level because the flag is false. The plain
						// branch never checks a signature again.
						LoadVerified(inner, false, owner);
					}
					else
					{
						// Both the handle and its provider must be non-null before the old
						// provider is cleared. A fresh ForwardingCalls then replaces the handle
						// whether or not anything was cleared.
						if (Handle != null && GetStateValue(Handle) != null)
						{
							ClearProvider(GetStateValue(Handle));
						}
						Handle = new ForwardingCalls();
					}
					// This runs after the recursive call. The inner call sets IsEncrypted to
					// false, and this line sets it back to true for the outer load.
					IsEncrypted = encrypted;
					return;
				}
				MemoryStream plainSource = new MemoryStream();
				WriteStream(plainSource, data, 0, data.Length);
				LicenseCore plainEngine = new LicenseCore();
				byte[] plain = (byte[])DecryptWith(plainEngine, plainSource, true);
				MemoryStream plainBuffer = new MemoryStream(plain.Length);
				plainBuffer.Position = 0L;
				WriteStream(plainBuffer, plain, 0, plain.Length);
				SetStreamPosition(plainBuffer, 0L);
				CipherPayload plainPayload = new CipherPayload(plainBuffer);
				CloseStream(plainBuffer);
				ReadLicense(plainPayload);
				IsEncrypted = encrypted;
			}

			/// <summary>
			/// The returned payload keeps its buffer open, unlike the other loaders, which close it
			/// after building the payload.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CipherPayload OpenDecryptedStream(byte[] data)
			{
				MemoryStream source = new MemoryStream();
				WriteStream(source, data, 0, data.Length);
				LicenseCore engine = new LicenseCore();
				byte[] decrypted = (byte[])DecryptWith(engine, source, true);
				MemoryStream buffer = new MemoryStream(decrypted.Length);
				SetStreamPosition(buffer, 0L);
				WriteStream(buffer, decrypted, 0, decrypted.Length);
				SetStreamPosition(buffer, 0L);
				return new CipherPayload(buffer);
			}

			/// <summary>
			/// Any failure is swallowed, including a missing file, a decrypt error or a bad record.
			/// In that case the handle is reset to a new ForwardingCalls, so no exception escapes
			/// to the caller.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void LoadFromFile(string path, bool encrypted, CipherTransform owner)
			{
				try
				{
					FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
					file.Position = 0L;
					byte[] data = new byte[GetStreamLength(file)];
					ReadStream(file, data, 0, data.Length);
					CloseStream(file);
					LoadVerified(data, encrypted, owner);
				}
				catch
				{
					if (Handle != null && GetStateValue(Handle) != null)
					{
						ClearProvider(GetStateValue(Handle));
					}
					Handle = new ForwardingCalls();
				}
			}

			/// <summary>
			/// This works like LoadFromFile for bytes already in memory and resets the handle the
			/// same way on any exception.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void TryLoadBytes(byte[] data, bool encrypted, CipherTransform owner)
			{
				try
				{
					LoadVerified(data, encrypted, owner);
				}
				catch
				{
					if (Handle != null && Handle.GetRsaProvider() != null)
					{
						ClearProvider(GetStateValue(Handle));
					}
					Handle = new ForwardingCalls();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public CipherPayload OpenFile(string path)
			{
				FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
				SetStreamPosition(file, 0L);
				byte[] data = new byte[GetStreamLength(file)];
				file.Read(data, 0, data.Length);
				CloseStream(file);
				return OpenDecryptedStream(data);
			}

			/// <summary>
			/// The licence is read straight from basePath without the decrypt step used by Load.
			/// The paths are then resolved the same way as in Load.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetPaths(string basePath)
			{
				ReadLicense2(new CipherPayload(basePath));
				if (GetTextLength(DataPath) > 0)
				{
					DataPath = CombineWithBase(basePath, DataPath);
				}
				if (GetTextLength(Title) > 0)
				{
					Title = CombineWithBase(basePath, Title);
				}
				if (GetTextLength(Author2) > 0)
				{
					Author2 = CombineWithBase(basePath, Author2);
				}
				if (BackupPath.Length > 0)
				{
					BackupPath = CombineWithBase(basePath, BackupPath);
				}
				if (SignaturePath.Length > 0)
				{
					SignaturePath = CombineWithBase(basePath, SignaturePath);
				}
				if (GetTextLength(Content) > 0)
				{
					Content = CombineWithBase(basePath, Content);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			static CipherTransform()
			{
				// This runs once per AppDomain, before first use of any member of this type.
				InitializeRuntime();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void Initialize()
			{
				AppInitializer.Startup.Run();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ResolveString(int id)
			{
				return ByteTransforms.GetString(id);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static DateTime GetCurrentTime()
			{
				// Returns local time, not UTC.
				return DateTime.Now;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Color GetWhiteColor()
			{
				return Color.White;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Color MakeColor(int red, int green, int blue)
			{
				// Alpha is always 255. FromArgb throws ArgumentException for any component outside
				// 0 to 255.
				return Color.FromArgb(red, green, blue);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysTrue()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysFalse()
			{
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetStateValue(object calls)
			{
				// Throws InvalidCastException unless the argument is a ForwardingCalls.
				return ((ForwardingCalls)calls).GetRsaProvider();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ApplyValues(object record, object first, object second, object third)
			{
				((LicenseRecord)record).SetValue((string)first, (string)second, (string)third);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object CreateHandle(object calls)
			{
				return ((ForwardingCalls)calls).GetRsaProvider();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetHandleObject(object calls)
			{
				return ((ForwardingCalls)calls).ToProtectedString();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetHashtableEnumerator(object table)
			{
				return ((Hashtable)table).GetEnumerator();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetEntryKey(object enumerator)
			{
				return ((IDictionaryEnumerator)enumerator).Key;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetEntryValue(object enumerator)
			{
				return ((IDictionaryEnumerator)enumerator).Value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ReplaceText(object text, object oldValue, object newValue)
			{
				// String.Replace throws on a null or empty oldValue. A null newValue removes each
				// match.
				return ((string)text).Replace((string)oldValue, (string)newValue);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatStrings(object parts)
			{
				// Null elements count as empty strings, but a null array throws.
				return string.Concat((string[])parts);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetBaseStream(object payload)
			{
				return ((CipherPayload)payload).Sections();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ApplyTo(object visitor, object record)
			{
				((IRecordVisitor)visitor).AddSection((LicenseRecord)record);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatThree(object first, object second, object third)
			{
				return string.Concat((string)first, (string)second, (string)third);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object FormatColor(Color color)
			{
				return CipherState.ColorToHex(color);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatTwo(object first, object second)
			{
				return string.Concat((string)first, (string)second);
			}
		}
	}
}
