using System;
using System.Security.Cryptography;
using System.Xml;
using dufOQLVV1RChLJ7BUS;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		internal partial class HashComparer
		{
			/// <summary>
			/// The DER DigestInfo prefix of an MD5 digest, with the byte at 13 (the last arc of the
			/// algorithm id, checked on its own as 5) cleared.
			/// </summary>
			static HashComparer()
			{
				digestInfoPrefix = new byte[] { 0x30, 0x20, 0x30, 0x0C, 0x06, 0x08, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x02, 0x00, 0x05, 0x00, 0x04, 0x10 };
			}

			/// <summary>
			/// Reads the element's text as a base64 number when its name is the one wanted.
			/// </summary>
			private static bool TryReadNumber(XmlTextReader reader, string elementName, string name, ref BigNumber value)
			{
				if (elementName != name)
				{
					return false;
				}
				value = new BigNumber(Convert.FromBase64String(reader.ReadElementString()));
				return true;
			}

			/// <summary>
			/// Left-pads with zero bytes to the given length.
			/// </summary>
			private byte[] PadToLength(byte[] data, int length)
			{
				if (data.Length >= length)
				{
					return data;
				}
				byte[] result = new byte[length];
				Array.Copy(data, 0, result, length - data.Length, data.Length);
				return result;
			}

			private bool BytesEqual(byte[] left, int leftIndex, byte[] right, int rightIndex, int count)
			{
				for (int i = 0; i < count; i++)
				{
					if (left[leftIndex + i] != right[rightIndex + i])
					{
						return false;
					}
				}
				return true;
			}

			internal static XmlNodeType ReadNodeType(object reader) { return ((XmlTextReader)reader).MoveToContent(); }
			internal static object GetReaderName(object reader) { return ((XmlTextReader)reader).Name; }
			internal static void SkipNode(object reader) { ((XmlTextReader)reader).Read(); }
			internal static void ReadPastEnd(object reader) { ((XmlTextReader)reader).Read(); }
			internal static object LookupText(int id) { return ByteTransforms.GetText(id); }
			internal static bool AreEqual(object left, object right) { return left == right; }
			internal static object ToBytes(object value) { return ((BigNumber)value).GetBytes(); }
			internal static object PowMod(object value, object exponent, object modulus) { return ((BigNumber)value).ModPow((BigNumber)exponent, (BigNumber)modulus); }
			internal static object ComputeHash(object data) { using (MD5 md5 = MD5.Create()) { return md5.ComputeHash((byte[])data); } }
		}
	}
}
