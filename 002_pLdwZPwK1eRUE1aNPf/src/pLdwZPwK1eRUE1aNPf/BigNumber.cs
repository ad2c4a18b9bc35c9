using System;
using System.Numerics;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		/// <summary>
		/// Non-negative big number over System.Numerics.BigInteger. Bytes are read and written
		/// big-endian, as in RSA parameters.
		/// </summary>
		internal sealed class BigNumber
		{
			private BigInteger value;

			private BigNumber(BigInteger value)
			{
				this.value = value;
			}

			public BigNumber(byte[] data)
			{
				// The extra top byte stays zero, keeping the sign bit clear so the value is never
				// negative; {0x80} gives 128, not -128.
				byte[] little = new byte[data.Length + 1];
				for (int i = 0; i < data.Length; i++)
				{
					// Big-endian input is reversed into BigInteger's little-endian order.
					little[i] = data[data.Length - 1 - i];
				}
				value = new BigInteger(little);
			}

			/// <summary>
			/// The 32-bit words, least significant first.
			/// </summary>
			public uint[] Words
			{
				get
				{
					byte[] bytes = value.ToByteArray();
					// Words are rounded up to whole words, with at least one so that zero gives
					// [0].
					uint[] words = new uint[Math.Max(1, (bytes.Length + 3) / 4)];
					for (int i = 0; i < bytes.Length; i++)
					{
						words[i / 4] |= (uint)bytes[i] << (8 * (i % 4));
					}
					int count = words.Length;
					// This trims zero words from the sign byte; 0x80000000 gives bytes 00 00 00 80
					// 00, two words, trimmed to one.
					while (count > 1 && words[count - 1] == 0u)
					{
						count--;
					}
					Array.Resize(ref words, count);
					return words;
				}
			}

			/// <summary>
			/// The number of words in use.
			/// </summary>
			public uint WordCount
			{
				// Words is rebuilt on every read.
				get { return (uint)Words.Length; }
			}

			public static implicit operator BigNumber(uint value) { return new BigNumber(new BigInteger(value)); }

			public static implicit operator BigNumber(int value) { return new BigNumber(new BigInteger(value)); }

			public static BigNumber operator *(BigNumber left, BigNumber right) { return new BigNumber(left.value * right.value); }

			/// <summary>
			/// BigInteger % takes the dividend's sign.
			/// </summary>
			public static BigNumber operator %(BigNumber left, BigNumber right) { return new BigNumber(left.value % right.value); }

			public static uint operator %(BigNumber left, uint right) { return (uint)(left.value % right); }

			public static BigNumber operator <<(BigNumber left, int shift) { return new BigNumber(left.value << shift); }

			public static bool operator >=(BigNumber left, BigNumber right) { return left.value >= right.value; }

			public static bool operator <=(BigNumber left, BigNumber right) { return left.value <= right.value; }

			public static bool operator ==(BigNumber left, uint right) { return left.value == right; }

			public static bool operator !=(BigNumber left, uint right) { return left.value != right; }

			public BigNumber ModPow(BigNumber exponent, BigNumber modulus)
			{
				return new BigNumber(BigInteger.ModPow(value, exponent.value, modulus.value));
			}

			/// <summary>
			/// Big-endian bytes without leading zeros; zero gives one zero byte.
			/// </summary>
			public byte[] GetBytes()
			{
				byte[] little = value.ToByteArray();
				int length = little.Length;
				// Drops the sign byte; 128 is 80 00 little-endian and becomes the single byte 80.
				while (length > 1 && little[length - 1] == 0)
				{
					length--;
				}
				byte[] result = new byte[length];
				for (int i = 0; i < length; i++)
				{
					result[i] = little[length - 1 - i];
				}
				return result;
			}

			/// <summary>
			/// Clears the value to zero.
			/// </summary>
			public void Clear()
			{
				value = BigInteger.Zero;
			}

			internal static BigNumber Subtract(BigNumber left, BigNumber right, BigNumber modulus)
			{
				// BigInteger % can be negative, and adding modulus brings it into [0, modulus); (3
				// - 5) % 7 = -2 becomes 5.
				BigInteger result = (left.value - right.value) % modulus.value;
				return new BigNumber(result.Sign < 0 ? result + modulus.value : result);
			}

			/// <summary>
			/// A zero right throws DivideByZeroException.
			/// </summary>
			internal static BigNumber[] DivRem(BigNumber left, BigNumber right)
			{
				BigInteger remainder;
				BigInteger quotient = BigInteger.DivRem(left.value, right.value, out remainder);
				return new BigNumber[] { new BigNumber(quotient), new BigNumber(remainder) };
			}

			internal static BigNumber Pow(BigNumber value, uint exponent)
			{
				// An exponent above int.MaxValue turns negative in the cast, and BigInteger.Pow
				// throws.
				return new BigNumber(BigInteger.Pow(value.value, (int)exponent));
			}
		}

		/// <summary>
		/// Arithmetic under one modulus; Subtract gives (left - right) mod modulus, never
		/// negative, the coefficient step of the extended Euclid in ModularInverse.
		/// </summary>
		internal sealed class ModularMultiplier
		{
			private readonly BigNumber modulus;

			public ModularMultiplier(BigNumber modulus)
			{
				this.modulus = modulus;
			}

			public BigNumber Subtract(BigNumber left, BigNumber right)
			{
				return BigNumber.Subtract(left, right, modulus);
			}
		}

		internal sealed class DivisionResult
		{
			internal BigNumber Quotient;
			internal BigNumber Remainder;
		}

		private sealed partial class ArithmeticKernel
		{
			internal static uint Remainder(BigNumber value, uint modulus)
			{
				return value % modulus;
			}

			/// <summary>
			/// Quotient in slot 0, remainder in slot 1.
			/// </summary>
			internal static object DivRem(BigNumber left, BigNumber right)
			{
				// This returns the boxed BigNumber array; callers cast it back.
				return BigNumber.DivRem(left, right);
			}

			internal static DivisionResult Divide(BigNumber left, BigNumber right)
			{
				BigNumber[] parts = BigNumber.DivRem(left, right);
				return new DivisionResult { Quotient = parts[0], Remainder = parts[1] };
			}

			internal static object Pow(BigNumber value, uint exponent)
			{
				return BigNumber.Pow(value, exponent);
			}
		}
	}
}
