using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace App.Reporting
{
	internal sealed partial class CsvSupport
	{
		internal sealed partial class CredentialFile
		{
			/// <summary>
			/// Reads the encrypted file, decrypts it, applies the settings, then resolves the
			/// stored paths against the file's own location. Any exception propagates to the
			/// caller, unlike LoadFromPath.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void LoadFromFile(string path)
			{
				FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
				OA6Bvcw5c6sRoHtrn5v(file, 0L);
				// The array is sized to the whole file, so the file is read into memory in a
				// single call.
				byte[] data = new byte[DryYmDwsibTWa2o1AOF(file)];
				IOaVEnwPJW0o6TZaqaE(file, data, 0, data.Length);
				Xfyp6TaFNhQUSIvW3p8(file);
				MemoryStream source = new MemoryStream();
				jQuBQZaqvo4M7gJ6Sdr(source, data, 0, data.Length);
				CsvSupport support = new CsvSupport();
				// Decryption works on the copied bytes, so the FileStream is already finished with
				// by this point.
				byte[] decrypted = support.DecryptStreamToBytes(source, true);
				MemoryStream buffer = new MemoryStream(decrypted.Length);
				OA6Bvcw5c6sRoHtrn5v(buffer, 0L);
				jQuBQZaqvo4M7gJ6Sdr(buffer, decrypted, 0, decrypted.Length);
				OA6Bvcw5c6sRoHtrn5v(buffer, 0L);
				// The wrapper is built while the MemoryStream is still open and positioned at 0.
				// ApplyConfig reads only through the wrapper.
				CsvSupport.BufferStream stream = new CsvSupport.BufferStream(buffer);
				buffer.Close();
				ApplyConfig(stream);
				// Only non-empty values are resolved. Empty ones stay empty rather than becoming
				// the file's directory.
				if (Iv.Length > 0)
				{
					Iv = ResolvePath(path, Iv);
				}
				if (bkiBN4aIZGnkqOip1mQ(KeyName) > 0)
				{
					KeyName = ResolvePath(path, KeyName);
				}
				if (bkiBN4aIZGnkqOip1mQ(Author) > 0)
				{
					Author = ResolvePath(path, Author);
				}
				if (bkiBN4aIZGnkqOip1mQ(Description) > 0)
				{
					Description = ResolvePath(path, Description);
				}
				if (bkiBN4aIZGnkqOip1mQ(Password) > 0)
				{
					Password = ResolvePath(path, Password);
				}
				if (bkiBN4aIZGnkqOip1mQ(Salt) > 0)
				{
					Salt = ResolvePath(path, Salt);
				}
			}

			/// <summary>
			/// Decrypts an in-memory payload and applies it as settings. Unlike LoadFromFile, no
			/// paths are resolved, because there is no file location to resolve against.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetPayload(byte[] payload)
			{
				MemoryStream source = new MemoryStream();
				jQuBQZaqvo4M7gJ6Sdr(source, payload, 0, payload.Length);
				CsvSupport support = new CsvSupport();
				byte[] decrypted = support.DecryptStreamToBytes(source, true);
				MemoryStream buffer = new MemoryStream(decrypted.Length);
				OA6Bvcw5c6sRoHtrn5v(buffer, 0L);
				buffer.Write(decrypted, 0, decrypted.Length);
				buffer.Position = 0L;
				CsvSupport.BufferStream stream = new CsvSupport.BufferStream(buffer);
				Xfyp6TaFNhQUSIvW3p8(buffer);
				ApplyConfig(stream);
			}

			/// <summary>
			/// When signed is true, the payload must decrypt to a record holding content and a
			/// signature. When it is false, the decrypted bytes are loaded directly as a licence.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void ApplyPayload(byte[] payload, bool signed, CsvSupport.CredentialFile owner)
			{
				if (signed)
				{
					MemoryStream source = new MemoryStream();
					jQuBQZaqvo4M7gJ6Sdr(source, payload, 0, payload.Length);
					CsvSupport support = new CsvSupport();
					byte[] decrypted = (byte[])KeLFF9wMMdjqCbD5RGw(support, source, true);
					MemoryStream buffer = new MemoryStream(decrypted.Length);
					OA6Bvcw5c6sRoHtrn5v(buffer, 0L);
					jQuBQZaqvo4M7gJ6Sdr(buffer, decrypted, 0, decrypted.Length);
					OA6Bvcw5c6sRoHtrn5v(buffer, 0L);
					CsvSupport.BufferStream stream = new CsvSupport.BufferStream(buffer);
					Xfyp6TaFNhQUSIvW3p8(buffer);
					// Content and signature are both fields of one record read from the decrypted
					// stream. Both must be present before verification can run.
					CsvSupport.ConfigRecord record = (CsvSupport.ConfigRecord)hNS5b0woaEWMuEJMuih(GetStreamSource(stream), LookupString(12142));
					byte[] content = (byte[])d0GZAiwaYFSc3k1bTNN(XBT023w9c9nRS0VfoKR(record, StringTable.StringLookup.c1xF64inI(12190)));
					byte[] signature = (byte[])d0GZAiwaYFSc3k1bTNN(XBT023w9c9nRS0VfoKR(record, LookupString(12220)));
					// Verification uses the owner's cipher rather than this instance's, so a
					// nested file can be checked against its parent's key.
					if (nfltXPwY3IKmSHoiaR0(GetAlgorithm(owner.Cipher), content, signature))
					{
						// On a valid signature, the inner content is applied through the unsigned
						// branch. That inner call sets Persist to false, and the outer call then
						// overwrites it with true.
						ApplyPayload(content, false, owner);
					}
					else
					{
						// On a bad signature, the current algorithm is cleared and replaced with
						// an empty table, so no earlier key material stays in use.
						if (Cipher != null && GetAlgorithm(Cipher) != null)
						{
							ClearAlgorithm(Cipher.tNKpSNevYR());
						}
						Cipher = new CsvSupport.ByteTable();
					}
				}
				else
				{
					MemoryStream source = new MemoryStream();
					source.Write(payload, 0, payload.Length);
					CsvSupport support = new CsvSupport();
					byte[] decrypted = (byte[])KeLFF9wMMdjqCbD5RGw(support, source, true);
					MemoryStream buffer = new MemoryStream(decrypted.Length);
					OA6Bvcw5c6sRoHtrn5v(buffer, 0L);
					jQuBQZaqvo4M7gJ6Sdr(buffer, decrypted, 0, decrypted.Length);
					buffer.Position = 0L;
					CsvSupport.BufferStream stream = new CsvSupport.BufferStream(buffer);
					Xfyp6TaFNhQUSIvW3p8(buffer);
					LoadLicense(stream);
				}
				// Set last, so the outermost call's flag wins over any value set by the recursive
				// call.
				Persist = signed;
			}

			/// <summary>
			/// Returns a decrypted stream positioned at 0. The caller owns it.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CsvSupport.BufferStream DecodeBlob(byte[] data)
			{
				MemoryStream source = new MemoryStream();
				jQuBQZaqvo4M7gJ6Sdr(source, data, 0, data.Length);
				CsvSupport support = new CsvSupport();
				byte[] decrypted = (byte[])KeLFF9wMMdjqCbD5RGw(support, source, true);
				MemoryStream buffer = new MemoryStream(decrypted.Length);
				OA6Bvcw5c6sRoHtrn5v(buffer, 0L);
				buffer.Write(decrypted, 0, decrypted.Length);
				OA6Bvcw5c6sRoHtrn5v(buffer, 0L);
				return new CsvSupport.BufferStream(buffer);
			}

			/// <summary>
			/// Any failure, whether in I/O, decryption or parsing, is swallowed. The cipher is
			/// reset to an empty table, so callers see no exception and must check the cipher state
			/// instead.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void LoadFromPath(string path, bool signed, CsvSupport.CredentialFile owner)
			{
				try
				{
					FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
					OA6Bvcw5c6sRoHtrn5v(file, 0L);
					byte[] data = new byte[DryYmDwsibTWa2o1AOF(file)];
					IOaVEnwPJW0o6TZaqaE(file, data, 0, data.Length);
					Xfyp6TaFNhQUSIvW3p8(file);
					ApplyPayload(data, signed, owner);
				}
				catch
				{
					if (Cipher != null && Cipher.tNKpSNevYR() != null)
					{
						ClearAlgorithm(GetAlgorithm(Cipher));
					}
					Cipher = new CsvSupport.ByteTable();
				}
			}

			/// <summary>
			/// Same reset behaviour as LoadFromPath, but for a payload already held in memory.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void TryApplyPayload(byte[] payload, bool signed, CsvSupport.CredentialFile owner)
			{
				try
				{
					ApplyPayload(payload, signed, owner);
				}
				catch
				{
					if (Cipher != null && GetAlgorithm(Cipher) != null)
					{
						ClearAlgorithm(GetAlgorithm(Cipher));
					}
					Cipher = new CsvSupport.ByteTable();
				}
			}

			/// <summary>
			/// The file is read fully before decoding, so memory use scales with file size.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CsvSupport.BufferStream OpenEncryptedFile(string path)
			{
				FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
				OA6Bvcw5c6sRoHtrn5v(file, 0L);
				byte[] data = new byte[DryYmDwsibTWa2o1AOF(file)];
				IOaVEnwPJW0o6TZaqaE(file, data, 0, data.Length);
				Xfyp6TaFNhQUSIvW3p8(file);
				return DecodeBlob(data);
			}

			/// <summary>
			/// Reads the settings directly from the path without any decryption step, then resolves
			/// the stored paths the same way as LoadFromFile.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void ReadSettings(string path)
			{
				ApplyConfig(new CsvSupport.BufferStream(path));
				if (bkiBN4aIZGnkqOip1mQ(Iv) > 0)
				{
					Iv = ResolvePath(path, Iv);
				}
				if (bkiBN4aIZGnkqOip1mQ(KeyName) > 0)
				{
					KeyName = ResolvePath(path, KeyName);
				}
				if (bkiBN4aIZGnkqOip1mQ(Author) > 0)
				{
					Author = ResolvePath(path, Author);
				}
				if (bkiBN4aIZGnkqOip1mQ(Description) > 0)
				{
					Description = ResolvePath(path, Description);
				}
				if (bkiBN4aIZGnkqOip1mQ(Password) > 0)
				{
					Password = ResolvePath(path, Password);
				}
				if (bkiBN4aIZGnkqOip1mQ(Salt) > 0)
				{
					Salt = ResolvePath(path, Salt);
				}
			}

			/// <summary>
			/// Runs once per AppDomain, before first use of this type.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			static CredentialFile()
			{
				H267scwgiYG2Yp9sEt9();
			}


			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object LookupString(int id)
			{
				return StringTable.StringLookup.c1xF64inI(id);
			}

			/// <summary>
			/// Local time, so the value shifts with the machine's time zone and daylight saving.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static DateTime GetNow()
			{
				return DateTime.Now;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Color GetWhite()
			{
				return Color.White;
			}

			/// <summary>
			/// Alpha is always 255. Each component must be 0 to 255, or Color.FromArgb throws
			/// ArgumentException.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Color MakeColor(int red, int green, int blue)
			{
				return Color.FromArgb(red, green, blue);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsEnabled()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsDisabled()
			{
				return false;
			}

			/// <summary>
			/// These helpers cast their object arguments. An argument of the wrong type throws
			/// InvalidCastException.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetAlgorithm(object table)
			{
				return ((CsvSupport.ByteTable)table).tNKpSNevYR();
			}

			/// <summary>
			/// Releases the algorithm's resources. The instance should not be used after this call.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ClearAlgorithm(object algorithm)
			{
				((AsymmetricAlgorithm)algorithm).Clear();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InvokeConfigure(object record, object first, object second, object third)
			{
				((CsvSupport.ConfigRecord)record).sYosFP29bx((string)first, (string)second, (string)third);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetProvider(object table)
			{
				return ((CsvSupport.ByteTable)table).tmapPgbym2();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatStrings(object first, object second)
			{
				return string.Concat((string)first, (string)second);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetKeyName(object table)
			{
				return ((CsvSupport.ByteTable)table).haLEV1CqQR();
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
				return ((string)text).Replace((string)oldValue, (string)newValue);
			}

			/// <summary>
			/// Returns false once the enumeration is exhausted. Key and Value must only be read
			/// after a true result.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AdvanceEnumerator(object enumerator)
			{
				return ((IEnumerator)enumerator).MoveNext();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatThreeStrings(object first, object second, object third)
			{
				return string.Concat((string)first, (string)second, (string)third);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ApplyRecord(object reader, object record)
			{
				((CsvSupport.IConfigReader)reader).kags1rxNUr((CsvSupport.ConfigRecord)record);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ColorToObject(Color color)
			{
				return CsvSupport.ColorConverter.QKWZlVkHf0(color);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetStreamSource(object stream)
			{
				return ((CsvSupport.BufferStream)stream).Store();
			}
		}
	}
}
