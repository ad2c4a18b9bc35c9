/*
 * Single-call adapters over framework APIs: each takes untyped object arguments, casts them to the
 * concrete type and forwards to one method, so a wrong argument type surfaces as an
 * InvalidCastException at the cast rather than at compile time.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace pLdwZPwK1eRUE1aNPf {
internal sealed partial class LicenseCore {
    internal sealed partial class ForwardingCalls {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadBytes(object reader, int count) {
            // Can return fewer than count bytes when the stream ends early; callers must check the
            // length.
            return ((BinaryReader)reader).ReadBytes(count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader) {
            ((BinaryReader)reader).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object stream) {
            ((Stream)stream).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLine(object reader) {
            // Returns null once the reader has no more lines.
            return ((TextReader)reader).ReadLine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitText(object text, object separators) {
            // Adjacent separators yield empty strings in the result; a null or empty separator
            // array splits on white space.
            return ((string)text).Split((char[])separators);
        }

        /// <summary>
        /// FromXmlString replaces the algorithm's key with the one in the XML and throws on
        /// malformed input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadXmlKey(object algorithm, object xml) {
            ((AsymmetricAlgorithm)algorithm).FromXmlString((string)xml);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTextLength(object text) {
            // Throws if text is null, since the cast succeeds but reading Length does not.
            return ((string)text).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable) {
            ((IDisposable)disposable).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextEquals(object left, object right) {
            // String == compares by value and tolerates null on either side; two nulls are equal.
            return (string)left == (string)right;
        }

        /// <summary>
        /// Fills every byte of the buffer in place, so its length chooses how many random bytes are
        /// produced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillRandomBytes(object generator, object buffer) {
            ((RandomNumberGenerator)generator).GetBytes((byte[])buffer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToCharArray(object text) {
            return ((string)text).ToCharArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte ParseByte(object text) {
            // Convert.ToByte returns 0 for null, and throws for non-numeric text or values outside
            // 0 to 255, such as "256".
            return Convert.ToByte((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToXmlKey(object algorithm, bool includePrivate) {
            // With includePrivate true the XML also carries the private key parameters.
            return ((AsymmetricAlgorithm)algorithm).ToXmlString(includePrivate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64Text(object bytes) {
            return Convert.ToBase64String((byte[])bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveString(int id) {
            return dufOQLVV1RChLJ7BUS.ByteTransforms
            .GetString(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object first, object second, object third) {
            // string.Concat treats null parts as empty strings.
            return string.Concat((string)first, (string)second, (string)third);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesBytes(object provider, object data, object signature) {
            // Passes data then signature, in that order, to HashComparer.VerifySignature and
            // returns its verdict.
            return ((HashComparer)provider).VerifySignature((byte[])data, (byte[])signature);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunInitializer() {
            RuntimeBootstrap.DependencyLoader
            .Initialize();
        }
    }
}
}
