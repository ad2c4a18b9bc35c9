/*
 * Wraps single framework and program calls in non-inlined static helpers that take and return
 * object, and defines an RSA key holder used to check signatures. The management helpers are meant
 * to run in sequence: get a collection from a class or searcher, enumerate it with MoveNext before
 * reading Current, read properties, then dispose the enumerator and collection. ISignatureVerifier
 * loads a key from XML or RSAParameters into BigNumber fields and raises blocks to the public or
 * private exponent modulo the modulus. VerifySignature uses the public-key result and accepts a
 * signature only if it decodes to a padded block ending in an 18-byte prefix and the expected
 * 16-byte digest.
 */
namespace App.Reporting {
    internal sealed partial class CsvSupport {
        internal partial class ColorConverter {
            /// <summary>
            /// Every wrapper here is marked NoInlining, so each stays a distinct method at run
            /// time, and each casts its object arguments inside, so a value of the wrong type fails
            /// there with InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void BuildCrcTable() {
                CsvSupport.Crc32.BuildDefaultTable();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object parts) {
                // string.Concat treats null elements as empty strings, but a null array throws
                // ArgumentNullException.
                return string.Concat((string[])parts);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallComposePrimaryText(bool first, bool second, bool third, bool fourth) {
                return CsvSupport.ComposePrimaryText(first, second, third, fourth);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallComposeProtectedText(bool first, bool second, bool third, bool fourth) {
                return CsvSupport.ComposeProtectedText(first, second, third, fourth);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallComposeSecondaryText(bool first, bool second, bool third, bool fourth) {
                return CsvSupport.ComposeSecondaryText(first, second, third, fourth);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void RunWarmup() {
                global::Bootstrap.Bootstrapper.Warmup();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object Concat3(object first, object second, object third) {
                // Null arguments count as empty, so "a", null, "c" gives "ac".
                return string.Concat((string)first, (string)second, (string)third);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static byte ParseByte(object text) {
                // Convert.ToByte returns 0 for a null string and throws FormatException for
                // non-numeric text or OverflowException above 255, such as "300".
                return System.Convert.ToByte((string)text);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void DrawIcon(object graphics, object icon, int x, int y) {
                ((System.Drawing.Graphics)graphics).DrawIcon((System.Drawing.Icon)icon, x, y);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ToUpper(object text) {
                // ToUpper uses the current culture, so the result can differ between machines with
                // different culture settings.
                return ((string)text).ToUpper();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetLength(object text) {
                return ((string)text).Length;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void RunCollectHardwareIds() {
                CollectHardwareIds();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StringsDiffer(object left, object right) {
                // After the casts this is string value comparison, character by character, not a
                // reference check; two nulls count as equal.
                return (string)left != (string)right;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ListContains(object list, object item) {
                // ArrayList.Contains scans linearly and calls Equals on each element, so it costs
                // one comparison per stored item.
                return ((System.Collections.ArrayList)list).Contains(item);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetUnicodeEncoding() {
                // Encoding.Unicode is UTF-16 little-endian, two bytes per character for the basic
                // plane.
                return System.Text.Encoding.Unicode;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallGetBiosSerial() {
                return CsvSupport.GetBiosSerial();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object EncodeString(object encoding, object text) {
                // With the Unicode encoding, "AB" becomes the four bytes 41 00 42 00.
                return ((System.Text.Encoding)encoding).GetBytes((string)text);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object TransformBytes(object data) {
                return global::StringTable.StringLookup.Transform((byte[])data);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallBuildFingerprint() {
                return CsvSupport.BuildFingerprint();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallGetAdapterAddress() {
                return CsvSupport.AdapterInfo.GetAdapterAddress();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int ListAdd(object list, object item) {
                // Returns the zero-based index of the new element, so the third item added to an
                // empty list returns 2.
                return ((System.Collections.ArrayList)list).Add(item);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetInstances(object managementClass) {
                // GetInstances returns a collection whose enumeration queries WMI, so failures can
                // surface later in MoveNext rather than here.
                return ((System.Management.ManagementClass)managementClass).GetInstances();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetCollectionEnumerator(object collection) {
                return ((System.Management.ManagementObjectCollection)collection).GetEnumerator();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetProperty(object managementObject, object propertyName) {
                // The indexer returns null when the property exists but holds no value, so callers
                // must handle null before casting or trimming.
                return ((System.Management.ManagementBaseObject)managementObject)[(string)propertyName];
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool MoveNext(object enumerator) {
                // MoveNext must return true before GetCurrent is read; reading Current first has
                // no object to return.
                return ((System.Management.ManagementObjectCollection.ManagementObjectEnumerator)enumerator).MoveNext();
            }

            /// <summary>
            /// The enumerator and the collection hold WMI resources, so both should pass through
            /// here once iteration ends.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void DisposeObject(object disposable) {
                ((System.IDisposable)disposable).Dispose();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallReadSecondManagementValue() {
                return CsvSupport.ReadSecondManagementValue();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SearcherGet(object searcher) {
                // Get runs the searcher's query and returns a collection that is enumerated the
                // same way as GetInstances results.
                return ((System.Management.ManagementObjectSearcher)searcher).Get();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetCurrent(object enumerator) {
                return ((System.Management.ManagementObjectCollection.ManagementObjectEnumerator)enumerator).Current;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StringsEqual(object left, object right) {
                // Same value comparison as StringsDiffer with the result inverted.
                return (string)left == (string)right;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object TrimString(object text) {
                // Trim removes whitespace from both ends, so " ABC " becomes "ABC"; a string of
                // spaces becomes empty.
                return ((string)text).Trim();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static char CharAt(object text, int index) {
                // An index at or past the length throws IndexOutOfRangeException.
                return ((string)text)[index];
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static char ToChar(int value) {
                // Values outside 0 to 65535 throw OverflowException; 65 gives 'A'.
                return System.Convert.ToChar(value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void RunProgramBootstrap() {
                global::Bootstrap2.ProgramBootstrap.Initialize();
            }
        }

        internal partial class ISignatureVerifier : System.Security.Cryptography.RSA {
            /// <summary>
            /// Shared by every instance; VerifySignature reads only its first 18 bytes, with the
            /// position matching block offset 13 expected to be zero.
            /// </summary>
            private static byte[] digestPrefix;
            /// <summary>
            /// Key size in bytes; Apply methods and VerifySignature reject input of any other
            /// length.
            /// </summary>
            private int keyLength;
            /// <summary>
            /// Modulus and exponent form the public key; both are required by ApplyPublicKey.
            /// </summary>
            private CsvSupport.BigNumber modulus;
            private CsvSupport.BigNumber exponent;
            private CsvSupport.BigNumber p;
            private CsvSupport.BigNumber q;
            private CsvSupport.BigNumber dp;
            private CsvSupport.BigNumber dq;
            private CsvSupport.BigNumber inverseQ;
            /// <summary>
            /// Private exponent; ApplyPrivateKey refuses to run while it is null.
            /// </summary>
            private CsvSupport.BigNumber d;

            public ISignatureVerifier() {
                // 128 bytes corresponds to a 1024-bit key.
                this.keyLength = 128;
            }

            public ISignatureVerifier(int e) {
                // Converts bits to bytes with integer division, so 2048 gives 256 and 1020 gives
                // 127.
                this.keyLength = e / 8;
            }

            public override void FromXmlString(string e) {
                System.IO.StringReader o = new System.IO.StringReader(e);
                System.Xml.XmlTextReader doc = new System.Xml.XmlTextReader(o);
                doc.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                doc.XmlResolver = null;
                string td;
                System.Xml.XmlNodeType zs;
                // Clearing every field first means a component missing from the XML stays null
                // instead of keeping a value from a previously loaded key.
                modulus = exponent = p = q = dp = dq = inverseQ = d = null;
                // The loop ends only when ReadNodeType reports None, which is the reader's end of
                // input.
                for (; ; ) {
                    zs = ReadNodeType(doc);
                    switch (zs) {
                        case System.Xml.XmlNodeType.None:
                            return;

                        case System.Xml.XmlNodeType.Element:
                            td = (string)GetElementName(doc);
                            // The element name is tried against each field's tag in turn, and the
                            // || chain stops at the first TryReadField that matches.
                            if (TryReadField(doc, td, global::StringTable.StringLookup.GetString(1790), ref modulus) || TryReadField(doc, td, global::StringTable.StringLookup.GetString(1808), ref exponent) || TryReadField(doc, td, global::StringTable.StringLookup.GetString(1828), ref p) || TryReadField(doc, td, global::StringTable.StringLookup.GetString(1834), ref q) || TryReadField(doc, td, global::StringTable.StringLookup.GetString(1840), ref dp) || TryReadField(doc, td, global::StringTable.StringLookup.GetString(1848), ref dq) || TryReadField(doc, td, global::StringTable.StringLookup.GetString(1856), ref inverseQ) || TryReadField(doc, td, global::StringTable.StringLookup.GetString(1876), ref d)) {
                                continue;
                            }
                            // Elements that match no field are consumed so the loop moves past
                            // them.
                            ConsumeElement(doc);
                            continue;

                        case System.Xml.XmlNodeType.EndElement:
                            ConsumeEndElement(doc);
                            continue;

                        default:
                            // Any other node type reported by the helper, such as text outside a
                            // known field, aborts the load with ArgumentException.
                            throw new System.ArgumentException();
                    }
                }
            }

            public override void ImportParameters(System.Security.Cryptography.RSAParameters e) {
                // Modulus and exponent are converted unconditionally, while each private component
                // becomes null when absent, giving a public-only key.
                this.modulus = new CsvSupport.BigNumber(e.Modulus);
                this.exponent = new CsvSupport.BigNumber(e.Exponent);
                this.p = e.P != null ? new CsvSupport.BigNumber(e.P) : null;
                this.q = e.Q != null ? new CsvSupport.BigNumber(e.Q) : null;
                this.dp = e.DP != null ? new CsvSupport.BigNumber(e.DP) : null;
                this.dq = e.DQ != null ? new CsvSupport.BigNumber(e.DQ) : null;
                this.inverseQ = e.InverseQ != null ? new CsvSupport.BigNumber(e.InverseQ) : null;
                this.d = e.D != null ? new CsvSupport.BigNumber(e.D) : null;
            }

            public override System.Security.Cryptography.RSAParameters ExportParameters(bool e) {
                System.Security.Cryptography.RSAParameters zO = new System.Security.Cryptography.RSAParameters();
                zO.Modulus = this.modulus.GetBytes();
                zO.Exponent = this.exponent.GetBytes();
                // Private components are exported only on request; a public-only export leaves P
                // through D null.
                if (e) {
                    zO.P = this.p.GetBytes();
                    zO.Q = this.q.GetBytes();
                    zO.DP = this.dp.GetBytes();
                    zO.DQ = this.dq.GetBytes();
                    zO.InverseQ = this.inverseQ.GetBytes();
                    zO.D = this.d.GetBytes();
                }
                return zO;
            }

            public byte[] ApplyPublicKey(byte[] e) {
                // A short block, even one a leading zero shorter, is rejected rather than padded.
                if (e.Length != this.keyLength) {
                    throw new System.ArgumentException(global::StringTable.StringLookup.GetString(1882));
                }
                if (object.ReferenceEquals(this.modulus, null)) {
                    throw new System.ArgumentException(global::StringTable.StringLookup.GetString(1954));
                }
                CsvSupport.BigNumber value = new CsvSupport.BigNumber(e);
                // RSA needs the input value below the modulus; equal or larger values would not
                // round-trip.
                if (value >= this.modulus) {
                    throw new System.ArgumentException(global::StringTable.StringLookup.GetString(1980));
                }
                // Computes value raised to the public exponent modulo the modulus.
                value = (CsvSupport.BigNumber)ModPow(value, this.exponent, this.modulus);
                // The result goes through PadToLength with keyLength, so VerifySignature's fixed
                // offsets apply to a block sized by the key.
                return this.PadToLength(value.GetBytes(), this.keyLength);
            }

            public byte[] ApplyPrivateKey(byte[] e) {
                if (e.Length != this.keyLength) {
                    throw new System.ArgumentException(global::StringTable.StringLookup.GetString(1882));
                }
                if (object.ReferenceEquals(this.d, null)) {
                    throw new System.ArgumentException(global::StringTable.StringLookup.GetString(2026));
                }
                CsvSupport.BigNumber value = new CsvSupport.BigNumber(e);
                if (value >= this.modulus) {
                    throw new System.ArgumentException(global::StringTable.StringLookup.GetString(1980));
                }
                // Same as ApplyPublicKey but raises the value to the private exponent d.
                value = (CsvSupport.BigNumber)ModPow(value, this.d, this.modulus);
                return this.PadToLength(value.GetBytes(), this.keyLength);
            }

            public bool VerifySignature(byte[] e, byte[] o) {
                int ug;
                byte[] doc;
                int zs, td;
                ug = o.Length;
                // Checked before decrypting so a wrong-length signature returns false instead of
                // ApplyPublicKey's exception.
                if (ug != this.keyLength) {
                    return false;
                }
                doc = this.ApplyPublicKey(o);
                // The decoded block must start with 00 01, the PKCS #1 v1.5 signature padding
                // header.
                if (doc[0] != 0) {
                    return false;
                }
                if (doc[1] != 1) {
                    return false;
                }
                zs = doc.Length;
                // Scans the FF padding run for the 00 separator; any other byte, or no separator
                // before the last byte, fails, and an empty FF run is accepted.
                for (td = 2; ; td++) {
                    if (td >= zs - 1) {
                        return false;
                    }
                    if (doc[td] == 0) {
                        break;
                    }
                    if (doc[td] != 0xff) {
                        return false;
                    }
                }
                // Moves td past the separator to the first byte of the digest data.
                td++;
                // The data after the separator must be exactly 34 bytes, the 18-byte prefix plus
                // the 16-byte digest; with a 128-byte block the separator must sit at index 93,
                // leaving 91 FF bytes.
                if (zs - td != 34) {
                    return false;
                }
                if (doc[td + 13] != 5) {
                    return false;
                }
                // The checked byte is set to zero in the decoded block so the following prefix
                // comparison matches a zero at that position in digestPrefix.
                doc[td + 13] = 0x0;
                if (!this.BytesEqual(doc, td, digestPrefix, 0, 18)) {
                    return false;
                }
                // The last 16 bytes of the block must equal the first 16 bytes of the supplied
                // digest e.
                return this.BytesEqual(doc, td + 18, e, 0, 16);
            }
        }
    }
}
