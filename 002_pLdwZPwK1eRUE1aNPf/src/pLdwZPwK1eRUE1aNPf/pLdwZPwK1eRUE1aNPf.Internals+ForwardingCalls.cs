using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace pLdwZPwK1eRUE1aNPf {
internal sealed partial class LicenseCore {
    internal sealed partial class ForwardingCalls {
        /// <summary>
        /// These wrappers take object and cast inside, so an argument of the wrong type fails with
        /// InvalidCastException at the call, not at compile time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadBytes(object e, int o) {
            // Can return fewer than o bytes when the stream ends early; callers must check the
            // length.
            return ((BinaryReader)e).ReadBytes(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseReader(object e) {
            ((BinaryReader)e).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object e) {
            ((Stream)e).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLine(object e) {
            // Returns null at end of input, which callers use as the stop signal.
            return ((TextReader)e).ReadLine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitText(object e, object o) {
            // Splits on any one of the given characters; adjacent separators give empty entries.
            return ((string)e).Split((char[])o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadXmlKey(object e, object o) {
            ((AsymmetricAlgorithm)e).FromXmlString((string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTextLength(object e) {
            return ((string)e).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object e) {
            ((IDisposable)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextEquals(object e, object o) {
            // Compares by string value, not reference; two nulls compare equal.
            return (string)e == (string)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillRandomBytes(object e, object o) {
            ((RandomNumberGenerator)e).GetBytes((byte[])o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToCharArray(object e) {
            return ((string)e).ToCharArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte ParseByte(object e) {
            // Null gives 0; text outside 0 to 255 throws OverflowException, and non-numeric text
            // throws FormatException.
            return Convert.ToByte((string)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToXmlKey(object e, bool o) {
            // Passing true also writes the private key parameters, so the result must be handled
            // as secret.
            return ((AsymmetricAlgorithm)e).ToXmlString(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64Text(object e) {
            return Convert.ToBase64String((byte[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveString(int e) {
            return dufOQLVV1RChLJ7BUS.ByteTransforms
            .GetString(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object e, object o, object a) {
            return string.Concat((string)e, (string)o, (string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesBytes(object e, object o, object a) {
            // A false result means the signature does not match the data; it is not an error.
            return ((HashComparer)e).VerifySignature((byte[])o, (byte[])a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunInitializer() {
            RuntimeBootstrap.DependencyLoader
            .Initialize();
        }
    }
}
}
