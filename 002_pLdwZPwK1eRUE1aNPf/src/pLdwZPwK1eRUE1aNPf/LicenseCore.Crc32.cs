/*
 * Computes the standard reflected CRC-32 through a 256-entry lookup table that is shared by all
 * callers and built at most once. The static constructor allocates the table and sets the IEEE
 * polynomial 0xEDB88320, but leaves the table empty, so SetPolynomial, SetPolynomialFromInt,
 * SetPolynomialFromLong, InitializeDefault or InitializeTable must run before any hash or
 * ComputeHash throws. The text hashes encode a string and feed its bytes to ComputeHash, and
 * ToHexString formats each result byte through a resolved format string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace pLdwZPwK1eRUE1aNPf {
internal sealed partial class LicenseCore {
    internal sealed partial class Crc32 {
        private static uint[] Table;
        private static uint PolynomialValue;
        /// <summary>
        /// Set only when SetPolynomial finishes the table; once true, later polynomial changes are
        /// ignored and the first polynomial wins.
        /// </summary>
        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Crc32() {
            RunStaticInit();
            InitializeInstance(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Crc32() {
            RuntimeBootstrap.DependencyLoader
            .Initialize();
            RunStaticInit();
            Table = new uint[256];
            PolynomialValue = 3988292384u;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static bool IsInitialized() {
            return initialized;
        }

        [CLSCompliant(false)]
        public static uint Polynomial {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Before the table is built this still reports the static default, even though no
                // hash can yet use it.
                return PolynomialValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [CLSCompliant(false)]
        public static void SetPolynomial(uint polynomial) {
            if (initialized) {
                return;
            }
            PolynomialValue = polynomial;
            // Each entry is the CRC of one byte: index 128 shifts out seven zero bits, then its
            // last set bit triggers the XOR, so Table[128] equals the polynomial.
            for (uint index = 0u; index < 256u; index++) {
                uint value = index;
                for (uint bit = 8u; bit > 0u; bit--) {
                    if ((value & 1u) == 0u) {
                        value >>= 1;
                    } else {
                        value = value >> 1 ^ PolynomialValue;
                    }
                }
                Table[index] = value;
            }
            initialized = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPolynomialFromInt(int value) {
            // Reinterprets the int's bits as unsigned, so -1 becomes 0xFFFFFFFF rather than
            // failing.
            byte[] bytes = BitConverter.GetBytes(value);
            uint polynomial = BitConverter.ToUInt32(bytes, 0);
            InitializeTable(polynomial);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPolynomialFromLong(long value) {
            // Keeps only the low 32 bits; higher bits of value are dropped.
            SetPolynomial((uint)(value & 0xFFFFFFFFu));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeDefault() {
            InitializeTable(3988292384u);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ComputeHash(byte[] data) {
            if (!initialized) {
                throw new InvalidOperationException((string)ResolveText(2476));
            }
            uint length = (uint)data.Length;
            // Starts from all ones and inverts at the end; for empty data the loop is skipped and
            // the result is zero, returned as four zero bytes.
            uint crc = uint.MaxValue;
            for (uint index = 0u; index < length; index++) {
                // The & binds before the ^, so the table index is the data byte XOR the low eight
                // bits of crc.
                crc = crc >> 8 ^ Table[data[index] ^ crc & 255u];
            }
            uint result = crc ^ uint.MaxValue;
            // BitConverter uses the machine's byte order, so on little-endian hosts the low byte
            // of the CRC comes first.
            return (byte[])UIntToBytes(result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ComputeAsciiHash(string text) {
            // Encoding.ASCII turns characters outside ASCII into '?', so such characters hash as
            // '?'.
            return (byte[])ComputeBoxedTextHash(text, Encoding.ASCII);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToHexString(string text) {
            string result = "";
            byte[] hash = (byte[])ComputeBoxedTextHash(text, GetAsciiEncoding());
            for (int index = 0; index < hash.Length; index++) {
                result += hash[index].ToString((string)ResolveText(996));
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ComputeTextHash(string text, Encoding encoding) {
            byte[] bytes = encoding.GetBytes(text);
            return ComputeHash(bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunStaticInit() {
            AppInitializer.Startup
            .Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeTable(uint polynomial) {
            SetPolynomial(polynomial);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveText(int id) {
            return dufOQLVV1RChLJ7BUS.ByteTransforms
            .GetString(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UIntToBytes(uint value) {
            return BitConverter.GetBytes(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeBoxedTextHash(object text, object encoding) {
            return ComputeTextHash(
            (string)text, (Encoding)encoding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAsciiEncoding() {
            return Encoding.ASCII;
        }
    }
}
}
