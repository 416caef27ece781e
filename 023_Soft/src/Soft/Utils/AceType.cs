/*
 * Access-control entry kinds: allow, deny or audit.
 */
using System;

namespace Soft.Utils
{
	[Flags]
	internal enum AceType : uint
	{
		/// <summary>
		/// Zero, so also the default value.
		/// </summary>
		AccessAllowed = 0u,
		AccessDenied = 1u,
		Audit = 2u
	}
}
