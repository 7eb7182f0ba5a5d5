namespace Bonjour
{
	using System;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Define enum for DNSSDAddressFamily
	/// </summary>
	[Guid("30CDF335-CA52-4B17-AFF2-E83C64C450D4")]
	public enum DNSSDAddressFamily
	{
		/// <summary>
		/// Values are passed across the native interop boundary and must match the native
		/// address-family codes.
		/// </summary>
		kDNSSDAddressFamily_IPv4 = 1,
		kDNSSDAddressFamily_IPv6 = 2
	}
}
