/*
 * Verifies license data with a self-contained RSA implementation and supplies small forwarding
 * helpers to the rest of LicenseCore. CipherState holds static one-line wrappers that cast object
 * arguments to string, list, WMI, encoding or drawing types and forward them to framework calls or
 * to other LicenseCore members such as the drive-serial and combined-identifier sources.
 * HashComparer extends RSA and keeps its key as BigNumber fields. A key must be loaded from XML or
 * from RSAParameters before any block operation. VerifySignature hashes the data, applies the
 * public exponent to the signature through EncryptBlock, then checks the PKCS#1 v1.5 layout and
 * compares the embedded digest.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Drawing;
using System.Management;
using dufOQLVV1RChLJ7BUS;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		internal partial class CipherState
		{
			/// <summary>
			/// Every wrapper here carries NoInlining, so the JIT keeps each one as a separate call
			/// instead of merging its body into the caller. The bodies only cast their object
			/// arguments and forward them.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool AlwaysFalse() { return false; }
			/// <summary>
			/// ForwardFlagsOne and ForwardFlagsThree both reach BuildFormattedText, while Two and
			/// Four reach BuildAssembledText. All four pass their flags through unchanged and in
			/// order.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ForwardFlagsOne(bool first, bool second, bool third, bool fourth) { return LicenseCore.BuildFormattedText(first, second, third, fourth); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ForwardFlagsTwo(bool first, bool second, bool third, bool fourth) { return LicenseCore.BuildAssembledText(first, second, third, fourth); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ForwardFlagsThree(bool first, bool second, bool third, bool fourth) { return LicenseCore.BuildFormattedText(first, second, third, fourth); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ForwardFlagsFour(bool first, bool second, bool third, bool fourth) { return LicenseCore.BuildAssembledText(first, second, third, fourth); }
			/// <summary>
			/// This hands off to AppInitializer.Startup.Initialize, whereas InvokeLocalRoutine
			/// below calls RunInitialization in this class.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void TriggerExternalRoutine() { AppInitializer.Startup.Initialize(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ConcatThreeStrings(object first, object second, object third) { return string.Concat((string)first, (string)second, (string)third); }
			/// <summary>
			/// Convert.ToByte parses decimal text, so "12" gives 12, while "256" throws
			/// OverflowException and non-numeric text throws FormatException.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static byte ParseByte(object text) { return Convert.ToByte((string)text); }
			/// <summary>
			/// The three-argument FromArgb gives an opaque colour with alpha 255, and any component
			/// outside 0 to 255 throws ArgumentException.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static Color MakeColorFromArgb(int red, int green, int blue) { return Color.FromArgb(red, green, blue); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void DrawIconOnGraphics(object graphics, object icon, int x, int y) { ((Graphics)graphics).DrawIcon((Icon)icon, x, y); }
			/// <summary>
			/// ToUpper without arguments uses the current culture's casing rules.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ToUpperText(object text) { return ((string)text).ToUpper(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object ReplaceText(object text, object oldValue, object newValue) { return ((string)text).Replace((string)oldValue, (string)newValue); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object TrimText(object text) { return ((string)text).Trim(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static int GetStringLength(object text) { return ((string)text).Length; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void InvokeLocalRoutine() { RunInitialization(); }
			/// <summary>
			/// The string operator compares contents ordinally, and two nulls count as equal.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool StringNotEquals(object left, object right) { return (string)left != (string)right; }
			/// <summary>
			/// ArrayList.Contains matches through Equals, so a boxed value equal to a stored one is
			/// found.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool ListContains(object list, object item) { return ((ArrayList)list).Contains(item); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetUnicodeEncoding() { return Encoding.Unicode; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetDriveSerialValue() { return LicenseCore.GetDriveSerialNumber(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object TransformBytes(object data) { return ByteTransforms.Transform((byte[])data); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetCombinedIdentifierValue() { return LicenseCore.GetCombinedIdentifier(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object EncodeString(object encoding, object text) { return ((Encoding)encoding).GetBytes((string)text); }
			/// <summary>
			/// Callers walk WMI results with these wrappers: QueryManagementObjects, then
			/// GetManagementEnumerator, then MoveNextManagement returning true before each
			/// GetManagementCurrent, then DisposeObject.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetManagementEnumerator(object collection) { return ((ManagementObjectCollection)collection).GetEnumerator(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetManagementProperty(object managementObject, object propertyName) { return ((ManagementBaseObject)managementObject)[(string)propertyName]; }
			/// <summary>
			/// ArrayList.Add returns the zero-based index at which the item was stored.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static int AddToList(object list, object item) { return ((ArrayList)list).Add(item); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool MoveNextManagement(object enumerator) { return ((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).MoveNext(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void DisposeObject(object disposable) { ((IDisposable)disposable).Dispose(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetFirstAdapterAddressValue() { return LicenseCore.NestedSource.GetFirstAdapterAddress(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object QueryManagementObjects(object searcher) { return ((ManagementObjectSearcher)searcher).Get(); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool StringEquals(object left, object right) { return (string)left == (string)right; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static char GetCharAt(object text, int index) { return ((string)text)[index]; }
			/// <summary>
			/// Convert.ToChar(int) throws OverflowException outside 0 to 65535.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static char IntToChar(int value) { return Convert.ToChar(value); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static object GetManagementCurrent(object enumerator) { return ((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).Current; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void LoadDependencies() { RuntimeBootstrap.DependencyLoader.LoadAll(); }
		}

		internal partial class HashComparer : RSA
		{
			/// <summary>
			/// The 18 bytes that VerifyPkcs1Block compares against the signed block. Because that
			/// block's byte at offset 13 is zeroed before the comparison, this prefix must hold
			/// zero at that offset for a match.
			/// </summary>
			private static byte[] digestInfoPrefix;
			/// <summary>
			/// The exact block length, in bytes, that every encrypt, decrypt and verify call
			/// requires.
			/// </summary>
			private int keySizeBytes;
			/// <summary>
			/// The modulus and exponent form the public key. The remaining BigNumber fields hold
			/// private parts and stay null when the loaded key lacks them.
			/// </summary>
			private BigNumber modulus;
			private BigNumber exponent;
			private BigNumber primeP;
			private BigNumber primeQ;
			private BigNumber dmodP;
			private BigNumber dmodQ;
			private BigNumber crtCoefficient;
			private BigNumber privateExponent;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public HashComparer()
			{
				// 128 bytes corresponds to a 1024-bit key.
				keySizeBytes = 128;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public HashComparer(int keySize)
			{
				// Converts bits to bytes with integer division, so 2048 gives 256 and 1020 gives
				// 127.
				keySizeBytes = keySize / 8;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void FromXmlString(string xmlString)
			{
				StringReader stringReader = new StringReader(xmlString);
				XmlTextReader reader = new XmlTextReader(stringReader);
				string elementName = null;
				XmlNodeType nodeType;
				// Every field is cleared first so that values from an earlier key cannot survive
				// when this XML omits an element.
				privateExponent = null;
				modulus = exponent = primeP = primeQ = dmodP = dmodQ = crtCoefficient = null;
				while (true)
				{
					nodeType = ReadNodeType(reader);
					switch (nodeType)
					{
						// None marks the end of input. Any element that was never seen leaves its
						// field null.
						case XmlNodeType.None:
							return;
						case XmlNodeType.Element:
							elementName = (string)GetReaderName(reader);
							// Each TryReadNumber checks the element name against one expected name
							// and fills the matching field. The && chain stops at the first match,
							// so only elements matching no name reach SkipNode.
							if (!TryReadNumber(reader, elementName, (string)LookupText(1790), ref modulus)
								&& !TryReadNumber(reader, elementName, (string)LookupText(1808), ref exponent)
								&& !TryReadNumber(reader, elementName, (string)LookupText(1828), ref primeP)
								&& !TryReadNumber(reader, elementName, (string)LookupText(1834), ref primeQ)
								&& !TryReadNumber(reader, elementName, (string)LookupText(1840), ref dmodP)
								&& !TryReadNumber(reader, elementName, (string)LookupText(1848), ref dmodQ)
								&& !TryReadNumber(reader, elementName, ByteTransforms.GetText(1856), ref crtCoefficient)
								&& !TryReadNumber(reader, elementName, (string)LookupText(1876), ref privateExponent))
							{
								SkipNode(reader);
							}
							break;
						// Closing tags are stepped over so the loop can continue with the next
						// sibling.
						case XmlNodeType.EndElement:
							ReadPastEnd(reader);
							break;
						// Any other node kind aborts with ArgumentException, and fields read
						// before that point keep their values.
						default:
							throw new ArgumentException();
					}
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void ImportParameters(RSAParameters parameters)
			{
				// The modulus and exponent are wrapped without a null check, while each private
				// part becomes null when its array is absent. That null is what DecryptBlock tests
				// before using the private exponent.
				modulus = new BigNumber(parameters.Modulus);
				exponent = new BigNumber(parameters.Exponent);
				primeP = (AreEqual(parameters.P, null) ? null : new BigNumber(parameters.P));
				primeQ = (AreEqual(parameters.Q, null) ? null : new BigNumber(parameters.Q));
				dmodP = (AreEqual(parameters.DP, null) ? null : new BigNumber(parameters.DP));
				dmodQ = (AreEqual(parameters.DQ, null) ? null : new BigNumber(parameters.DQ));
				crtCoefficient = (AreEqual(parameters.InverseQ, null) ? null : new BigNumber(parameters.InverseQ));
				privateExponent = (AreEqual(parameters.D, null) ? null : new BigNumber(parameters.D));
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override RSAParameters ExportParameters(bool includePrivateParameters)
			{
				// default(RSAParameters) leaves every array null, so a public-only export carries
				// only the modulus and exponent.
				RSAParameters parameters = default(RSAParameters);
				parameters.Modulus = (byte[])ToBytes(modulus);
				parameters.Exponent = (byte[])ToBytes(exponent);
				if (!includePrivateParameters)
				{
					return parameters;
				}
				parameters.P = (byte[])ToBytes(primeP);
				parameters.Q = (byte[])ToBytes(primeQ);
				parameters.DP = (byte[])ToBytes(dmodP);
				parameters.DQ = dmodQ.GetBytes();
				parameters.InverseQ = (byte[])ToBytes(crtCoefficient);
				parameters.D = (byte[])ToBytes(privateExponent);
				return parameters;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public byte[] EncryptBlock(byte[] data)
			{
				// The input must match the key size exactly. A 127-byte array with a 128-byte key
				// is rejected even if its value is small.
				if (data.Length != keySizeBytes)
				{
					throw new ArgumentException((string)LookupText(1882));
				}
				if (AreEqual(modulus, null))
				{
					throw new ArgumentException((string)LookupText(1954));
				}
				// The bytes are read as one number, which must be below the modulus or the modular
				// result would not map back to the same input.
				BigNumber number = new BigNumber(data);
				if (number >= modulus)
				{
					throw new ArgumentException(ByteTransforms.GetText(1980));
				}
				// Computes data^exponent mod modulus. With toy values modulus 33 and exponent 3,
				// input 4 gives 64 mod 33 = 31.
				number = number.ModPow(exponent, modulus);
				byte[] result = number.GetBytes();
				// The result is brought to keySizeBytes, so a value with leading zero bytes still
				// fills a whole block. VerifyPkcs1Block depends on this when it reads block[0].
				return PadToLength(result, keySizeBytes);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public byte[] DecryptBlock(byte[] data)
			{
				if (data.Length != keySizeBytes)
				{
					throw new ArgumentException((string)LookupText(1882));
				}
				// Decryption needs the private exponent, which stays null after importing a
				// public-only key.
				if (AreEqual(privateExponent, null))
				{
					throw new ArgumentException(ByteTransforms.GetText(2026));
				}
				BigNumber number = new BigNumber(data);
				if (number >= modulus)
				{
					throw new ArgumentException(ByteTransforms.GetText(1980));
				}
				// Computes data^privateExponent mod modulus. Continuing the toy case with private
				// exponent 7, 31^7 mod 33 = 4, which recovers the original input.
				number = (BigNumber)PowMod(number, privateExponent, modulus);
				byte[] result = (byte[])ToBytes(number);
				return PadToLength(result, keySizeBytes);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public bool VerifyPkcs1Block(byte[] hash, byte[] signature)
			{
				// A signature of the wrong length returns false here instead of letting
				// EncryptBlock throw.
				int signatureLength = signature.Length;
				if (signatureLength != keySizeBytes)
				{
					return false;
				}
				// Applying the public exponent to the signature yields the padded block that the
				// signer produced.
				byte[] block = EncryptBlock(signature);
				// A valid block starts with the bytes 00 01.
				if (block[0] != 0)
				{
					return false;
				}
				if (block[1] != 1)
				{
					return false;
				}
				int blockLength = block.Length;
				int index = 2;
				// Scans the FF padding up to the 00 separator. Any other byte fails, and reaching
				// the last byte without finding a zero also fails.
				while (true)
				{
					if (index >= blockLength - 1)
					{
						return false;
					}
					byte current = block[index];
					if (current == 0)
					{
						break;
					}
					if (current != 255)
					{
						return false;
					}
					index++;
				}
				// Steps past the 00 separator to the start of the digest structure.
				index++;
				int remaining = blockLength - index;
				// 34 bytes are expected: the 18-byte prefix plus a 16-byte hash. For a 128-byte
				// key, that leaves 128 − 3 − 34 = 91 bytes of FF.
				if (remaining != 34)
				{
					return false;
				}
				// Byte 13 of the prefix region must be 5. It is then set to zero so that the
				// 18-byte comparison against digestInfoPrefix can match.
				if (block[index + 13] != 5)
				{
					return false;
				}
				block[index + 13] = 0;
				if (!BytesEqual(block, index, digestInfoPrefix, 0, 18))
				{
					return false;
				}
				// The final 16 bytes must equal the first 16 bytes of hash, so hash needs at least
				// 16 bytes.
				return BytesEqual(block, index + 18, hash, 0, 16);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public bool VerifySignature(byte[] data, byte[] signature)
			{
				// The computed hash goes straight into the PKCS#1 check, which compares only its
				// first 16 bytes.
				byte[] hash = (byte[])ComputeHash(data);
				return VerifyPkcs1Block(hash, signature);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override byte[] EncryptValue(byte[] rgb)
			{
				// The RSA base-class entry points route to the same length-checked block
				// operations.
				return EncryptBlock(rgb);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override byte[] DecryptValue(byte[] rgb)
			{
				return DecryptBlock(rgb);
			}

			public override string KeyExchangeAlgorithm
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					// The algorithm name comes from LookupText rather than from a literal.
					return (string)LookupText(2068);
				}
			}
		}
	}
}
