/*
 * Encrypts and decrypts byte arrays, memory streams and files with a symmetric cipher in CBC mode,
 * using the provider returned by CreateProvider. Key and IV bytes come either from caller-supplied
 * arrays or from one of two configured text pairs, primary or alternate, which the constructor
 * sets and the useAlternate flags choose between. The file methods read the whole file into
 * memory, copy it into a MemoryStream and pass that to the stream methods, so file size is bounded
 * by memory. EncryptStringToFile and DecryptFileToString form a matching pair: both use the
 * alternate pair and UTF-16 text. On failure, some encrypt methods show a message box and return a
 * one-byte array, while others rethrow.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using dufOQLVV1RChLJ7BUS;

namespace pLdwZPwK1eRUE1aNPf
{

	internal sealed partial class LicenseCore
	{
		/// <summary>
		/// Each character of this text becomes one key byte, so its character count is the key
		/// length in bytes; for example, a 32-character text gives a 32-byte key.
		/// </summary>
		private string PrimaryKey = "";

		private string AlternateKey = "";

		/// <summary>
		/// Converted character by character into IV bytes like the key text, so its length must
		/// match the cipher's block size in bytes.
		/// </summary>
		private string PrimaryIv = "";

		private string AlternateIv = "";

		private static string SlotText01 = "";

		private static bool SlotFlag01;

		private static string SlotText02 = "";

		private static bool SlotFlag02;

		private static string SlotText03 = "";

		private static bool SlotFlag03;

		private static string SlotText04 = "";

		private static bool SlotFlag04;

		private static string SlotText05 = "";

		private static bool SlotFlag05;

		private static string SlotText06 = "";

		private static bool SlotFlag06;

		private static string SlotText07 = "";

		private static bool SlotFlag07;

		private static string SlotText08 = "";

		private static bool SlotFlag08;

		private static string SlotText09 = "";

		private static bool SlotFlag09;

		private static string SlotText10 = "";

		private static bool SlotFlag10;

		private static string SlotText11 = "";

		private static bool SlotFlag11;

		private static string SlotText12 = "";

		private static bool SlotFlag12;

		private static string SlotText13 = "";

		private static bool SlotFlag13;

		private static string SlotText14 = "";

		private static bool SlotFlag14;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ValidateIvLength()
		{
			string text = ByteTransforms.Qim2yZOru(436);
			if (text.Length == 12)
			{
				text = (string)ConcatStrings(text, BoxInt(488));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseCore()
		{
			// ResetSession runs first, and then all four key and IV texts are assigned; every
			// configured-key method reads these fields.
			ResetSession();
			PrimaryKey = (string)BoxInt(494);
			PrimaryIv = ByteTransforms.Qim2yZOru(562);
			AlternateKey = (string)BoxInt(598);
			AlternateIv = (string)BoxInt(666);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptFile(string path, bool useAlternate)
		{
			// FileShare.Read lets other readers open the file while it is loaded, but writers are
			// refused.
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			byte[] fileBytes = new byte[GetStreamLength(fileStream)];
			ReadStream(fileStream, fileBytes, 0, fileBytes.Length);
			MemoryStream memoryStream = new MemoryStream();
			WriteStream(memoryStream, fileBytes, 0, fileBytes.Length);
			// The file is closed before encryption, so only the in-memory copy is encrypted.
			CloseStream(fileStream);
			return EncryptStreamToBytes(memoryStream, useAlternate);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EncryptStringToFile(string text, string path)
		{
			// Encoding.Unicode produces two bytes per UTF-16 code unit, so "AB" becomes 4
			// plaintext bytes; DecryptFileToString must decode with the same encoding.
			byte[] textBytes = (byte[])GetEncodedBytes(Encoding.Unicode, text);
			MemoryStream memoryStream = new MemoryStream();
			memoryStream.Write(textBytes, 0, textBytes.Length);
			// Always uses the alternate pair. If encryption fails, the one-byte fallback array is
			// what gets written to the file.
			byte[] encrypted = EncryptStreamToBytes(memoryStream, true);
			// The parent directory is created first, because FileMode.Create only overwrites or
			// creates the file itself.
			Directory.CreateDirectory((string)GetDirectory(path));
			FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
			WriteStream(fileStream, encrypted, 0, encrypted.Length);
			CloseStream(fileStream);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DecryptFileToString(string path)
		{
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
			byte[] fileBytes = new byte[GetStreamLength(fileStream)];
			fileStream.Read(fileBytes, 0, fileBytes.Length);
			fileStream.Close();
			MemoryStream memoryStream = new MemoryStream();
			WriteStream(memoryStream, fileBytes, 0, fileBytes.Length);
			// Uses the alternate pair to match EncryptStringToFile; a file written with the
			// primary pair will not decrypt correctly here.
			byte[] decrypted = DecryptStreamToBytes(memoryStream, true);
			return (string)DecodeBytes(GetUnicodeEncoding(), decrypted, 0, decrypted.Length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] DecryptFileWithKey(string path, byte[] key)
		{
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			byte[] fileBytes = new byte[GetStreamLength(fileStream)];
			ReadStream(fileStream, fileBytes, 0, fileBytes.Length);
			CloseStream(fileStream);
			// The IV is not stored in the file; DecryptBytes derives it from the leading bytes of
			// key.
			return DecryptBytes(fileBytes, key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptStreamToBytes(MemoryStream source, bool useAlternate)
		{
			int errorLine = 0;
			try
			{
				string keyText = PrimaryKey;
				string ivText = PrimaryIv;
				if (useAlternate)
				{
					keyText = AlternateKey;
					ivText = AlternateIv;
				}
				// The key and IV arrays are sized by character count, and CharToByte maps each
				// character to one byte.
				byte[] keyBytes = new byte[GetTextLength(keyText)];
				for (int i = 0; i < GetTextLength(keyText); i++)
				{
					keyBytes[i] = CharToByte(GetCharAt(keyText, i));
				}
				byte[] ivBytes = new byte[GetTextLength(ivText)];
				for (int j = 0; j < GetTextLength(ivText); j++)
				{
					ivBytes[j] = CharToByte(GetCharAt(ivText, j));
				}
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				// CBC chains blocks, so the same key and IV must be used again for decryption.
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateEncryptorFor(symmetricAlgorithm, keyBytes, ivBytes);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				byte[] data = source.ToArray();
				WriteStream(cryptoStream, data, 0, data.Length);
				// FlushFinalBlock writes the last padded block into memoryStream; reading the
				// buffer before this step would lose the tail of the ciphertext.
				cryptoStream.FlushFinalBlock();
				byte[] result = (byte[])ToByteArray(memoryStream);
				memoryStream.Close();
				cryptoStream.Close();
				return result;
			}
			catch (Exception ex)
			{
				try
				{
					// Failures from showing the message are swallowed, so the error path never
					// throws.
					MessageBox.Show(string.Concat(ByteTransforms.Qim2yZOru(702), errorLine.ToString(), (string)BoxInt(320), ex.ToString()));
				}
				catch
				{
				}
			}
			// Reached only after an exception, so callers get a single zero byte instead of an
			// exception.
			return new byte[1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptBytes(byte[] data, byte[] iv, byte[] key)
		{
			int errorLine = 0;
			try
			{
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateEncryptorFor(symmetricAlgorithm, key, iv);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				WriteStream(cryptoStream, data, 0, data.Length);
				FlushCryptoStream(cryptoStream);
				byte[] result = memoryStream.ToArray();
				memoryStream.Close();
				cryptoStream.Close();
				return result;
			}
			catch (Exception ex)
			{
				try
				{
					ShowMessage(string.Concat((string)BoxInt(702), errorLine.ToString(), ByteTransforms.Qim2yZOru(320), ex.ToString()));
				}
				catch
				{
				}
				// After the message is shown, the original exception is rethrown, unlike
				// EncryptStreamToBytes.
				throw;
			}
		}

		/// <summary>
		/// The inverse of EncryptBytes for a given key; the IV is the key's first block. A
		/// failure is thrown to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] DecryptBytes(byte[] data, byte[] key)
		{
			try
			{
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				// The IV length is the block size in bytes; a 128-bit block gives 16 bytes copied
				// from key[0..15]. Array.Copy throws if key is shorter than that.
				byte[] iv = new byte[symmetricAlgorithm.BlockSize / 8];
				Array.Copy(key, iv, iv.Length);
				// Ciphertext from EncryptBytes decrypts here only if it was encrypted with an IV
				// equal to these leading key bytes.
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateDecryptorFor(symmetricAlgorithm, key, iv);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				WriteStream(cryptoStream, data, 0, data.Length);
				FlushCryptoStream(cryptoStream);
				byte[] result = (byte[])ToByteArray(memoryStream);
				CloseStream(memoryStream);
				CloseStream(cryptoStream);
				return result;
			}
			catch
			{
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptWithConfiguredKey(byte[] data, bool useAlternate)
		{
			int errorLine = 0;
			try
			{
				string keyText = PrimaryKey;
				string ivText = PrimaryIv;
				if (useAlternate)
				{
					keyText = AlternateKey;
					ivText = AlternateIv;
				}
				// Works like EncryptStreamToBytes but takes a byte array directly. Convert.ToByte
				// throws OverflowException for any character above 255, which the catch below
				// turns into the one-byte result.
				byte[] keyBytes = new byte[keyText.Length];
				for (int i = 0; i < GetTextLength(keyText); i++)
				{
					keyBytes[i] = Convert.ToByte(GetCharAt(keyText, i));
				}
				byte[] ivBytes = new byte[ivText.Length];
				for (int j = 0; j < GetTextLength(ivText); j++)
				{
					ivBytes[j] = Convert.ToByte(GetCharAt(ivText, j));
				}
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateEncryptorFor(symmetricAlgorithm, keyBytes, ivBytes);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				WriteStream(cryptoStream, data, 0, data.Length);
				FlushCryptoStream(cryptoStream);
				byte[] result = (byte[])ToByteArray(memoryStream);
				memoryStream.Close();
				CloseStream(cryptoStream);
				return result;
			}
			catch (Exception ex)
			{
				try
				{
					MessageBox.Show((string)ConcatFour(BoxInt(702), errorLine.ToString(), BoxInt(320), ex.ToString()));
				}
				catch
				{
				}
			}
			// Failure result, matching EncryptStreamToBytes: one zero byte, with no exception
			// reaching the caller.
			return new byte[1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptStreamWithKey(MemoryStream source, byte[] key, bool useAlternate)
		{
			int errorLine = 0;
			try
			{
				// Only the IV comes from configuration here; the key array comes from the caller,
				// so its length must be valid for the provider.
				string ivText = PrimaryIv;
				if (useAlternate)
				{
					ivText = AlternateIv;
				}
				byte[] ivBytes = new byte[GetTextLength(ivText)];
				for (int i = 0; i < GetTextLength(ivText); i++)
				{
					ivBytes[i] = CharToByte(GetCharAt(ivText, i));
				}
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				// Calls the provider's CreateEncryptor directly instead of the CreateEncryptorFor
				// wrapper used elsewhere; the key and IV arguments are in the same order.
				ICryptoTransform cryptoTransform = symmetricAlgorithm.CreateEncryptor(key, ivBytes);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				byte[] plain = (byte[])ToByteArray(source);
				WriteStream(cryptoStream, plain, 0, plain.Length);
				cryptoStream.FlushFinalBlock();
				byte[] result = (byte[])ToByteArray(memoryStream);
				CloseStream(memoryStream);
				CloseStream(cryptoStream);
				return result;
			}
			catch (Exception ex)
			{
				try
				{
					MessageBox.Show(string.Concat((string)BoxInt(702), errorLine.ToString(), (string)BoxInt(320), ex.ToString()));
				}
				catch
				{
				}
				// Rethrown after the message box, as in EncryptBytes.
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] DecryptFileToBytes(string path, bool useAlternate)
		{
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			// fileStream.Length is a long; the array allocation throws for files too large to hold
			// in one array.
			byte[] fileBytes = new byte[fileStream.Length];
			fileStream.Read(fileBytes, 0, fileBytes.Length);
			MemoryStream memoryStream = new MemoryStream();
			WriteStream(memoryStream, fileBytes, 0, fileBytes.Length);
			fileStream.Close();
			// The file is already closed here; decryption works only on the in-memory copy.
			return DecryptStreamToBytes(memoryStream, useAlternate);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] DecryptStreamToBytes(MemoryStream source, bool useAlternate)
		{
			try
			{
				string keyText = PrimaryKey;
				string ivText = PrimaryIv;
				if (useAlternate)
				{
					keyText = AlternateKey;
					ivText = AlternateIv;
				}
				// The key and IV must be rebuilt from the same text pair that encrypted the data,
				// or the output will be wrong or decryption will throw.
				byte[] keyBytes = new byte[GetTextLength(keyText)];
				for (int i = 0; i < GetTextLength(keyText); i++)
				{
					keyBytes[i] = CharToByte(GetCharAt(keyText, i));
				}
				byte[] ivBytes = new byte[GetTextLength(ivText)];
				for (int j = 0; j < GetTextLength(ivText); j++)
				{
					ivBytes[j] = CharToByte(ivText[j]);
				}
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateDecryptorFor(symmetricAlgorithm, keyBytes, ivBytes);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				byte[] plain = source.ToArray();
				WriteStream(cryptoStream, plain, 0, plain.Length);
				// Final-block processing happens here, so corrupted input or a mismatched key
				// usually surfaces as an exception from this call. The catch rethrows it
				// unchanged, with no message box.
				cryptoStream.FlushFinalBlock();
				byte[] result = (byte[])ToByteArray(memoryStream);
				CloseStream(memoryStream);
				CloseStream(cryptoStream);
				return result;
			}
			catch
			{
				throw;
			}
		}
	}
}
