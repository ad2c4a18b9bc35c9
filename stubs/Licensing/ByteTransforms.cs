// Stand-in for the protector's string table and digest helper (namespace dufOQLVV1RChLJ7BUS).
// The protected build's string resources are not in the sources: this stand-in has no table and
// decodes nothing. Every lookup gives the id back as its invariant decimal text.
using System.Globalization;
using System.Security.Cryptography;

namespace dufOQLVV1RChLJ7BUS
{
    internal static class ByteTransforms
    {
        internal static string GetString(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        internal static string Qim2yZOru(int id) { return GetString(id); }

        internal static string DecodeString(int id) { return GetString(id); }

        internal static string GetText(int id) { return GetString(id); }

        /// <summary>
        /// The 16-byte digest that callers index up to 15: MD5, as the signature check uses.
        /// </summary>
        internal static byte[] Transform(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(data);
            }
        }
    }
}
