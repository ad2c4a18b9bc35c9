/*
 * Supplies big-number helpers and Windows interop for the licensing core. ModularInverse finds an
 * inverse modulo a multiword number with the Euclidean algorithm. A set of object-typed wrappers
 * casts their arguments to BigNumber and forwards them to operators or kernel methods.
 * DiskSerialReader declares kernel32 entry points for opening a device and sending it control
 * codes, and NestedSource calls GetAdaptersInfo, grows its buffer once if needed, and formats
 * adapter hardware address bytes, returning empty results when anything fails.
 */
using System;
using dufOQLVV1RChLJ7BUS;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		private sealed partial class ArithmeticKernel
		{
			/// <summary>
			/// Returns value's inverse modulo a multiword modulus and throws ArithmeticException
			/// when their gcd is not 1. The loop keeps the last two quotients, remainders and
			/// coefficients, and from the third pass on forms p[0] - p[1]*q[0] through the
			/// multiplier. With small numbers a=7, b=3: DivRem gives 2 r 1, then 3 r 0, so r[0]=1,
			/// q[0]=2 and p=[0,1]. The result is 0 - 1*2 = -2, which is 5 mod 7, and 3*5 = 15 is 1
			/// mod 7.
			/// </summary>
			public static BigNumber ModularInverse(BigNumber value, BigNumber modulus)
			{
				// A modulus held in one word takes a separate path through Remainder and skips
				// the loop.
				if (modulus.WordCount == 1u)
				{
					return Remainder(value, modulus.Words[0]);
				}

				BigNumber[] p = new BigNumber[2];
				p[0] = 0;
				p[1] = 1;
				BigNumber[] q = new BigNumber[2];
				BigNumber[] r = new BigNumber[2];
				r[0] = 0;
				r[1] = 0;

				int step = 0;
				BigNumber a = modulus;
				BigNumber b = value;
				ModularMultiplier multiplier = new ModularMultiplier(modulus);

				while (b != 0u)
				{
					// q starts with empty slots, so waiting for the third pass ensures q[0] holds
					// a real quotient before it is used.
					if (step > 1)
					{
						BigNumber next = multiplier.Subtract(p[0], p[1] * q[0]);
						p[0] = p[1];
						p[1] = next;
					}

					// DivRem returns the quotient in slot 0 and the remainder in slot 1.
					BigNumber[] quotientAndRemainder = (BigNumber[])DivRem(a, b);
					q[0] = q[1];
					q[1] = quotientAndRemainder[0];
					r[0] = r[1];
					r[1] = quotientAndRemainder[1];

					a = b;
					b = quotientAndRemainder[1];
					step++;
				}

				// r[0] is the last nonzero remainder, which is the gcd. Any gcd but 1 means no
				// inverse exists.
				if (r[0] != 1u)
				{
					throw new ArithmeticException(ByteTransforms.Qim2yZOru(2350));
				}

				// Applies one last step of the recurrence with the quotient left in q[0] when the
				// loop ended.
				return multiplier.Subtract(p[0], p[1] * q[0]);
			}

			/// <summary>
			/// From here on, each helper takes or returns object and casts to BigNumber before
			/// calling the typed operator or method, so a value of another type fails at the cast.
			/// </summary>
			internal static void ReleaseValue(object value)
			{
				((BigNumber)value).Clear();
			}

			internal static object BoxUInt(uint value)
			{
				return (BigNumber)value;
			}

			internal static DivisionResult DivideBoxed(object left, object right)
			{
				return Divide((BigNumber)left, (BigNumber)right);
			}

			internal static object BoxInt(int value)
			{
				return (BigNumber)value;
			}

			internal static object RaiseBoxed(object value, uint exponent)
			{
				return Pow((BigNumber)value, exponent);
			}

			internal static object ShiftLeftBoxed(object value, int shift)
			{
				return (BigNumber)value << shift;
			}

			internal static object RemainderBoxed(object left, object right)
			{
				return (BigNumber)left % (BigNumber)right;
			}

			internal static bool EqualsUInt(object left, uint right)
			{
				return (BigNumber)left == right;
			}

			internal static uint RemainderUInt(object left, uint right)
			{
				return (BigNumber)left % right;
			}

			internal static uint ModulusToUInt(object value, uint modulus)
			{
				return Remainder((BigNumber)value, modulus);
			}

			internal static object MultiplyBoxed(object left, object right)
			{
				return (BigNumber)left * (BigNumber)right;
			}

			internal static object DivModBoxed(object left, object right)
			{
				return DivRem((BigNumber)left, (BigNumber)right);
			}

			internal static bool NotEqualsUInt(object left, uint right)
			{
				return (BigNumber)left != right;
			}

			internal static object ResolveString(int id)
			{
				return ByteTransforms.Qim2yZOru(id);
			}

			/// <summary>
			/// The first argument must be the ModularMultiplier whose Subtract is used, as in
			/// ModularInverse.
			/// </summary>
			internal static object SubtractModBoxed(object multiplier, object left, object right)
			{
				return ((ModularMultiplier)multiplier).Subtract((BigNumber)left, (BigNumber)right);
			}
		}

		internal partial class DiskSerialReader
		{
			[DllImport("kernel32.dll", EntryPoint = "CreateFile")]
			private static extern IntPtr CreateFile(string fileName, uint desiredAccess, int shareMode, IntPtr securityAttributes, int creationDisposition, int flagsAndAttributes, IntPtr templateFile);

			[DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
			[return: MarshalAs(UnmanagedType.Bool)]
			private static extern bool CloseHandle(IntPtr handle);

			/// <summary>
			/// SetLastError lets a caller read the Win32 error code with Marshal.GetLastWin32Error
			/// after a failed call.
			/// </summary>
			[DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
			[return: MarshalAs(UnmanagedType.Bool)]
			internal static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr InBuffer, uint nInBufferSize, [Out] IntPtr OutBuffer, uint nOutBufferSize, ref uint pBytesReturned, IntPtr pOverlapped);
		}

		internal class NestedSource
		{
			/// <summary>
			/// Win32 ERROR_BUFFER_OVERFLOW. GetAdaptersInfo returns it when the buffer is too small
			/// and writes the needed size into its size argument.
			/// </summary>
			private const int ErrorBufferOverflow = 111;

			[DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Ansi)]
			public static extern int GetAdaptersInfo(IntPtr adapterInfo, ref long _size);

			/// <summary>
			/// Reads only the first adapter record. Any failure or exception yields an empty
			/// string.
			/// </summary>
			internal static string GetFirstAdapterAddress()
			{
				string address = string.Empty;
				try
				{
					long size = Marshal.SizeOf(typeof(AdapterInfo));
					IntPtr buffer = Marshal.AllocHGlobal(new IntPtr(size));
					int result = GetAdaptersInfo(buffer, ref size);
					// The first call's buffer fits one record, so with several adapters it fails
					// with the overflow code and the buffer is grown once to the reported size.
					if (result == ErrorBufferOverflow)
					{
						buffer = Marshal.ReAllocHGlobal(buffer, new IntPtr(size));
						result = GetAdaptersInfo(buffer, ref size);
					}

					if (result == 0)
					{
						AdapterInfo info = (AdapterInfo)Marshal.PtrToStructure(buffer, typeof(AdapterInfo));
						// Only the first AddressLength bytes of the address array are valid; each
						// byte is formatted and appended in order.
						for (int i = 0; i < info.AddressLength; i++)
						{
							address = string.Concat(address, info.Address[i].ToString(ByteTransforms.Qim2yZOru(996)));
						}
					}

					Marshal.FreeHGlobal(buffer);
				}
				catch
				{
				}
				return address;
			}

			/// <summary>
			/// Returns one formatted address per adapter record, in list order. A failed call gives
			/// an empty array, and an exception partway returns the addresses gathered so far.
			/// </summary>
			internal static string[] GetAdapterAddresses()
			{
				List<string> addresses = new List<string>();
				try
				{
					long size = Marshal.SizeOf(typeof(AdapterInfo));
					IntPtr buffer = Marshal.AllocHGlobal(new IntPtr(size));
					int result = GetAdaptersInfo(buffer, ref size);
					if (result == ErrorBufferOverflow)
					{
						buffer = Marshal.ReAllocHGlobal(buffer, new IntPtr(size));
						result = GetAdaptersInfo(buffer, ref size);
					}

					if (result == 0)
					{
						// The records form a linked list inside the one buffer. Next points
						// to the next record and is zero on the last.
						IntPtr current = buffer;
						do
						{
							string address = string.Empty;
							AdapterInfo info = (AdapterInfo)Marshal.PtrToStructure(current, typeof(AdapterInfo));
							for (int i = 0; i < info.AddressLength; i++)
							{
								address = string.Concat(address, info.Address[i].ToString(ByteTransforms.Qim2yZOru(996)));
							}
							addresses.Add(address);
							current = info.Next;
						}
						while (current != IntPtr.Zero);
					}

					Marshal.FreeHGlobal(buffer);
				}
				catch
				{
				}
				return addresses.ToArray();
			}
		}
	}
}
