/*
 * Holds one player's details as plain properties with no behaviour of their own, so a new instance
 * starts with nulls, zeros and false until something fills it in. The members fall into groups:
 * identity and group membership, connect times and health, timing windows, logging, a wired
 * network set, a matching second set ending in Wireless or _2, and remote snapshot settings.
 */
using System;
using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
	/// <summary>
	/// A player of the network account as the units lists show it: the service's UnitInfo with its
	/// health Status and LastConnectTime in display form, edited by EditUnit.
	/// </summary>
	public class BAUnitInfo
	{
		public int DeviceID { get; set; }
		public string UnitName { get; set; }
		public string Label { get; set; }
		/// <summary>
		/// Target and reported group each keep an ID and a name side by side. Nothing here ties a
		/// name to its ID, so setting one without the other leaves them out of step.
		/// </summary>
		public int TargetGroupID { get; set; }
		public string TargetGroupName { get; set; }
		public int ReportedGroupID { get; set; }
		public string ReportedGroupName { get; set; }
		public string IPAddress { get; set; }
		public string LastConnectTime { get; set; }
		/// <summary>
		/// Null stands for a time that is not known. LastConnectTime above is text and is not
		/// derived from these.
		/// </summary>
		public DateTime? LastHeartbeatTime { get; set; }
		public DateTime? LastReportedError { get; set; }
		public DateTime? LastReportedDownload { get; set; }
		public DateTime? LastSyncSpecProcessed { get; set; }
		public string ActiveSyncList { get; set; }
		public string Status { get; set; }
		public int CardSizeInMB { get; set; }
		public string TargetTimeZone { get; set; }
		public string ReportedTargetTimeZone { get; set; }
		public string UnitDescription { get; set; }
		public string UnitNamingMethod { get; set; }
		public int TimeBetweenNetConnects { get; set; }
		/// <summary>
		/// The range start and length are kept whether or not the flag is set; nothing here checks
		/// them against each other.
		/// </summary>
		public bool ContentDownloadsRestricted { get; set; }
		public int ContentDownloadRangeStart { get; set; }
		public int ContentDownloadRangeLength { get; set; }
		public int TimeBetweenHeartbeats { get; set; }
		/// <summary>
		/// Same pattern as the download window: a flag plus a start and a length.
		/// </summary>
		public bool HeartbeatsRestricted { get; set; }
		public int HeartbeatsRangeStart { get; set; }
		public int HeartbeatsRangeLength { get; set; }
		public string Proxy { get; set; }
		public bool UseWireless { get; set; }
		public string SSID { get; set; }
		public string Passphrase { get; set; }
		public string TimeServer { get; set; }
		public string Broadcast { get; set; }
		public string FirmwareVersion { get; set; }
		public string AutorunVersion { get; set; }
		public string CustomAutorunVersion { get; set; }
		public string Model { get; set; }
		public string Family { get; set; }
		public string SubscriptionTypeLabel { get; set; }
		/// <summary>
		/// A service type kept as given, unlike Status, which is held as text.
		/// </summary>
		public SuspensionStatus SuspensionStatus { get; set; }
		public bool PlaybackLoggingEnabled { get; set; }
		public bool EventLoggingEnabled { get; set; }
		public bool DiagnosticLoggingEnabled { get; set; }
		public bool VariableLoggingEnabled { get; set; }
		public bool StateLoggingEnabled { get; set; }
		public bool UploadLogFilesAtBoot { get; set; }
		/// <summary>
		/// Boot-time and timed uploads are separate flags, and UploadLogFilesTime is kept even when
		/// timed uploads are off.
		/// </summary>
		public bool UploadLogFilesAtSpecificTime { get; set; }
		public int UploadLogFilesTime { get; set; }
		public bool DWSEnabled { get; set; }
		public string DWSPassword { get; set; }
		public string NetworkConnectionPriorityWired { get; set; }
		/// <summary>
		/// The static address, mask, gateway and DNS values are kept alongside UseDHCP, whatever
		/// its value.
		/// </summary>
		public bool UseDHCP { get; set; }
		public string StaticIPAddress { get; set; }
		public string SubnetMask { get; set; }
		public string Gateway { get; set; }
		public string DNS1 { get; set; }
		public string DNS2 { get; set; }
		public string DNS3 { get; set; }
		public string RateLimitModeOutsideWindow { get; set; }
		public int RateLimitRateOutsideWindow { get; set; }
		public string RateLimitModeInWindow { get; set; }
		public int RateLimitRateInWindow { get; set; }
		public string RateLimitModeInitialDownloads { get; set; }
		public int RateLimitRateInitialDownloads { get; set; }
		public bool ContentXfersEnabledWired { get; set; }
		public bool TextFeedsXfersEnabledWired { get; set; }
		public bool HealthXfersEnabledWired { get; set; }
		public bool MediaFeedsXfersEnabledWired { get; set; }
		public bool LogUploadsXfersEnabledWired { get; set; }
		/// <summary>
		/// From here to LogUploadsXfersEnabledWireless, each member matches one wired member above
		/// by name, with _2 or Wireless in place of the wired suffix.
		/// </summary>
		public string NetworkConnectionPriorityWireless { get; set; }
		public bool UseDHCP_2 { get; set; }
		public string StaticIPAddress_2 { get; set; }
		public string SubnetMask_2 { get; set; }
		public string Gateway_2 { get; set; }
		public string DNS1_2 { get; set; }
		public string DNS2_2 { get; set; }
		public string DNS3_2 { get; set; }
		public string RateLimitModeOutsideWindow_2 { get; set; }
		public int RateLimitRateOutsideWindow_2 { get; set; }
		public string RateLimitModeInWindow_2 { get; set; }
		public int RateLimitRateInWindow_2 { get; set; }
		public string RateLimitModeInitialDownloads_2 { get; set; }
		public int RateLimitRateInitialDownloads_2 { get; set; }
		public bool ContentXfersEnabledWireless { get; set; }
		public bool TextFeedsXfersEnabledWireless { get; set; }
		public bool HealthXfersEnabledWireless { get; set; }
		public bool MediaFeedsXfersEnabledWireless { get; set; }
		public bool LogUploadsXfersEnabledWireless { get; set; }
		public bool EnableRemoteSnapshot { get; set; }
		/// <summary>
		/// Snapshot interval, image count and quality level are plain ints with no range kept here.
		/// </summary>
		public int RemoteSnapshotInterval { get; set; }
		public int RemoteSnapshotMaxImages { get; set; }
		public int RemoteSnapshotJpegQualityLevel { get; set; }
		public bool RemoteSnapshotDisplayPortrait { get; set; }
	}
}
