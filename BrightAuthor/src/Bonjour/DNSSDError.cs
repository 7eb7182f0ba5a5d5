/*
 * Lists the status codes a DNS-SD operation can report, as a COM-visible enum; zero means success
 * and every failure is a negative number.
 */
namespace Bonjour
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Define enum for DNSSDError
	/// </summary>
	[Guid("3B0059E7-5297-4301-9AAB-1522F31EC8A7")]
	public enum DNSSDError
	{
		kDNSSDError_NoError = 0,
		/// <summary>
		/// Failure codes count down by one from -65537 to -65567, and each names a distinct cause.
		/// </summary>
		kDNSSDError_Unknown = -65537,
		kDNSSDError_NoSuchName = -65538,
		kDNSSDError_NoMemory = -65539,
		kDNSSDError_BadParam = -65540,
		kDNSSDError_BadReference = -65541,
		kDNSSDError_BadState = -65542,
		kDNSSDError_BadFlags = -65543,
		kDNSSDError_Unsupported = -65544,
		kDNSSDError_NotInitialized = -65545,
		/// <summary>
		/// No member has the value -65546, so casting that code gives an unnamed value whose
		/// ToString is the bare number.
		/// </summary>
		kDNSSDError_AlreadyRegistered = -65547,
		kDNSSDError_NameConflict = -65548,
		kDNSSDError_Invalid = -65549,
		kDNSSDError_Firewall = -65550,
		kDNSSDError_Incompatible = -65551,
		kDNSSDError_BadInterfaceIndex = -65552,
		kDNSSDError_Refused = -65553,
		kDNSSDError_NoSuchRecord = -65554,
		kDNSSDError_NoAuth = -65555,
		kDNSSDError_NoSuchKey = -65556,
		kDNSSDError_NATTraversal = -65557,
		kDNSSDError_DoubleNAT = -65558,
		kDNSSDError_BadTime = -65559,
		kDNSSDError_BadSig = -65560,
		kDNSSDError_BadKey = -65561,
		kDNSSDError_Transient = -65562,
		kDNSSDError_ServiceNotRunning = -65563,
		kDNSSDError_NATPortMappingUnsupported = -65564,
		kDNSSDError_NATPortMappingDisabled = -65565,
		kDNSSDError_NoRouter = -65566,
		kDNSSDError_PollingMode = -65567
	}
}
