using System;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using dufOQLVV1RChLJ7BUS;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeInstance(object instance) { AppInitializer.Startup.Initialize(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ReportFailure() { AppInitializer.Startup.Run(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResetSession() { AppInitializer.Startup.Run(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static long GetStreamLength(object stream) { return ((Stream)stream).Length; }
		/// <summary>
		/// Returns how many bytes were read, which can be fewer than count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ReadStream(object stream, byte[] buffer, int offset, int count) { return ((Stream)stream).Read(buffer, offset, count); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteStream(object stream, byte[] buffer, int offset, int count) { ((Stream)stream).Write(buffer, offset, count); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseStream(object stream) { ((Stream)stream).Close(); }
		/// <summary>
		/// Runs only once per stream; a second call throws NotSupportedException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FlushCryptoStream(object stream) { ((CryptoStream)stream).FlushFinalBlock(); }
		/// <summary>
		/// ToArray copies the whole content regardless of Position and still works after the stream
		/// is closed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToByteArray(object stream) { return ((MemoryStream)stream).ToArray(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEncodedBytes(object encoding, object text) { return ((Encoding)encoding).GetBytes((string)text); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DecodeBytes(object encoding, byte[] bytes, int index, int count) { return ((Encoding)encoding).GetString(bytes, index, count); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetUnicodeEncoding() { return Encoding.Unicode; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDirectory(object path) { return Path.GetDirectoryName((string)path); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetTextLength(object text) { return ((string)text).Length; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char GetCharAt(object text, int index) { return ((string)text)[index]; }
		/// <summary>
		/// Convert.ToByte throws OverflowException for a character above 255.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte CharToByte(char value) { return Convert.ToByte(value); }
		/// <summary>
		/// RijndaelManaged defaults to a 128-bit block and PKCS7 padding, so IVs are 16 bytes and
		/// ciphertext lengths are whole multiples of 16. Keys must be 16, 24 or 32 bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateProvider() { return new RijndaelManaged(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCipherMode(object algorithm, CipherMode mode) { ((SymmetricAlgorithm)algorithm).Mode = mode; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateEncryptorFor(object algorithm, byte[] key, byte[] iv) { return ((SymmetricAlgorithm)algorithm).CreateEncryptor(key, iv); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateDecryptorFor(object algorithm, byte[] key, byte[] iv) { return ((SymmetricAlgorithm)algorithm).CreateDecryptor(key, iv); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowMessage(object text) { MessageBox.Show((string)text); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatStrings(object first, object second) { return string.Concat((string)first, (string)second); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatThree(object first, object second, object third) { return string.Concat((string)first, (string)second, (string)third); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatFour(object first, object second, object third, object fourth) { return string.Concat((string)first, (string)second, (string)third, (string)fourth); }

		// Machine identity: the hardware reads and the texts built from them.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object BoxInt(int id) { return ByteTransforms.GetString(id); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetManagementInstances(object managementClass) { return ((ManagementClass)managementClass).GetInstances(); }
		/// <summary>
		/// The indexer throws ManagementException for a property name the class does not have, and
		/// a present property can still hold null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetManagementItem(object managementObject, object propertyName) { return ((ManagementBaseObject)managementObject)[(string)propertyName]; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPropertyDataByName(object properties, object propertyName) { return ((PropertyDataCollection)properties)[(string)propertyName]; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPropertyValue(object propertyData) { return ((PropertyData)propertyData).Value; }
		/// <summary>
		/// ToUpper uses the current culture, so the same text can upper-case differently on
		/// machines with other culture settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToUpperCase(object text) { return ((string)text).ToUpper(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatStringArray(object parts) { return string.Concat((string[])parts); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNestedSource() { return DiskSerialReader.ReadSerialNumber(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNestedInstance() { return Environment.MachineName; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveKeyMaterialL() { return GetCachedProcessorId(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveKeyMaterialM() { return GetCachedDiskSerial(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveKeyMaterialN() { return GetCachedMacAddress(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveKeyMaterialO() { return QueryDiskSerial(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveKeyMaterialP() { return QueryMacAddress(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPrimaryItem() { return GetBoardSerial(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDefaultItem() { return GetComputerUuid(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCachedItem() { return GetFirstMacAddress(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRootItem() { return GetProcessorUniqueId(); }
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNextItem() { return GetCombinedIdentifier(); }
		/// <summary>
		/// The SHA256 instance is disposed after one hash, and the result is always 32 bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ParseBytes(object data) { using (SHA256 sha = SHA256.Create()) { return sha.ComputeHash((byte[])data); } }

		/// <summary>
		/// SHA-256 of the text's Unicode (UTF-16LE) bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte[] ComputeUnicodeSha256(string text) { return (byte[])ParseBytes(Encoding.Unicode.GetBytes(text)); }
	}
}
