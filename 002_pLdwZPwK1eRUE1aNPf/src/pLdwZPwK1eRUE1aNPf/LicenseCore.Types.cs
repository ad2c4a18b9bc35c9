using System;
using System.Runtime.InteropServices;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		/// <summary>
		/// Kind of one line: a key line is Default, a comment line kept in a section is Pseudo.
		/// </summary>
		internal enum LineKind
		{
			Empty,
			Section,
			Default,
			Pseudo
		}

		internal enum ParseState
		{
			Standard,
			Extended,
			ColonSeparated
		}

		internal enum WriterState
		{
			Start,
			Preamble,
			Section,
			Closed
		}

		internal enum ReadState
		{
			Initial,
			Interactive,
			EndOfFile,
			Closed
		}

		/// <summary>
		/// IP_ADAPTER_INFO, up to the hardware address.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		internal struct AdapterInfo
		{
			public IntPtr Next;
			public int ComboIndex;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string AdapterName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
			public string Description;
			public uint AddressLength;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public byte[] Address;
		}

		internal enum StoragePropertyId
		{
			StorageDeviceProperty = 0
		}

		internal enum StorageQueryType
		{
			PropertyStandardQuery = 0
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct StoragePropertyQuery
		{
			public StoragePropertyId PropertyId;
			public StorageQueryType QueryType;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
			public byte[] AdditionalParameters;
		}

		/// <summary>
		/// STORAGE_DEVICE_DESCRIPTOR, up to the serial number offset.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct StorageDeviceDescriptor
		{
			public uint Version;
			public uint Size;
			public byte DeviceType;
			public byte DeviceTypeModifier;
			public byte RemovableMedia;
			public byte CommandQueueing;
			public uint VendorIdOffset;
			public uint ProductIdOffset;
			public uint ProductRevisionOffset;
			public uint SerialNumberOffset;
		}
	}
}
