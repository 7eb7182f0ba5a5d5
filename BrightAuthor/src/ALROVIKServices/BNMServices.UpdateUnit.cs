/*
 * Sends a batch of settings for one device to a SOAP web service, through several versions of the
 * same update operation, each taking more parameters than the one before it. Versions 3 to 7 each
 * have a blocking method that calls Invoke. Versions 2 to 7 each have a pair of Async overloads
 * that call InvokeAsync. For versions 2 to 6, completion goes from InvokeAsync to a private
 * handler, which then raises a public completed event. Each operation keeps a callback field that
 * is created on first use and shared by its Async calls. Versions 6 and 7 also take a credentials
 * object as their first argument and return a bool read from the response.
 */
namespace BrightAuthor.ALROVIKServices {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    public partial class BNMServices : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Forwards every argument unchanged and adds a null userState. Completion handlers then
        /// see UserState as null, so concurrent UpdateUnit2 calls made through this overload cannot
        /// be told apart by it.
        /// </summary>
        public void UpdateUnit2Async(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string countryCode, string timeServer) {
            this.UpdateUnit2Async(deviceID, name, namingMethod, description, groupID, timezone, timeBetweenNetConnects, contentDownloadsRestricted, contentDownloadRangeStart, contentDownloadRangeLength, useDHCP, staticIPAddress, subnetMask, broadcast, gateway, dns1, dns2, dns3, useWireless, ssid, passphrase, countryCode, timeServer, null);
        }
        
        /// <summary>
        /// Starts the UpdateUnit2 call and returns at once without waiting for the service. The
        /// outcome arrives later through OnUpdateUnit2OperationCompleted and the
        /// UpdateUnit2Completed event. This version takes 23 values, with countryCode placed
        /// between passphrase and timeServer; later versions no longer send it. userState is not
        /// sent to the service; it comes back as UserState in the event, which lets a caller match
        /// each completion to its request.
        /// </summary>
        public void UpdateUnit2Async(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string countryCode, string timeServer, object userState) {
            // The callback delegate is built only on the first call and then kept in the field.
            // Every later UpdateUnit2Async call on this instance reuses the same delegate instead
            // of allocating a new one.
            if ((this.UpdateUnit2OperationCompleted == null)) {
                // The delegate is bound to this instance's handler, which is how a finished call
                // gets back to the UpdateUnit2Completed event of the same proxy.
                this.UpdateUnit2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUnit2OperationCompleted);
            }
            // InvokeAsync serializes this array into a wrapped, literal SOAP request for the
            // operation named UpdateUnit2 and matches values to parameters by position. The array
            // must therefore keep exactly that operation's parameter order. For example, swapping
            // subnetMask and broadcast would still compile and send, but each address would travel
            // under the other's element. The callback runs when the response or a failure arrives,
            // on the synchronization context that was current when the call started.
            this.InvokeAsync("UpdateUnit2", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        countryCode,
                        timeServer}, this.UpdateUnit2OperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the UpdateUnit2 completion from InvokeAsync as a plain object, because
        /// SendOrPostCallback only passes object, and turns it into the public event.
        /// </summary>
        private void OnUpdateUnit2OperationCompleted(object arg) {
            // If nothing is subscribed, the outcome is dropped without notice, including any
            // error. A caller that needs the result must subscribe to UpdateUnit2Completed before
            // starting the call.
            if ((this.UpdateUnit2Completed != null)) {
                // The cast is to the type that InvokeAsync hands to its callback, which carries
                // Error, Cancelled, UserState and the raw Results.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UpdateUnit2 returns no value, so only the error, the cancel flag and the
                // caller's userState are forwarded, in a plain AsyncCompletedEventArgs. A failed
                // call shows up here as a non-null Error rather than as a thrown exception.
                this.UpdateUnit2Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binds the method to a SOAP action URI and to request and response namespaces, all of
        /// which must match the service's contract exactly. Wrapped places every parameter as a
        /// child element of one element named after the operation. Literal sends them as plain XML
        /// without SOAP encoding type information.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUnit3", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateUnit3(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            // UpdateUnit3 drops countryCode and appends six logging settings after timeServer, for
            // 28 values in all. Invoke blocks until the response arrives, and a SOAP fault or
            // transport failure is thrown to the caller. The returned results are ignored because
            // this operation has no return value. Invoke builds the request from this method's
            // declared parameters, so the array must list them in the same order.
            this.Invoke("UpdateUnit3", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime});
        }
        
        /// <summary>
        /// Forwards all 28 settings and adds a null userState. The UpdateUnit3Completed handler
        /// then receives null as UserState.
        /// </summary>
        public void UpdateUnit3Async(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            this.UpdateUnit3Async(deviceID, name, namingMethod, description, groupID, timezone, timeBetweenNetConnects, contentDownloadsRestricted, contentDownloadRangeStart, contentDownloadRangeLength, useDHCP, staticIPAddress, subnetMask, broadcast, gateway, dns1, dns2, dns3, useWireless, ssid, passphrase, timeServer, playbackLoggingEnabled, eventLoggingEnabled, diagnosticLoggingEnabled, uploadLogFilesAtBoot, uploadLogFilesAtSpecificTime, uploadLogFilesTime, null);
        }
        
        /// <summary>
        /// Non-blocking form of UpdateUnit3, taking the same 28 values as the blocking method plus
        /// userState. Its result is reported through OnUpdateUnit3OperationCompleted and the
        /// UpdateUnit3Completed event rather than returned, and any failure arrives as Error in
        /// that event.
        /// </summary>
        public void UpdateUnit3Async(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, object userState) {
            // Creates the UpdateUnit3 callback once per instance and reuses it for later calls,
            // just as the other versions do with their own fields.
            if ((this.UpdateUnit3OperationCompleted == null)) {
                this.UpdateUnit3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUnit3OperationCompleted);
            }
            // Same order as the blocking UpdateUnit3 call. The six logging values follow
            // timeServer, ending with the int uploadLogFilesTime; moving one of them would send it
            // under another setting's element.
            this.InvokeAsync("UpdateUnit3", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime}, this.UpdateUnit3OperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the InvokeAsync completion for UpdateUnit3 into the UpdateUnit3Completed event.
        /// When no handler is attached, nothing is raised and any error is lost.
        /// </summary>
        private void OnUpdateUnit3OperationCompleted(object arg) {
            // Checked before casting, so an unsubscribed completion costs only this test.
            if ((this.UpdateUnit3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No result is forwarded because UpdateUnit3 returns nothing. A subscriber should
                // check Error and Cancelled before assuming the device settings were applied.
                this.UpdateUnit3Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Each version has its own action URI. The service can therefore tell UpdateUnit4 requests
        /// apart from the older operations, even though most of their elements share names.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUnit4", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateUnit4(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            // UpdateUnit4 inserts three rate-limit pairs after timeServer, in the order
            // outside-window, in-window, initial-downloads. Each pair is a string mode followed by
            // an int rate, and the logging settings come after them, for 34 values in all. Because
            // the pairs alternate string and int, exchanging two modes or two rates would still
            // compile while sending each value under the wrong element.
            this.Invoke("UpdateUnit4", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime});
        }
        
        /// <summary>
        /// Forwards all 34 values and adds a null userState.
        /// </summary>
        public void UpdateUnit4Async(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            this.UpdateUnit4Async(deviceID, name, namingMethod, description, groupID, timezone, timeBetweenNetConnects, contentDownloadsRestricted, contentDownloadRangeStart, contentDownloadRangeLength, useDHCP, staticIPAddress, subnetMask, broadcast, gateway, dns1, dns2, dns3, useWireless, ssid, passphrase, timeServer, rateLimitModeOutsideWindow, rateLimitRateOutsideWindow, rateLimitModeInWindow, rateLimitRateInWindow, rateLimitModeInitialDownloads, rateLimitRateInitialDownloads, playbackLoggingEnabled, eventLoggingEnabled, diagnosticLoggingEnabled, uploadLogFilesAtBoot, uploadLogFilesAtSpecificTime, uploadLogFilesTime, null);
        }
        
        /// <summary>
        /// Non-blocking form of UpdateUnit4. It takes the same 34 values plus userState and reports
        /// through OnUpdateUnit4OperationCompleted and UpdateUnit4Completed.
        /// </summary>
        public void UpdateUnit4Async(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, object userState) {
            // Lazily builds the UpdateUnit4 callback so that repeated calls share one delegate.
            if ((this.UpdateUnit4OperationCompleted == null)) {
                this.UpdateUnit4OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUnit4OperationCompleted);
            }
            // Argument order is identical to the blocking UpdateUnit4, with the rate-limit pairs
            // between timeServer and playbackLoggingEnabled.
            this.InvokeAsync("UpdateUnit4", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime}, this.UpdateUnit4OperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for UpdateUnit4, called by InvokeAsync through the shared callback
        /// field.
        /// </summary>
        private void OnUpdateUnit4OperationCompleted(object arg) {
            // With no subscriber, both the outcome and any error of UpdateUnit4 are discarded.
            if ((this.UpdateUnit4Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only error, cancellation and userState are passed on, since UpdateUnit4 has no
                // return value.
                this.UpdateUnit4Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binds UpdateUnit5 to its own action URI, with the same namespaces, wrapped parameter
        /// layout and literal encoding as the other versions.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUnit5", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateUnit5(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            // UpdateUnit5 adds dwsEnabled and dwsPassword directly after the initial-downloads
            // rate pair and before the logging settings, for 36 values in all. The password is
            // sent as an ordinary string element of the request body. Like versions 3 and 4, the
            // results of Invoke are ignored, so success is signalled only by the absence of an
            // exception.
            this.Invoke("UpdateUnit5", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime});
        }
        
        /// <summary>
        /// Forwards all 36 values and adds a null userState.
        /// </summary>
        public void UpdateUnit5Async(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            this.UpdateUnit5Async(deviceID, name, namingMethod, description, groupID, timezone, timeBetweenNetConnects, contentDownloadsRestricted, contentDownloadRangeStart, contentDownloadRangeLength, useDHCP, staticIPAddress, subnetMask, broadcast, gateway, dns1, dns2, dns3, useWireless, ssid, passphrase, timeServer, rateLimitModeOutsideWindow, rateLimitRateOutsideWindow, rateLimitModeInWindow, rateLimitRateInWindow, rateLimitModeInitialDownloads, rateLimitRateInitialDownloads, dwsEnabled, dwsPassword, playbackLoggingEnabled, eventLoggingEnabled, diagnosticLoggingEnabled, uploadLogFilesAtBoot, uploadLogFilesAtSpecificTime, uploadLogFilesTime, null);
        }
        
        /// <summary>
        /// Non-blocking form of UpdateUnit5, with the same 36 values plus userState. The outcome is
        /// reported through OnUpdateUnit5OperationCompleted and UpdateUnit5Completed.
        /// </summary>
        public void UpdateUnit5Async(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, object userState) {
            // Creates the UpdateUnit5 callback only once per proxy instance.
            if ((this.UpdateUnit5OperationCompleted == null)) {
                this.UpdateUnit5OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUnit5OperationCompleted);
            }
            // Keeps the blocking UpdateUnit5 order, with dwsEnabled and then dwsPassword placed
            // between rateLimitRateInitialDownloads and playbackLoggingEnabled.
            this.InvokeAsync("UpdateUnit5", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime}, this.UpdateUnit5OperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the UpdateUnit5 completion into the public event.
        /// </summary>
        private void OnUpdateUnit5OperationCompleted(object arg) {
            // Nothing is raised without a subscriber, and an error that occurred is then never
            // seen.
            if ((this.UpdateUnit5Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // UpdateUnit5 returns nothing, so the event carries only error, cancellation and
                // userState.
                this.UpdateUnit5Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// UpdateUnit6 is the first version in this file whose response carries a value, which is
        /// why the method returns bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUnit6", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateUnit6(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            // UpdateUnit6 puts bnmCredentials first and otherwise sends the same 36 values as
            // UpdateUnit5, for 37 in all. The credentials object is serialized as one element of
            // the request, and its content depends on how BNMCredentials maps to XML.
            object[] results = this.Invoke("UpdateUnit6", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime});
            // With the wrapped style, the service's return value is the first element of results,
            // and it is unboxed to bool here. The caller gets exactly what the service reported; a
            // fault never reaches this line because Invoke throws first.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Forwards the credentials and all 36 settings and adds a null userState.
        /// </summary>
        public void UpdateUnit6Async(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            this.UpdateUnit6Async(bnmCredentials, deviceID, name, namingMethod, description, groupID, timezone, timeBetweenNetConnects, contentDownloadsRestricted, contentDownloadRangeStart, contentDownloadRangeLength, useDHCP, staticIPAddress, subnetMask, broadcast, gateway, dns1, dns2, dns3, useWireless, ssid, passphrase, timeServer, rateLimitModeOutsideWindow, rateLimitRateOutsideWindow, rateLimitModeInWindow, rateLimitRateInWindow, rateLimitModeInitialDownloads, rateLimitRateInitialDownloads, dwsEnabled, dwsPassword, playbackLoggingEnabled, eventLoggingEnabled, diagnosticLoggingEnabled, uploadLogFilesAtBoot, uploadLogFilesAtSpecificTime, uploadLogFilesTime, null);
        }
        
        /// <summary>
        /// Non-blocking form of UpdateUnit6. The bool the service returns is not given back to the
        /// caller here; it reaches the UpdateUnit6Completed handler inside the event arguments.
        /// </summary>
        public void UpdateUnit6Async(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, object userState) {
            // Builds the UpdateUnit6 callback on first use and keeps it for later calls.
            if ((this.UpdateUnit6OperationCompleted == null)) {
                this.UpdateUnit6OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUnit6OperationCompleted);
            }
            // bnmCredentials stays in first position, ahead of deviceID, as in the blocking
            // UpdateUnit6. The rest of the order matches UpdateUnit5.
            this.InvokeAsync("UpdateUnit6", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime}, this.UpdateUnit6OperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for UpdateUnit6, which has a result to pass on, unlike the earlier
        /// versions.
        /// </summary>
        private void OnUpdateUnit6OperationCompleted(object arg) {
            if ((this.UpdateUnit6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Unlike the versions before it, this one passes invokeArgs.Results on to
                // UpdateUnit6CompletedEventArgs, so the bool from the response can reach the
                // subscriber together with the error and cancel state. When Error is set, Results
                // should not be relied on.
                this.UpdateUnit6Completed(this, new UpdateUnit6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// UpdateUnit7 keeps the same namespaces and layout as the earlier versions, under its own
        /// action URI.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUnit7", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateUnit7(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool stateLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            // UpdateUnit7 matches UpdateUnit6 except that stateLoggingEnabled sits between
            // diagnosticLoggingEnabled and uploadLogFilesAtBoot, for 38 values in all. The
            // insertion is in the middle of the array rather than at its end, so code adapted from
            // version 6 must add it at that exact position. Otherwise every later bool and the
            // final int shift by one element.
            object[] results = this.Invoke("UpdateUnit7", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        stateLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime});
            // The first element of the response is the operation's bool return value, unboxed here
            // for the caller.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Forwards the credentials and all 37 settings and adds a null userState.
        /// </summary>
        public void UpdateUnit7Async(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool stateLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime) {
            this.UpdateUnit7Async(bnmCredentials, deviceID, name, namingMethod, description, groupID, timezone, timeBetweenNetConnects, contentDownloadsRestricted, contentDownloadRangeStart, contentDownloadRangeLength, useDHCP, staticIPAddress, subnetMask, broadcast, gateway, dns1, dns2, dns3, useWireless, ssid, passphrase, timeServer, rateLimitModeOutsideWindow, rateLimitRateOutsideWindow, rateLimitModeInWindow, rateLimitRateInWindow, rateLimitModeInitialDownloads, rateLimitRateInitialDownloads, dwsEnabled, dwsPassword, playbackLoggingEnabled, eventLoggingEnabled, diagnosticLoggingEnabled, stateLoggingEnabled, uploadLogFilesAtBoot, uploadLogFilesAtSpecificTime, uploadLogFilesTime, null);
        }
        
        /// <summary>
        /// Non-blocking form of UpdateUnit7, taking the same 38 values plus userState.
        /// </summary>
        public void UpdateUnit7Async(BNMCredentials bnmCredentials, int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string timeServer, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads, bool dwsEnabled, string dwsPassword, bool playbackLoggingEnabled, bool eventLoggingEnabled, bool diagnosticLoggingEnabled, bool stateLoggingEnabled, bool uploadLogFilesAtBoot, bool uploadLogFilesAtSpecificTime, int uploadLogFilesTime, object userState) {
            // Creates the UpdateUnit7 callback on first use and reuses it for every later call on
            // this instance.
            if ((this.UpdateUnit7OperationCompleted == null)) {
                this.UpdateUnit7OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUnit7OperationCompleted);
            }
            // Same order as the blocking UpdateUnit7, with stateLoggingEnabled after
            // diagnosticLoggingEnabled. The callback passed here receives the outcome when the
            // call finishes.
            this.InvokeAsync("UpdateUnit7", new object[] {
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
                        useDHCP,
                        staticIPAddress,
                        subnetMask,
                        broadcast,
                        gateway,
                        dns1,
                        dns2,
                        dns3,
                        useWireless,
                        ssid,
                        passphrase,
                        timeServer,
                        rateLimitModeOutsideWindow,
                        rateLimitRateOutsideWindow,
                        rateLimitModeInWindow,
                        rateLimitRateInWindow,
                        rateLimitModeInitialDownloads,
                        rateLimitRateInitialDownloads,
                        dwsEnabled,
                        dwsPassword,
                        playbackLoggingEnabled,
                        eventLoggingEnabled,
                        diagnosticLoggingEnabled,
                        stateLoggingEnabled,
                        uploadLogFilesAtBoot,
                        uploadLogFilesAtSpecificTime,
                        uploadLogFilesTime}, this.UpdateUnit7OperationCompleted, userState);
        }
    }
}
