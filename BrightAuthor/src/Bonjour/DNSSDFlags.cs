/*
 * Names the option and result bits used by DNS-SD calls; each member is its own power of two, so
 * members combine with bitwise OR.
 */
namespace Bonjour
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Define enum for DNSSDFlags
	/// </summary>
	[Guid("4085DD59-D0E1-4EFE-B6EE-DDBF7631B9C0")]
	public enum DNSSDFlags
	{
		/// <summary>
		/// With no Flags attribute, ToString of a combination such as 1 | 4 prints 5 rather than
		/// member names.
		/// </summary>
		kDNSSDFlagsMoreComing = 1,
		kDNSSDFlagsDefault = 4,
		kDNSSDFlagsNoAutoRename = 8,
		kDNSSDFlagsShared = 16,
		kDNSSDFlagsUnique = 32,
		kDNSSDFlagsBrowseDomains = 64,
		kDNSSDFlagsRegistrationDomains = 128,
		kDNSSDFlagsLongLivedQuery = 256,
		kDNSSDFlagsAllowRemoteQuery = 512,
		kDNSSDFlagsForceMulticast = 1024,
		kDNSSDFlagsForce = 2048,
		kDNSSDFlagsReturnIntermediates = 4096,
		kDNSSDFlagsNonBrowsable = 8192
	}
}
