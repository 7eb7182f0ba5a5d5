#pragma warning disable 1591

namespace BrightAuthor.ALROVIKServices {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class BNMServices : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion callback for UpdateUnit7, built like the ones below: the base class passes
        /// the completion data as a plain object, which is why the cast on the following lines is
        /// needed.
        /// </summary>
        private void OnUpdateUnit7OperationCompleted(object arg) {
            // When no handler is attached, the outcome is dropped. The result, any error and the
            // cancellation flag are all discarded without being seen.
            if ((this.UpdateUnit7Completed != null)) {
                // When the base class's InvokeAsync machinery calls this method, the argument is
                // an InvokeCompletedEventArgs. Any other object makes this cast throw
                // InvalidCastException.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is the deserialized reply array, and Error holds any fault or transport
                // exception. Cancelled and UserState let a handler tell how the call ended and
                // which call it was. All four values are handed to the typed event args unchanged.
                this.UpdateUnit7Completed(this, new UpdateUnit7CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUnit8", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateUnit8(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, int timeBetweenHeartbeats, bool heartbeatsRestricted, int heartbeatsRangeStart, int heartbeatsRangeLength, bool useWireless, string ssid, string passphrase, string timeServer, string broadcast, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool stateLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, string networkConnectionPriorityWired, bool useDHCP, string staticIPAddress, string subnetMask, string gateway, string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool contentXfersEnabledWired, bool textFeedsXfersEnabledWired, bool healthXfersEnabledWired, bool mediaFeedsXfersEnabledWired, bool logUploadsXfersEnabledWired, string networkConnectionPriorityWireless, bool useDHCP_2, string staticIPAddress_2, string subnetMask_2, string gateway_2, string dns1_2, string dns2_2, string dns3_2, string rateLimitModeOutsideWindow_2, int rateLimitRateOutsideWindow_2, string rateLimitModeInWindow_2, int rateLimitRateInWindow_2, string rateLimitModeInitialDownloads_2, int rateLimitRateInitialDownloads_2, bool contentXfersEnabledWireless, bool textFeedsXfersEnabledWireless, bool healthXfersEnabledWireless, bool mediaFeedsXfersEnabledWireless, bool logUploadsXfersEnabledWireless) {
            // Invoke blocks the calling thread until the reply arrives or fails. It serializes
            // this array against the parameter list of the method named by the string, so entry
            // order must match the signature exactly. Swapping two entries of the same type, such
            // as two bools, compiles and silently sends each value under the other's element name.
            // Faults returned by the server, and transport failures, come back as exceptions
            // thrown from Invoke.
            object[] results = this.Invoke("UpdateUnit8", new object[] {
                        bnmCredentials,
                        deviceID,
                        name,
                        namingMethod,
                        description,
                        groupID,
                        timezone,
                        timeBetweenNetConnects,
                        contentDownloadsRestricted,
                        contentDownloadRangeStart,
                        contentDownloadRangeLength,
                        timeBetweenHeartbeats,
                        heartbeatsRestricted,
                        heartbeatsRangeStart,
                        heartbeatsRangeLength,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        broadcast,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        stateLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime,
                        networkConnectionPriorityWired,
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        contentXfersEnabledWired,
                        textFeedsXfersEnabledWired,
                        healthXfersEnabledWired,
                        mediaFeedsXfersEnabledWired,
                        logUploadsXfersEnabledWired,
                        networkConnectionPriorityWireless,
                        useDHCP_2,
                        staticIPAddress_2,
                        subnetMask_2,
                        gateway_2,
                        dns1_2,
                        dns2_2,
                        dns3_2,
                        rateLimitModeOutsideWindow_2,
                        rateLimitRateOutsideWindow_2,
                        rateLimitModeInWindow_2,
                        rateLimitRateInWindow_2,
                        rateLimitModeInitialDownloads_2,
                        rateLimitRateInitialDownloads_2,
                        contentXfersEnabledWireless,
                        textFeedsXfersEnabledWireless,
                        healthXfersEnabledWireless,
                        mediaFeedsXfersEnabledWireless,
                        logUploadsXfersEnabledWireless});
            // The reply array holds the operation's return value first, followed by any out
            // values. Here that first entry is unboxed to bool and returned as the result of the
            // update.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateUnit8Async(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, int timeBetweenHeartbeats, bool heartbeatsRestricted, int heartbeatsRangeStart, int heartbeatsRangeLength, bool useWireless, string ssid, string passphrase, string timeServer, string broadcast, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool stateLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, string networkConnectionPriorityWired, bool useDHCP, string staticIPAddress, string subnetMask, string gateway, string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool contentXfersEnabledWired, bool textFeedsXfersEnabledWired, bool healthXfersEnabledWired, bool mediaFeedsXfersEnabledWired, bool logUploadsXfersEnabledWired, string networkConnectionPriorityWireless, bool useDHCP_2, string staticIPAddress_2, string subnetMask_2, string gateway_2, string dns1_2, string dns2_2, string dns3_2, string rateLimitModeOutsideWindow_2, int rateLimitRateOutsideWindow_2, string rateLimitModeInWindow_2, int rateLimitRateInWindow_2, string rateLimitModeInitialDownloads_2, int rateLimitRateInitialDownloads_2, bool contentXfersEnabledWireless, bool textFeedsXfersEnabledWireless, bool healthXfersEnabledWireless, bool mediaFeedsXfersEnabledWireless, bool logUploadsXfersEnabledWireless) {
            // Convenience overload that forwards all 67 arguments unchanged and passes null as
            // userState. Completions started here therefore carry a null UserState and cannot be
            // told apart from one another by state.
            this.UpdateUnit8Async(bnmCredentials, deviceID, name, namingMethod, description, groupID, timezone, timeBetweenNetConnects, contentDownloadsRestricted, contentDownloadRangeStart, contentDownloadRangeLength, timeBetweenHeartbeats, heartbeatsRestricted, heartbeatsRangeStart, heartbeatsRangeLength, useWireless, ssid, passphrase, timeServer, broadcast, dwsEnabled, dwsPassword, playbackLoggingEnabled, eventLoggingEnabled, diagnosticLoggingEnabled, stateLoggingEnabled, uploadLogFilesAtBoot, uploadLogFilesAtSpecificTime, uploadLogFilesTime, networkConnectionPriorityWired, useDHCP, staticIPAddress, subnetMask, gateway, dns1, dns2, dns3, rateLimitModeOutsideWindow, rateLimitRateOutsideWindow, rateLimitModeInWindow, rateLimitRateInWindow, rateLimitModeInitialDownloads, rateLimitRateInitialDownloads, contentXfersEnabledWired, textFeedsXfersEnabledWired, healthXfersEnabledWired, mediaFeedsXfersEnabledWired, logUploadsXfersEnabledWired, networkConnectionPriorityWireless, useDHCP_2, staticIPAddress_2, subnetMask_2, gateway_2, dns1_2, dns2_2, dns3_2, rateLimitModeOutsideWindow_2, rateLimitRateOutsideWindow_2, rateLimitModeInWindow_2, rateLimitRateInWindow_2, rateLimitModeInitialDownloads_2, rateLimitRateInitialDownloads_2, contentXfersEnabledWireless, textFeedsXfersEnabledWireless, healthXfersEnabledWireless, mediaFeedsXfersEnabledWireless, logUploadsXfersEnabledWireless, null);
        }
        
        /// <remarks/>
        public void UpdateUnit8Async(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, int timeBetweenHeartbeats, bool heartbeatsRestricted, int heartbeatsRangeStart, int heartbeatsRangeLength, bool useWireless, string ssid, string passphrase, string timeServer, string broadcast, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool stateLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, string networkConnectionPriorityWired, bool useDHCP, string staticIPAddress, string subnetMask, string gateway, string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool contentXfersEnabledWired, bool textFeedsXfersEnabledWired, bool healthXfersEnabledWired, bool mediaFeedsXfersEnabledWired, bool logUploadsXfersEnabledWired, string networkConnectionPriorityWireless, bool useDHCP_2, string staticIPAddress_2, string subnetMask_2, string gateway_2, string dns1_2, string dns2_2, string dns3_2, string rateLimitModeOutsideWindow_2, int rateLimitRateOutsideWindow_2, string rateLimitModeInWindow_2, int rateLimitRateInWindow_2, string rateLimitModeInitialDownloads_2, int rateLimitRateInitialDownloads_2, bool contentXfersEnabledWireless, bool textFeedsXfersEnabledWireless, bool healthXfersEnabledWireless, bool mediaFeedsXfersEnabledWireless, bool logUploadsXfersEnabledWireless, object userState) {
            // The callback delegate is created lazily. Once set, the field keeps it for the life
            // of this proxy instance, so later calls reuse one delegate instead of allocating a
            // new one each time.
            if ((this.UpdateUnit8OperationCompleted == null)) {
                // The delegate targets the private completion method below. The base class posts
                // to it on the synchronization context captured when InvokeAsync was called; for a
                // call made on a UI thread, that means the UI thread.
                this.UpdateUnit8OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUnit8OperationCompleted);
            }
            // Returns at once while the request runs in the background. InvokeAsync looks up the
            // synchronous UpdateUnit8 by this string and serializes against its signature, so this
            // array must match that method's entries in count and order. userState travels with
            // the call and comes back in the completion event.
            this.InvokeAsync("UpdateUnit8", new object[] {
                        bnmCredentials,
                        deviceID,
                        name,
                        namingMethod,
                        description,
                        groupID,
                        timezone,
                        timeBetweenNetConnects,
                        contentDownloadsRestricted,
                        contentDownloadRangeStart,
                        contentDownloadRangeLength,
                        timeBetweenHeartbeats,
                        heartbeatsRestricted,
                        heartbeatsRangeStart,
                        heartbeatsRangeLength,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        broadcast,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        stateLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime,
                        networkConnectionPriorityWired,
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        contentXfersEnabledWired,
                        textFeedsXfersEnabledWired,
                        healthXfersEnabledWired,
                        mediaFeedsXfersEnabledWired,
                        logUploadsXfersEnabledWired,
                        networkConnectionPriorityWireless,
                        useDHCP_2,
                        staticIPAddress_2,
                        subnetMask_2,
                        gateway_2,
                        dns1_2,
                        dns2_2,
                        dns3_2,
                        rateLimitModeOutsideWindow_2,
                        rateLimitRateOutsideWindow_2,
                        rateLimitModeInWindow_2,
                        rateLimitRateInWindow_2,
                        rateLimitModeInitialDownloads_2,
                        rateLimitRateInitialDownloads_2,
                        contentXfersEnabledWireless,
                        textFeedsXfersEnabledWireless,
                        healthXfersEnabledWireless,
                        mediaFeedsXfersEnabledWireless,
                        logUploadsXfersEnabledWireless}, this.UpdateUnit8OperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion callback for UpdateUnit8. It is reached only through the delegate cached in
        /// UpdateUnit8OperationCompleted, which is set up by the Async overload above.
        /// </summary>
        private void OnUpdateUnit8OperationCompleted(object arg) {
            // With no subscriber, the update's bool result and any exception are thrown away, so a
            // failed asynchronous update raises nothing visible to the caller.
            if ((this.UpdateUnit8Completed != null)) {
                // The cast relies on the base class's async machinery always supplying
                // InvokeCompletedEventArgs to this callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState pass through unchanged. Results is the raw reply
                // array, and the typed args class is left to read the bool from it.
                this.UpdateUnit8Completed(this, new UpdateUnit8CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUnit9", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateUnit9(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, int timeBetweenHeartbeats, bool heartbeatsRestricted, int heartbeatsRangeStart, int heartbeatsRangeLength, bool useWireless, string ssid, string passphrase, string timeServer, string broadcast, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool stateLoggingEnabled, bool variableLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, string networkConnectionPriorityWired, bool useDHCP, string staticIPAddress, string subnetMask, string gateway, string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool contentXfersEnabledWired, bool textFeedsXfersEnabledWired, bool healthXfersEnabledWired, bool mediaFeedsXfersEnabledWired, bool logUploadsXfersEnabledWired, string networkConnectionPriorityWireless, bool useDHCP_2, string staticIPAddress_2, string subnetMask_2, string gateway_2, string dns1_2, string dns2_2, string dns3_2, string rateLimitModeOutsideWindow_2, int rateLimitRateOutsideWindow_2, string rateLimitModeInWindow_2, int rateLimitRateInWindow_2, string rateLimitModeInitialDownloads_2, int rateLimitRateInitialDownloads_2, bool contentXfersEnabledWireless, bool textFeedsXfersEnabledWireless, bool healthXfersEnabledWireless, bool mediaFeedsXfersEnabledWireless, bool logUploadsXfersEnabledWireless, bool deviceScreenShotsEnabled, int deviceScreenShotsInterval, int deviceScreenShotsCountLimit, int deviceScreenShotsQuality, MonitorOrientation deviceScreenShotsScreenOrientation) {
            // Same layout as UpdateUnit8 with six extra entries, giving 73 instead of 67.
            // variableLoggingEnabled sits between stateLoggingEnabled and uploadLogFilesAtBoot,
            // and the five deviceScreenShots values come last. A new parameter must go in the same
            // position here, in the signature and in both Async overloads.
            // deviceScreenShotsScreenOrientation is an enum, so the XML serializer writes it by
            // member name.
            object[] results = this.Invoke("UpdateUnit9", new object[] {
                        bnmCredentials,
                        deviceID,
                        name,
                        namingMethod,
                        description,
                        groupID,
                        timezone,
                        timeBetweenNetConnects,
                        contentDownloadsRestricted,
                        contentDownloadRangeStart,
                        contentDownloadRangeLength,
                        timeBetweenHeartbeats,
                        heartbeatsRestricted,
                        heartbeatsRangeStart,
                        heartbeatsRangeLength,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        broadcast,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        stateLoggingEnabled,
                        variableLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime,
                        networkConnectionPriorityWired,
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        contentXfersEnabledWired,
                        textFeedsXfersEnabledWired,
                        healthXfersEnabledWired,
                        mediaFeedsXfersEnabledWired,
                        logUploadsXfersEnabledWired,
                        networkConnectionPriorityWireless,
                        useDHCP_2,
                        staticIPAddress_2,
                        subnetMask_2,
                        gateway_2,
                        dns1_2,
                        dns2_2,
                        dns3_2,
                        rateLimitModeOutsideWindow_2,
                        rateLimitRateOutsideWindow_2,
                        rateLimitModeInWindow_2,
                        rateLimitRateInWindow_2,
                        rateLimitModeInitialDownloads_2,
                        rateLimitRateInitialDownloads_2,
                        contentXfersEnabledWireless,
                        textFeedsXfersEnabledWireless,
                        healthXfersEnabledWireless,
                        mediaFeedsXfersEnabledWireless,
                        logUploadsXfersEnabledWireless,
                        deviceScreenShotsEnabled,
                        deviceScreenShotsInterval,
                        deviceScreenShotsCountLimit,
                        deviceScreenShotsQuality,
                        deviceScreenShotsScreenOrientation});
            // The first reply element is the operation's bool result. It is unboxed and returned
            // the same way as for UpdateUnit8.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateUnit9Async(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, int timeBetweenHeartbeats, bool heartbeatsRestricted, int heartbeatsRangeStart, int heartbeatsRangeLength, bool useWireless, string ssid, string passphrase, string timeServer, string broadcast, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool stateLoggingEnabled, bool variableLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, string networkConnectionPriorityWired, bool useDHCP, string staticIPAddress, string subnetMask, string gateway, string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool contentXfersEnabledWired, bool textFeedsXfersEnabledWired, bool healthXfersEnabledWired, bool mediaFeedsXfersEnabledWired, bool logUploadsXfersEnabledWired, string networkConnectionPriorityWireless, bool useDHCP_2, string staticIPAddress_2, string subnetMask_2, string gateway_2, string dns1_2, string dns2_2, string dns3_2, string rateLimitModeOutsideWindow_2, int rateLimitRateOutsideWindow_2, string rateLimitModeInWindow_2, int rateLimitRateInWindow_2, string rateLimitModeInitialDownloads_2, int rateLimitRateInitialDownloads_2, bool contentXfersEnabledWireless, bool textFeedsXfersEnabledWireless, bool healthXfersEnabledWireless, bool mediaFeedsXfersEnabledWireless, bool logUploadsXfersEnabledWireless, bool deviceScreenShotsEnabled, int deviceScreenShotsInterval, int deviceScreenShotsCountLimit, int deviceScreenShotsQuality, MonitorOrientation deviceScreenShotsScreenOrientation) {
            // Forwards all 73 arguments with a null userState. Keep the argument order identical
            // to the full overload, because several adjacent parameters share a type and a swap
            // would still compile.
            this.UpdateUnit9Async(bnmCredentials, deviceID, name, namingMethod, description, groupID, timezone, timeBetweenNetConnects, contentDownloadsRestricted, contentDownloadRangeStart, contentDownloadRangeLength, timeBetweenHeartbeats, heartbeatsRestricted, heartbeatsRangeStart, heartbeatsRangeLength, useWireless, ssid, passphrase, timeServer, broadcast, dwsEnabled, dwsPassword, playbackLoggingEnabled, eventLoggingEnabled, diagnosticLoggingEnabled, stateLoggingEnabled, variableLoggingEnabled, uploadLogFilesAtBoot, uploadLogFilesAtSpecificTime, uploadLogFilesTime, networkConnectionPriorityWired, useDHCP, staticIPAddress, subnetMask, gateway, dns1, dns2, dns3, rateLimitModeOutsideWindow, rateLimitRateOutsideWindow, rateLimitModeInWindow, rateLimitRateInWindow, rateLimitModeInitialDownloads, rateLimitRateInitialDownloads, contentXfersEnabledWired, textFeedsXfersEnabledWired, healthXfersEnabledWired, mediaFeedsXfersEnabledWired, logUploadsXfersEnabledWired, networkConnectionPriorityWireless, useDHCP_2, staticIPAddress_2, subnetMask_2, gateway_2, dns1_2, dns2_2, dns3_2, rateLimitModeOutsideWindow_2, rateLimitRateOutsideWindow_2, rateLimitModeInWindow_2, rateLimitRateInWindow_2, rateLimitModeInitialDownloads_2, rateLimitRateInitialDownloads_2, contentXfersEnabledWireless, textFeedsXfersEnabledWireless, healthXfersEnabledWireless, mediaFeedsXfersEnabledWireless, logUploadsXfersEnabledWireless, deviceScreenShotsEnabled, deviceScreenShotsInterval, deviceScreenShotsCountLimit, deviceScreenShotsQuality, deviceScreenShotsScreenOrientation, null);
        }
        
        /// <remarks/>
        public void UpdateUnit9Async(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, int timeBetweenHeartbeats, bool heartbeatsRestricted, int heartbeatsRangeStart, int heartbeatsRangeLength, bool useWireless, string ssid, string passphrase, string timeServer, string broadcast, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool stateLoggingEnabled, bool variableLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, string networkConnectionPriorityWired, bool useDHCP, string staticIPAddress, string subnetMask, string gateway, string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool contentXfersEnabledWired, bool textFeedsXfersEnabledWired, bool healthXfersEnabledWired, bool mediaFeedsXfersEnabledWired, bool logUploadsXfersEnabledWired, string networkConnectionPriorityWireless, bool useDHCP_2, string staticIPAddress_2, string subnetMask_2, string gateway_2, string dns1_2, string dns2_2, string dns3_2, string rateLimitModeOutsideWindow_2, int rateLimitRateOutsideWindow_2, string rateLimitModeInWindow_2, int rateLimitRateInWindow_2, string rateLimitModeInitialDownloads_2, int rateLimitRateInitialDownloads_2, bool contentXfersEnabledWireless, bool textFeedsXfersEnabledWireless, bool healthXfersEnabledWireless, bool mediaFeedsXfersEnabledWireless, bool logUploadsXfersEnabledWireless, bool deviceScreenShotsEnabled, int deviceScreenShotsInterval, int deviceScreenShotsCountLimit, int deviceScreenShotsQuality, MonitorOrientation deviceScreenShotsScreenOrientation, object userState) {
            // Lazy, one-time creation of the UpdateUnit9 callback delegate. It is kept separate
            // from UpdateUnit8's, so each operation routes to its own completion method and event.
            if ((this.UpdateUnit9OperationCompleted == null)) {
                // Binds the delegate to OnUpdateUnit9OperationCompleted, which runs on the
                // captured synchronization context once the call ends.
                this.UpdateUnit9OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUnit9OperationCompleted);
            }
            // The string "UpdateUnit9" selects the synchronous method whose signature drives
            // serialization. This array must list the same 73 values in the same order as that
            // method, ending with the five screenshot entries.
            this.InvokeAsync("UpdateUnit9", new object[] {
                        bnmCredentials,
                        deviceID,
                        name,
                        namingMethod,
                        description,
                        groupID,
                        timezone,
                        timeBetweenNetConnects,
                        contentDownloadsRestricted,
                        contentDownloadRangeStart,
                        contentDownloadRangeLength,
                        timeBetweenHeartbeats,
                        heartbeatsRestricted,
                        heartbeatsRangeStart,
                        heartbeatsRangeLength,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        broadcast,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        stateLoggingEnabled,
                        variableLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime,
                        networkConnectionPriorityWired,
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        contentXfersEnabledWired,
                        textFeedsXfersEnabledWired,
                        healthXfersEnabledWired,
                        mediaFeedsXfersEnabledWired,
                        logUploadsXfersEnabledWired,
                        networkConnectionPriorityWireless,
                        useDHCP_2,
                        staticIPAddress_2,
                        subnetMask_2,
                        gateway_2,
                        dns1_2,
                        dns2_2,
                        dns3_2,
                        rateLimitModeOutsideWindow_2,
                        rateLimitRateOutsideWindow_2,
                        rateLimitModeInWindow_2,
                        rateLimitRateInWindow_2,
                        rateLimitModeInitialDownloads_2,
                        rateLimitRateInitialDownloads_2,
                        contentXfersEnabledWireless,
                        textFeedsXfersEnabledWireless,
                        healthXfersEnabledWireless,
                        mediaFeedsXfersEnabledWireless,
                        logUploadsXfersEnabledWireless,
                        deviceScreenShotsEnabled,
                        deviceScreenShotsInterval,
                        deviceScreenShotsCountLimit,
                        deviceScreenShotsQuality,
                        deviceScreenShotsScreenOrientation}, this.UpdateUnit9OperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion callback for UpdateUnit9, reached only through the cached
        /// UpdateUnit9OperationCompleted delegate.
        /// </summary>
        private void OnUpdateUnit9OperationCompleted(object arg) {
            // The outcome is discarded when UpdateUnit9Completed has no handler attached.
            if ((this.UpdateUnit9Completed != null)) {
                // The incoming object is the framework's InvokeCompletedEventArgs. The cast fails
                // for any other type.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Repackages the reply array, error, cancellation flag and userState into the
                // UpdateUnit9-specific args for subscribers.
                this.UpdateUnit9Completed(this, new UpdateUnit9CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReassignDevice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ReassignDevice(BNMCredentials bnmCredentials, int deviceId, int newTargetGroupId) {
            // Three entries follow in order: credentials, deviceId, newTargetGroupId. Both ids are
            // int, so swapping them compiles and sends the device id as the group id.
            object[] results = this.Invoke("ReassignDevice", new object[] {
                        bnmCredentials,
                        deviceId,
                        newTargetGroupId});
            // The first reply element is unboxed as the operation's bool outcome.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void ReassignDeviceAsync(BNMCredentials bnmCredentials, int deviceId, int newTargetGroupId) {
            // Passes a null userState. Use the four-argument overload when several reassignments
            // run at once and their completions must be matched to requests.
            this.ReassignDeviceAsync(bnmCredentials, deviceId, newTargetGroupId, null);
        }
        
        /// <remarks/>
        public void ReassignDeviceAsync(BNMCredentials bnmCredentials, int deviceId, int newTargetGroupId, object userState) {
            // Creates the ReassignDevice callback delegate on first use only. Later calls reuse
            // the cached instance.
            if ((this.ReassignDeviceOperationCompleted == null)) {
                // The target method raises ReassignDeviceCompleted once the base class reports the
                // call has ended.
                this.ReassignDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReassignDeviceOperationCompleted);
            }
            // Non-blocking. The array must match the synchronous ReassignDevice signature found by
            // this name, and userState is returned unchanged in the completion args.
            this.InvokeAsync("ReassignDevice", new object[] {
                        bnmCredentials,
                        deviceId,
                        newTargetGroupId}, this.ReassignDeviceOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion callback for ReassignDevice, invoked by the base class through the cached
        /// delegate.
        /// </summary>
        private void OnReassignDeviceOperationCompleted(object arg) {
            // Without a subscriber, the bool result and any error from the reassignment are
            // discarded.
            if ((this.ReassignDeviceCompleted != null)) {
                // The cast relies on the base class always passing InvokeCompletedEventArgs here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the four completion values into ReassignDeviceCompletedEventArgs and
                // raises the event with this proxy as sender.
                this.ReassignDeviceCompleted(this, new ReassignDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSyncLists", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SyncListInfo[] GetSyncLists(BNMCredentials bnmCredentials) {
            // The credentials object is the only argument, so the request body holds just that
            // element.
            object[] results = this.Invoke("GetSyncLists", new object[] {
                        bnmCredentials});
            // The first reply element is cast, not unboxed, to a SyncListInfo array. A reply of
            // another type would throw InvalidCastException here.
            return ((SyncListInfo[])(results[0]));
        }
        
        /// <remarks/>
        public void GetSyncListsAsync(BNMCredentials bnmCredentials) {
            // Forwards the credentials with a null userState.
            this.GetSyncListsAsync(bnmCredentials, null);
        }
        
        /// <remarks/>
        public void GetSyncListsAsync(BNMCredentials bnmCredentials, object userState) {
            // Lazily caches the GetSyncLists callback delegate for reuse by every later
            // asynchronous call on this instance.
            if ((this.GetSyncListsOperationCompleted == null)) {
                // Points the delegate at OnGetSyncListsOperationCompleted, which raises
                // GetSyncListsCompleted.
                this.GetSyncListsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSyncListsOperationCompleted);
            }
            // Starts the request in the background and returns immediately. The completion arrives
            // on the synchronization context that was current during this call.
            this.InvokeAsync("GetSyncLists", new object[] {
                        bnmCredentials}, this.GetSyncListsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion callback for GetSyncLists, reached through the cached
        /// GetSyncListsOperationCompleted delegate.
        /// </summary>
        private void OnGetSyncListsOperationCompleted(object arg) {
            // With no handler attached, the returned array and any exception are discarded.
            if ((this.GetSyncListsCompleted != null)) {
                // The base class supplies InvokeCompletedEventArgs here, which is why this direct
                // cast is used.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the raw reply array and the status fields to
                // GetSyncListsCompletedEventArgs for subscribers to read.
                this.GetSyncListsCompleted(this, new GetSyncListsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetActiveSyncLists", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SyncListInfo[] GetActiveSyncLists(BNMCredentials bnmCredentials, System.DateTime expirationDate) {
            // The XML serializer writes expirationDate as an xsd:dateTime. The DateTime's Kind
            // decides whether a zone marker or offset is written, so the same clock value can
            // reach the server with different meanings.
            object[] results = this.Invoke("GetActiveSyncLists", new object[] {
                        bnmCredentials,
                        expirationDate});
            // Casts the first reply element to a SyncListInfo array, the same way GetSyncLists
            // does.
            return ((SyncListInfo[])(results[0]));
        }
        
        /// <remarks/>
        public void GetActiveSyncListsAsync(BNMCredentials bnmCredentials, System.DateTime expirationDate) {
            // Forwards the credentials and expirationDate with a null userState.
            this.GetActiveSyncListsAsync(bnmCredentials, expirationDate, null);
        }
        
        /// <remarks/>
        public void GetActiveSyncListsAsync(BNMCredentials bnmCredentials, System.DateTime expirationDate, object userState) {
            // One-time creation of the GetActiveSyncLists callback delegate, stored for reuse.
            if ((this.GetActiveSyncListsOperationCompleted == null)) {
                // The delegate routes completion to OnGetActiveSyncListsOperationCompleted below.
                this.GetActiveSyncListsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetActiveSyncListsOperationCompleted);
            }
            // The two-entry array must stay in the order credentials then expirationDate to match
            // the synchronous method found by this name.
            this.InvokeAsync("GetActiveSyncLists", new object[] {
                        bnmCredentials,
                        expirationDate}, this.GetActiveSyncListsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion callback for GetActiveSyncLists, reached only through its cached delegate.
        /// </summary>
        private void OnGetActiveSyncListsOperationCompleted(object arg) {
            // The completion is dropped if GetActiveSyncListsCompleted has no subscriber.
            if ((this.GetActiveSyncListsCompleted != null)) {
                // Casts the callback argument to the framework's completion type. Any other type
                // throws.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises GetActiveSyncListsCompleted with the reply array, error, cancellation
                // flag and userState wrapped in its typed args.
                this.GetActiveSyncListsCompleted(this, new GetActiveSyncListsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExistingSyncList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetExistingSyncList(BNMCredentials bnmCredentials, string name) {
            // Sends the credentials and name in that order. Both are reference types, and the XML
            // serializer writes the name as a string element.
            object[] results = this.Invoke("GetExistingSyncList", new object[] {
                        bnmCredentials,
                        name});
            // The first reply element is unboxed to int and returned. This method has no
            // asynchronous overloads here, so it is only available as a blocking call.
            return ((int)(results[0]));
        }
    }
}

#pragma warning restore 1591
