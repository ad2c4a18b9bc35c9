/*
 * Finds a storage serial number by opening numbered device paths, sending each a storage property
 * query through DeviceIoControl, and reading the ANSI string that sits at the serial offset given
 * in the returned descriptor. It falls back to a resolved string when no drive gives one. A second
 * class holds key material: a byte array, an XML key text and a provider object, loaded from a
 * file or text in one of several formats and written back as "base64, separator, XML". Errors in
 * almost every path are caught and swallowed, so callers see default or fallback state rather than
 * exceptions.
 */
using System;
using dufOQLVV1RChLJ7BUS;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace pLdwZPwK1eRUE1aNPf {
    internal sealed partial class LicenseCore {

        internal partial class DiskSerialReader {
            /// <summary>
            /// IOCTL_STORAGE_QUERY_PROPERTY control code; together with the property query built in
            /// the loop, it asks the driver for a storage device descriptor.
            /// </summary>
            private const uint IoctlStorageQueryProperty = 0x2D1400;

            /// <summary>
            /// Tries drive indices 0 through 15 in order and returns the first serial that is
            /// non-null and non-empty. An exception anywhere ends the scan, and the method then
            /// returns the string resolved from id 2442 instead of throwing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static string ReadSerialNumber() {
                // Locals are declared once and reassigned for each drive, so only the current
                // iteration's handle and buffers matter when the method returns early.
                string drivePath = null;
                IntPtr driveHandle = IntPtr.Zero;
                // Unlikely to be more than 16 physical drives.

                const int maxDrives = 16;

                LicenseCore.StoragePropertyQuery query;
                uint querySize = 0;
                IntPtr queryBuffer = IntPtr.Zero;
                IntPtr outputBuffer = IntPtr.Zero;
                uint bytesReturned = 0;
                LicenseCore.StorageDeviceDescriptor descriptor;
                long bufferAddress = 0;
                string serialNumber = null;

                try {
                    for (int driveIndex = 0; driveIndex < maxDrives; driveIndex++) {
                        // The device path is the resolved prefix followed by the decimal index, so
                        // index 3 appends "3".
                        drivePath = (string)ConcatStrings(ResolveString(2376), driveIndex.ToString());

                        // On Win32NT the numbered device is opened with access 0, share mode 3
                        // (read and write sharing) and OPEN_EXISTING (3); access 0 is enough for
                        // property queries. Other platforms open one fixed resolved path with
                        // disposition 1, so every iteration opens the same path.
                        if (GetPlatform(GetOsVersion()) == System.PlatformID.Win32NT) {
                            driveHandle = CreateFile(drivePath, 0, 3, IntPtr.Zero, 3, 0, IntPtr.Zero);
                        } else {
                            driveHandle = CreateFile((string)ResolveString(2414), 0, 0, IntPtr.Zero, 1, 0, IntPtr.Zero);
                        }

                        // A failed open returns -1 (INVALID_HANDLE_VALUE), in which case the query
                        // for that index is skipped.
                        if (HandleToInt(driveHandle) != -1) {
                            query = default(LicenseCore.StoragePropertyQuery);
                            query.PropertyId = LicenseCore.StoragePropertyId.StorageDeviceProperty;
                            query.QueryType = LicenseCore.StorageQueryType.PropertyStandardQuery;
                            // The query buffer size comes from the marshal size of the type
                            // resolved by token, and the structure written into it on the next
                            // lines must fit that size.
                            querySize = (uint)GetMarshalSize(Type.GetTypeFromHandle(GetTypeHandleFromToken(33554504)));
                            queryBuffer = Marshal.AllocHGlobal((int)querySize);
                            WriteStructure(query, queryBuffer, true);
                            // Fixed 1024-byte output buffer, the same size passed to
                            // DeviceIoControl; the descriptor and its trailing strings have to fit
                            // inside it.
                            outputBuffer = AllocateBuffer(1024);
                            bytesReturned = 0;

                            // On success the start of the output buffer holds the descriptor
                            // header, which is copied into a managed struct to read its offsets.
                            if (DeviceIoControl(driveHandle, IoctlStorageQueryProperty, queryBuffer, querySize, outputBuffer, 1024, ref bytesReturned, IntPtr.Zero)) {
                                descriptor = (LicenseCore.StorageDeviceDescriptor)ReadStructure(outputBuffer, GetTypeFromHandle(GetTypeHandleFromToken(33554503)));
                                // The offset for StorageDeviceDescriptor.SerialNumberOffset is used (as opposed to reading memory past the struct) as IntPtr has a different size on 32- and 64-bit systems.
                                bufferAddress = outputBuffer.ToInt64();
                                serialNumber = string.Empty;
                                // A zero offset means the device reports no serial, so
                                // serialNumber stays empty and the loop moves on to the next
                                // index.
                                if (descriptor.SerialNumberOffset != 0) {
                                    // Reads a null-terminated ANSI string from buffer address plus
                                    // offset; a buffer at 0x1000 with offset 0x60 is read from
                                    // 0x1060.
                                    serialNumber = Marshal.PtrToStringAnsi(ToIntPtr(bufferAddress + descriptor.SerialNumberOffset));
                                }

                                // The early return skips the cleanup further down, so both buffers
                                // and the handle are released here first.
                                if (serialNumber != null && GetStringLength(serialNumber) > 0) {
                                    FreeBuffer(outputBuffer);
                                    Marshal.FreeHGlobal(queryBuffer);
                                    CloseHandle(driveHandle);
                                    return serialNumber;
                                }
                            }

                            // Reached when the IOCTL fails or the serial is empty; FreeBuffer and
                            // FreeHGlobal both call Marshal.FreeHGlobal, so the order and choice
                            // of call do not matter.
                            Marshal.FreeHGlobal(outputBuffer);
                            FreeBuffer(queryBuffer);
                        }

                        // Runs for each index whether or not the open succeeded, before the next
                        // path is tried.
                        CloseHandle(driveHandle);
                    }
                } catch {
                }

                // Fallback result when no drive produced a serial or an exception ended the scan.
                return (string)ResolveString(2442);
            }

            /// <summary>
            /// The instance constructor only runs the shared startup routine through
            /// InitializeInstance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DiskSerialReader() {
                InitializeInstance();
            }

            /// <summary>
            /// Runs DependencyLoader.Initialize once, before the first use of any static member of
            /// this class.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static DiskSerialReader() {
                RuntimeBootstrap.DependencyLoader.Initialize();
            }

            /// <summary>
            /// Maps a numeric id to a string through ByteTransforms.DecodeString; ids 2376, 2414,
            /// 2442, 2460 and 2466 are used in this file.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ResolveString(int id) {
                return ByteTransforms.DecodeString(id);
            }

            /// <summary>
            /// Both arguments are cast to string, so a non-string argument throws
            /// InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object first, object second) {
                return string.Concat((string)first, (string)second);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetOsVersion() {
                return Environment.OSVersion;
            }

            /// <summary>
            /// Expects the boxed OperatingSystem returned by GetOsVersion.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static System.PlatformID GetPlatform(object operatingSystem) {
                return ((OperatingSystem)operatingSystem).Platform;
            }

            /// <summary>
            /// Converts the handle to int so it can be compared with -1.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int HandleToInt(IntPtr handle) {
                return (int)handle;
            }

            /// <summary>
            /// Resolves a metadata token to a type handle through TokenResolver; used to obtain the
            /// query and descriptor types for marshalling.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static RuntimeTypeHandle GetTypeHandleFromToken(int token) {
                return TokenResolver.TypeTokens.GetTypeHandle(token);
            }

            /// <summary>
            /// Unmanaged size of the type, used to size the query buffer.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetMarshalSize(Type type) {
                return Marshal.SizeOf(type);
            }

            /// <summary>
            /// With deleteOld true, Marshal.StructureToPtr first releases any fields of a structure
            /// already at the pointer before writing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void WriteStructure(object structure, IntPtr pointer, bool deleteOld) {
                Marshal.StructureToPtr(structure, pointer, deleteOld);
            }

            /// <summary>
            /// Allocated with AllocHGlobal, so it is released with FreeBuffer or
            /// Marshal.FreeHGlobal.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static IntPtr AllocateBuffer(int size) {
                return Marshal.AllocHGlobal(size);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) {
                return Type.GetTypeFromHandle(handle);
            }

            /// <summary>
            /// Copies unmanaged memory into a new boxed instance of the given type.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadStructure(IntPtr pointer, Type type) {
                return Marshal.PtrToStructure(pointer, type);
            }

            /// <summary>
            /// On a 32-bit process an address outside the Int32 range makes this conversion throw
            /// OverflowException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static IntPtr ToIntPtr(long address) {
                return (IntPtr)address;
            }

            /// <summary>
            /// A null argument throws; ReadSerialNumber checks for null before calling it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetStringLength(object text) {
                return ((string)text).Length;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void FreeBuffer(IntPtr pointer) {
                Marshal.FreeHGlobal(pointer);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue() {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse() {
                return false;
            }

            /// <summary>
            /// Called from the instance constructor to run AppInitializer.Startup.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InitializeInstance() {
                AppInitializer.Startup.Run();
            }
        }

        internal sealed partial class ForwardingCalls {

            /// <summary>
            /// Provider whose XML key text is loaded or exported; GetRsaProvider creates one on
            /// demand when this is null.
            /// </summary>
            private LicenseCore.HashComparer rsaProvider;
            /// <summary>
            /// Key material: 32 bytes after construction or a raw load, but any length after base64
            /// decoding.
            /// </summary>
            private byte[] keyBytes;
            /// <summary>
            /// XML key text, the part after the separator in the "base64|xml" format.
            /// </summary>
            private string keyXml;
            /// <summary>
            /// True only after a raw 32-byte file, a 32-character text or a 96-character text;
            /// false after random generation or the "base64|xml" path.
            /// </summary>
            private bool isLoaded;

            /// <summary>
            /// Empty key and XML are set first so the fields are defined even if random generation
            /// below throws; then a fresh 32-byte random key and a new provider replace them.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ForwardingCalls() {
                PrepareStatics();
                keyBytes = new byte[0];
                keyXml = "";
                InitializeInstance(this);

                try {
                    RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                    keyBytes = new byte[32];
                    rng.GetBytes(keyBytes);
                    rsaProvider = new LicenseCore.HashComparer();
                    isLoaded = false;
                } catch {
                }
            }

            /// <summary>
            /// A file exactly 32 bytes long is taken as the raw key; any other length is reread as
            /// text whose first line is "base64|xml". All exceptions are swallowed, so a file that
            /// cannot be opened leaves the state unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void LoadFromFile(string path) {
                string[] parts = null;
                try {
                    Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    BinaryReader reader = new BinaryReader(stream);

                    bool keyRead = false;

                    if (GetStreamLength(GetBaseStream(reader)) == 32) {
                        // The first call stores an array sized to the stream length; the second
                        // immediately replaces it with the array returned by ReadBytes.
                        SetKeyBytes(new byte[GetStreamLength(GetBaseStream(reader))]);
                        SetKeyBytes((byte[])ReadBytes(reader, (int)GetStreamLength(GetBaseStream(reader))));

                        keyRead = true;
                        isLoaded = true;
                    }

                    // Reader and stream are closed before the same path is reopened as text.
                    CloseReader(reader);
                    CloseStream(stream);

                    if (!keyRead) {
                        isLoaded = false;
                        StreamReader textReader = new StreamReader(path);

                        try {
                            string line = (string)ReadLine(textReader);
                            // Only the first line is used: parts[0] is the base64 key and parts[1]
                            // the XML. A line without '|' makes parts[1] throw after isLoaded is
                            // already false, and the outer catch ends the method.
                            parts = (string[])SplitText(line, new char[] { '|' });
                            keyBytes = Convert.FromBase64String(parts[0]);
                            keyXml = parts[1];
                            rsaProvider = new LicenseCore.HashComparer();
                            LoadXmlKey(GetRsaProvider(), keyXml);
                            // When the stored XML differs in length from the provider's export
                            // with the flag false, keyXml is replaced by the export with the flag
                            // true; equal lengths keep the text as given.
                            if (GetTextLength(keyXml) != GetTextLength(GetRsaProvider().ToXmlString(false))) {
                                keyXml = GetRsaProvider().ToXmlString(true);
                            }
                        } finally {
                            if (textReader != null) {
                                DisposeObject(textReader);
                            }
                        }
                    }
                } catch {
                }
            }

            /// <summary>
            /// After trimming, the length picks the format: empty gives a new random key, 32
            /// characters are the raw key, 96 characters are 32 three-character groups, and
            /// anything else is "base64|xml". A failure inside falls back to a random key with the
            /// provider reloaded from the current keyXml.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void LoadFromText(string text) {
                try {
                    text = text.Trim();
                    string[] parts;

                    try {
                        if (TextEquals(text, string.Empty) || GetTextLength(text) == 0) {
                            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                            keyBytes = new byte[32];
                            FillRandomBytes(rng, keyBytes);

                            rsaProvider = new LicenseCore.HashComparer();
                            isLoaded = false;
                        } else if (GetTextLength(text) == 32) {
                            keyBytes = new byte[32];

                            for (int index = 0; index < 32; index++) {
                                // Each char is narrowed to a byte, keeping only its low 8 bits, so
                                // 'A' gives 65.
                                keyBytes[index] = (byte)((char[])ToCharArray(text))[index];
                            }

                            isLoaded = true;
                        } else if (GetTextLength(text) == 96) {
                            keyBytes = new byte[32];

                            for (int index = 0; index < 32; index++) {
                                // Group i starts at offset i*3, so group 2 covers characters 6 to
                                // 8; ParseByte turns each group into one byte.
                                keyBytes[index] = ParseByte(text.Substring(index * 3, 3));
                            }

                            isLoaded = true;
                        } else {
                            isLoaded = false;
                            // Same layout and length check as the text branch of LoadFromFile.
                            parts = (string[])SplitText(text, new char[] { '|' });
                            keyBytes = Convert.FromBase64String(parts[0]);
                            keyXml = parts[1];

                            rsaProvider = new LicenseCore.HashComparer();
                            GetRsaProvider().FromXmlString(keyXml);
                            if (GetTextLength(keyXml) != GetTextLength(ToXmlKey(GetRsaProvider(), false))) {
                                keyXml = (string)ToXmlKey(GetRsaProvider(), true);
                            }
                        }
                    } catch {
                        // On any parse failure the key becomes 32 random bytes and the provider is
                        // reloaded from the previous keyXml; if that load throws, isLoaded is left
                        // as it was and the outer catch ends the method.
                        RNGCryptoServiceProvider fallbackRng = new RNGCryptoServiceProvider();
                        keyBytes = new byte[32];
                        FillRandomBytes(fallbackRng, keyBytes);

                        rsaProvider = new LicenseCore.HashComparer();

                        LoadXmlKey(GetRsaProvider(), keyXml);
                        isLoaded = false;
                    }
                } catch {
                }
            }

            /// <summary>
            /// Writes base64 key, separator and keyXml, the layout that LoadFromFile and
            /// LoadFromText parse back; StreamWriter replaces any existing file, and write errors
            /// are swallowed.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void SaveToFile(string path) {
                try {
                    StreamWriter writer = new StreamWriter(path);
                    try {
                        writer.Write((string)ConcatThree(ToBase64Text(keyBytes), ResolveString(2460), keyXml));
                    } finally {
                        if (writer != null) {
                            DisposeObject(writer);
                        }
                    }
                } catch {
                }
            }

            /// <summary>
            /// Same layout as SaveToFile, but exceptions are not caught here.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString() {
                return (string)ConcatThree(Convert.ToBase64String(keyBytes), ByteTransforms.DecodeString(2460), keyXml);
            }

            /// <summary>
            /// Like ToString, but the XML part is the provider's export with the flag false instead
            /// of keyXml; if that export throws, only the base64 key is returned.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string ToProtectedString() {
                try {
                    return (string)ConcatThree(ToBase64Text(keyBytes), ResolveString(2460), ToXmlKey(GetRsaProvider(), false));
                } catch {
                    return (string)ToBase64Text(keyBytes);
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public byte[] GetKeyBytes() {
                return keyBytes;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public void SetKeyBytes(byte[] value) {
                // Stores the reference as given, with no length check.
                keyBytes = value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public bool GetIsLoaded() {
                return isLoaded;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public void SetIsLoaded(bool value) {
                isLoaded = value;
            }

            /// <summary>
            /// Reads the whole file into an array sized by the stream length in a single Read call;
            /// any exception returns an empty array.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static byte[] ReadFileBytes(string path) {
                try {
                    byte[] fileBytes = null;

                    FileStream sourceStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    try {
                        fileBytes = new byte[GetStreamLength(sourceStream)];
                        sourceStream.Read(fileBytes, 0, fileBytes.Length);
                    } finally {
                        CloseStream(sourceStream);
                    }

                    return fileBytes;
                } catch {
                    return new byte[0];
                }
            }

            /// <summary>
            /// A null provider throws ArgumentNullException, which is caught at once, leaving
            /// rsaProvider null until GetRsaProvider creates one; keyBytes stays empty in both
            /// cases.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ForwardingCalls(LicenseCore.HashComparer provider) {
                AppInitializer.Startup.Run();
                keyBytes = new byte[0];
                keyXml = "";
                InitializeInstance(this);

                try {
                    if (provider == null) {
                        throw new ArgumentNullException(ByteTransforms.DecodeString(2466));
                    }

                    SetRsaProvider(provider);
                    isLoaded = false;
                } catch {
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public LicenseCore.HashComparer GetRsaProvider() {
                // Lazily creates the provider on first access, so callers get an instance unless
                // construction itself throws.
                try {
                    if (rsaProvider == null) {
                        rsaProvider = new LicenseCore.HashComparer();
                    }
                } catch {
                }

                return rsaProvider;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [System.Runtime.CompilerServices.SpecialName]
            public void SetRsaProvider(LicenseCore.HashComparer provider) {
                rsaProvider = provider;
            }

            /// <summary>
            /// Returns MatchesBytes' result and turns any exception into false, so callers see a
            /// failed check instead of a throw.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool VerifySignature(LicenseCore.HashComparer provider, byte[] data, byte[] signature) {
                try {
                    return MatchesBytes(provider, data, signature);
                } catch {
                    return false;
                }
            }

            /// <summary>
            /// Runs RunInitializer once, before the first use of any static member of this class.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static ForwardingCalls() {
                RunInitializer();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void PrepareStatics() {
                AppInitializer.Startup.Run();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ConstantTrue() {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ConstantFalse() {
                return false;
            }

            /// <summary>
            /// Casts to BinaryReader, so other argument types throw InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetBaseStream(object reader) {
                return ((BinaryReader)reader).BaseStream;
            }

            /// <summary>
            /// Length of the stream, used both for the 32-byte raw-key test and for sizing read
            /// buffers.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static long GetStreamLength(object stream) {
                return ((Stream)stream).Length;
            }
        }
    }
}
