using System;
using System.Security.Cryptography;
using System.Text;

using Zalvedor.Nautical.FrameworkExt.Extensions;

namespace Zalvedor.Nautical.Ucsx.Permit
{
	/// <summary>
	/// Simple hasher class for hashing IDs.
	/// </summary>
	public static class PermitHasher
	{
		/// <summary>
		/// Hashes the given permit.
		/// </summary>
		/// <returns>The hash.</returns>
		/// <param name="permit"></param>
		public static string Hash(string permit)
		{
			// Null or empty input gives null, not the hash of an empty string.
			if (permit.IsNullOrEmpty())
			{
				return null;
			}

			// Produces 32 upper-case hex characters with the dashes removed. ASCII encoding
			// replaces each non-ASCII character with '?', so permits that differ only in such
			// characters hash the same.
			return BitConverter.ToString(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(permit))).Replace("-", "");
		}
	}
}
