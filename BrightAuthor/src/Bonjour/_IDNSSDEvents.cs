namespace Bonjour
{
	using System.Runtime.InteropServices;
		
	/// <summary>
	/// AddressFound event definition
	/// </summary>
	/// <param name="service">new DNSSD service object</param>
	/// <param name="flags">flags returned from the operation, defined in DNSSDFlags</param>
	/// <param name="ifIndex">0 if error occurs, set kDNSSDInterfaceIndexAny for all interfaces</param>
	/// <param name="hostname">hostname notified to client</param>
	/// <param name="addressFamily">address protocol family, defined in DNSSDAddressFamily</param>
	/// <param name="address">Client IPv4 or IPv6 as a sockaddr</param>
	/// <param name="ttl">time interval in second for which this information remains valid</param>
	[ComVisible(false)]
	public delegate void _IDNSSDEvents_AddressFoundEventHandler([In, MarshalAs(UnmanagedType.Interface)] DNSSDService service, [In] DNSSDFlags flags, [In] uint ifIndex, [In, MarshalAs(UnmanagedType.BStr)] string hostname, [In] DNSSDAddressFamily addressFamily, [In, MarshalAs(UnmanagedType.BStr)] string address, [In] uint ttl);

	/// <summary>
	/// OperationFailed event definition
	/// </summary>
	/// <param name="service">DNSSD service object</param>
	/// <param name="error">error code, defined in DNSSDError</param>
	[ComVisible(false)]
	public delegate void _IDNSSDEvents_OperationFailedEventHandler([In, MarshalAs(UnmanagedType.Interface)] DNSSDService service, [In] DNSSDError error);

	/// <summary>
	/// ServiceFound event definition
	/// </summary>
	/// <param name="browser">new DNSSD service object</param>
	/// <param name="flags">flags returned from the operation, defined in DNSSDFlags</param>
	/// <param name="ifIndex">0 if error occurs, set kDNSSDInterfaceIndexAny for all interfaces</param>
	/// <param name="serviceName">discovered service name</param>
	/// <param name="regtype">service type</param>
	/// <param name="domain">browsed domain</param>
	[ComVisible(false)]
	public delegate void _IDNSSDEvents_ServiceFoundEventHandler([In, MarshalAs(UnmanagedType.Interface)] DNSSDService browser, [In] DNSSDFlags flags, [In] uint ifIndex, [In, MarshalAs(UnmanagedType.BStr)] string serviceName, [In, MarshalAs(UnmanagedType.BStr)] string regtype, [In, MarshalAs(UnmanagedType.BStr)] string domain);
}
