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
		private string PrimaryKey = "";

		private string AlternateKey = "";

		private string KeyHex = "";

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

		private static string psfaps6Dvx = "";

		private static bool Meha7IvnNi;

		private static string SlotText12 = "";

		private static bool EimaOa4NyO;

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
			ResetSession();
			PrimaryKey = (string)BoxInt(494);
			KeyHex = ByteTransforms.Qim2yZOru(562);
			AlternateKey = (string)BoxInt(598);
			AlternateIv = (string)BoxInt(666);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptFile(string path, bool useAlternate)
		{
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			byte[] array = new byte[GetStreamLength(fileStream)];
			ReadStream(fileStream, array, 0, array.Length);
			MemoryStream memoryStream = new MemoryStream();
			WriteStream(memoryStream, array, 0, array.Length);
			CloseStream(fileStream);
			return EncryptStreamToBytes(memoryStream, useAlternate);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EncryptStringToFile(string text, string path)
		{
			byte[] array = (byte[])GetEncodedBytes(Encoding.Unicode, text);
			MemoryStream memoryStream = new MemoryStream();
			memoryStream.Write(array, 0, array.Length);
			byte[] array2 = EncryptStreamToBytes(memoryStream, true);
			Directory.CreateDirectory((string)GetDirectory(path));
			FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
			WriteStream(fileStream, array2, 0, array2.Length);
			CloseStream(fileStream);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DecryptFileToString(string path)
		{
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
			byte[] array = new byte[GetStreamLength(fileStream)];
			fileStream.Read(array, 0, array.Length);
			fileStream.Close();
			MemoryStream memoryStream = new MemoryStream();
			WriteStream(memoryStream, array, 0, array.Length);
			byte[] array2 = DecryptStreamToBytes(memoryStream, true);
			return (string)DecodeBytes(GetUnicodeEncoding(), array2, 0, array2.Length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] DecryptFileWithKey(string path, byte[] key)
		{
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			byte[] array = new byte[GetStreamLength(fileStream)];
			ReadStream(fileStream, array, 0, array.Length);
			CloseStream(fileStream);
			return DecryptBytes(array, key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptStreamToBytes(MemoryStream source, bool useAlternate)
		{
			int errorLine = 0;
			try
			{
				string text = PrimaryKey;
				string text2 = KeyHex;
				if (useAlternate)
				{
					text = AlternateKey;
					text2 = AlternateIv;
				}
				byte[] array = new byte[GetTextLength(text)];
				for (int i = 0; i < GetTextLength(text); i++)
				{
					array[i] = CharToByte(GetCharAt(text, i));
				}
				byte[] array2 = new byte[GetTextLength(text2)];
				for (int j = 0; j < GetTextLength(text2); j++)
				{
					array2[j] = CharToByte(GetCharAt(text2, j));
				}
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateEncryptorFor(symmetricAlgorithm, array, array2);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				byte[] data = source.ToArray();
				WriteStream(cryptoStream, data, 0, data.Length);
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
					MessageBox.Show(string.Concat(ByteTransforms.Qim2yZOru(702), errorLine.ToString(), (string)BoxInt(320), ex.ToString()));
				}
				catch
				{
				}
			}
			return new byte[1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptBytes(byte[] data, byte[] iv, byte[] key)
		{
			int errorLine = 0;
			try
			{
				byte[] array2 = iv;
				byte[] array3 = key;
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateEncryptorFor(symmetricAlgorithm, array3, array2);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				byte[] input = data;
				WriteStream(cryptoStream, input, 0, input.Length);
				FlushCryptoStream(cryptoStream);
				byte[] array4 = memoryStream.ToArray();
				memoryStream.Close();
				cryptoStream.Close();
				return array4;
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
				byte[] iv = new byte[symmetricAlgorithm.BlockSize / 8];
				Array.Copy(key, iv, iv.Length);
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
				string text = PrimaryKey;
				string text2 = KeyHex;
				if (useAlternate)
				{
					text = AlternateKey;
					text2 = AlternateIv;
				}
				byte[] array = new byte[text.Length];
				for (int i = 0; i < GetTextLength(text); i++)
				{
					array[i] = Convert.ToByte(GetCharAt(text, i));
				}
				byte[] array2 = new byte[text2.Length];
				for (int j = 0; j < GetTextLength(text2); j++)
				{
					array2[j] = Convert.ToByte(GetCharAt(text2, j));
				}
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateEncryptorFor(symmetricAlgorithm, array, array2);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				byte[] input = data;
				WriteStream(cryptoStream, input, 0, input.Length);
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
			return new byte[1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] EncryptStreamWithKey(MemoryStream source, byte[] key, bool useAlternate)
		{
			int errorLine = 0;
			try
			{
				string text = KeyHex;
				if (useAlternate)
				{
					text = AlternateIv;
				}
				byte[] array2 = key;
				byte[] array3 = new byte[GetTextLength(text)];
				for (int i = 0; i < GetTextLength(text); i++)
				{
					array3[i] = CharToByte(GetCharAt(text, i));
				}
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				ICryptoTransform cryptoTransform = symmetricAlgorithm.CreateEncryptor(array2, array3);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				byte[] array6 = (byte[])ToByteArray(source);
				WriteStream(cryptoStream, array6, 0, array6.Length);
				cryptoStream.FlushFinalBlock();
				byte[] array5 = (byte[])ToByteArray(memoryStream);
				CloseStream(memoryStream);
				CloseStream(cryptoStream);
				return array5;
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
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] DecryptFileToBytes(string path, bool useAlternate)
		{
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			byte[] array = new byte[fileStream.Length];
			fileStream.Read(array, 0, array.Length);
			MemoryStream memoryStream = new MemoryStream();
			WriteStream(memoryStream, array, 0, array.Length);
			fileStream.Close();
			return DecryptStreamToBytes(memoryStream, useAlternate);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] DecryptStreamToBytes(MemoryStream source, bool useAlternate)
		{
			try
			{
				string text2 = PrimaryKey;
				string text = KeyHex;
				if (useAlternate)
				{
					text2 = AlternateKey;
					text = AlternateIv;
				}
				byte[] array2 = new byte[GetTextLength(text2)];
				for (int i = 0; i < GetTextLength(text2); i++)
				{
					array2[i] = CharToByte(GetCharAt(text2, i));
				}
				byte[] array = new byte[GetTextLength(text)];
				for (int j = 0; j < GetTextLength(text); j++)
				{
					array[j] = CharToByte(text[j]);
				}
				SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)CreateProvider();
				SetCipherMode(symmetricAlgorithm, CipherMode.CBC);
				ICryptoTransform cryptoTransform = (ICryptoTransform)CreateDecryptorFor(symmetricAlgorithm, array2, array);
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
				byte[] array4 = source.ToArray();
				WriteStream(cryptoStream, array4, 0, array4.Length);
				cryptoStream.FlushFinalBlock();
				byte[] array3 = (byte[])ToByteArray(memoryStream);
				CloseStream(memoryStream);
				CloseStream(cryptoStream);
				return array3;
			}
			catch
			{
				throw;
			}
		}
	}
}
