#pragma warning disable 1591

namespace BrightAuthor.ALROVIKServices {
    
    
    public partial class BNMServices : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts UploadSchedule10 without a caller token. It forwards to the userState overload
        /// with null, so UploadSchedule10Completed will report a null UserState, and two calls
        /// started here cannot be told apart by state.
        /// </summary>
        public void UploadSchedule10Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int malibuFirmwareUpdateContentID, string malibuFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // The argument list must match the target overload position by position. Many
            // neighbouring parameters share a type (int/string firmware pairs, four bools, five
            // ushorts), so a swapped pair still compiles and sends the wrong values.
            this.UploadSchedule10Async(bnmCredentials, groupID, monacoFirmwareUpdateContentID, monacoFirmwareUpdateVersion, pantherFirmwareUpdateContentID, pantherFirmwareUpdateVersion, cheetahFirmwareUpdateContentID, cheetahFirmwareUpdateVersion, pandora3FirmwareUpdateContentID, pandora3FirmwareUpdateVersion, apolloFirmwareUpdateContentID, apolloFirmwareUpdateVersion, bpolloFirmwareUpdateContentID, bpolloFirmwareUpdateVersion, pumaFirmwareUpdateContentID, pumaFirmwareUpdateVersion, tigerFirmwareUpdateContentID, tigerFirmwareUpdateVersion, bobcatFirmwareUpdateContentID, bobcatFirmwareUpdateVersion, lynxFirmwareUpdateContentID, lynxFirmwareUpdateVersion, panteraFirmwareUpdateContentID, panteraFirmwareUpdateVersion, impalaFirmwareUpdateContentID, impalaFirmwareUpdateVersion, malibuFirmwareUpdateContentID, malibuFirmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, enableStorageSpaceLimit, isStorageSpaceLimitRelative, publishedDataSizeLimit, dynamicDataSizeLimit, htmlDataSizeLimit, htmlLocalStorageSizeLimit, webDatabaseSizeLimit, null);
        }
        
        /// <summary>
        /// Returns as soon as the request has been queued. The int result, or the error, arrives
        /// later through UploadSchedule10Completed, with userState handed back so the caller can
        /// match each completion to its own call.
        /// </summary>
        public void UploadSchedule10Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int malibuFirmwareUpdateContentID, string malibuFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit, object userState) {
            // The completion delegate is built on first use and kept in the field. Later calls
            // reuse the same instance instead of allocating a new one each time.
            if ((this.UploadSchedule10OperationCompleted == null)) {
                // Binds the callback to OnUploadSchedule10OperationCompleted. That method is the
                // only place in this code where the raw InvokeCompletedEventArgs becomes the typed
                // event.
                this.UploadSchedule10OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule10OperationCompleted);
            }
            // InvokeAsync finds the serialization metadata by the operation name string. The array
            // must therefore list values in exactly the order of that operation's declared SOAP
            // parameters. Reordering or dropping an element shifts every later value into the
            // wrong XML element.
            this.InvokeAsync("UploadSchedule10", new object[] {
                        bnmCredentials,
                        groupID,
                        monacoFirmwareUpdateContentID,
                        monacoFirmwareUpdateVersion,
                        pantherFirmwareUpdateContentID,
                        pantherFirmwareUpdateVersion,
                        cheetahFirmwareUpdateContentID,
                        cheetahFirmwareUpdateVersion,
                        pandora3FirmwareUpdateContentID,
                        pandora3FirmwareUpdateVersion,
                        apolloFirmwareUpdateContentID,
                        apolloFirmwareUpdateVersion,
                        bpolloFirmwareUpdateContentID,
                        bpolloFirmwareUpdateVersion,
                        pumaFirmwareUpdateContentID,
                        pumaFirmwareUpdateVersion,
                        tigerFirmwareUpdateContentID,
                        tigerFirmwareUpdateVersion,
                        bobcatFirmwareUpdateContentID,
                        bobcatFirmwareUpdateVersion,
                        lynxFirmwareUpdateContentID,
                        lynxFirmwareUpdateVersion,
                        panteraFirmwareUpdateContentID,
                        panteraFirmwareUpdateVersion,
                        impalaFirmwareUpdateContentID,
                        impalaFirmwareUpdateVersion,
                        malibuFirmwareUpdateContentID,
                        malibuFirmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging,
                        enableStorageSpaceLimit,
                        isStorageSpaceLimitRelative,
                        publishedDataSizeLimit,
                        dynamicDataSizeLimit,
                        htmlDataSizeLimit,
                        htmlLocalStorageSizeLimit,
                        webDatabaseSizeLimit}, this.UploadSchedule10OperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per finished asynchronous UploadSchedule10 call. InvokeAsync posts it to the
        /// synchronization context captured when the call started, so with a UI context the handler
        /// runs on the UI thread.
        /// </summary>
        private void OnUploadSchedule10OperationCompleted(object arg) {
            // If nobody subscribed, the outcome is dropped without notice, and that includes a
            // server fault or a transport error.
            if ((this.UploadSchedule10Completed != null)) {
                // The framework passes the completion data as a plain object. Here it is an
                // InvokeCompletedEventArgs, so the cast recovers Results, Error, Cancelled and
                // UserState.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the raw results array, the error, the cancel flag and the caller's state
                // into the typed args. When Error is non-null or Cancelled is true, the results
                // array carries no usable return value.
                this.UploadSchedule10Completed(this, new UploadSchedule10CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sets the SOAPAction header value and the request and response XML namespaces. Literal
        /// use with wrapped style serializes the parameters as child elements of a single element
        /// named after the operation, in declaration order.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule11", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule11(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int malibuFirmwareUpdateContentID, string malibuFirmwareUpdateVersion, int paganiFirmwareUpdateContentID, string paganiFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // Blocks the calling thread until the response arrives. A SOAP fault from the server
            // is raised as a SoapException, and a network failure surfaces as an exception from
            // the HTTP layer rather than as a return value.
            object[] results = this.Invoke("UploadSchedule11", new object[] {
                        bnmCredentials,
                        groupID,
                        monacoFirmwareUpdateContentID,
                        monacoFirmwareUpdateVersion,
                        pantherFirmwareUpdateContentID,
                        pantherFirmwareUpdateVersion,
                        cheetahFirmwareUpdateContentID,
                        cheetahFirmwareUpdateVersion,
                        pandora3FirmwareUpdateContentID,
                        pandora3FirmwareUpdateVersion,
                        apolloFirmwareUpdateContentID,
                        apolloFirmwareUpdateVersion,
                        bpolloFirmwareUpdateContentID,
                        bpolloFirmwareUpdateVersion,
                        pumaFirmwareUpdateContentID,
                        pumaFirmwareUpdateVersion,
                        tigerFirmwareUpdateContentID,
                        tigerFirmwareUpdateVersion,
                        bobcatFirmwareUpdateContentID,
                        bobcatFirmwareUpdateVersion,
                        lynxFirmwareUpdateContentID,
                        lynxFirmwareUpdateVersion,
                        panteraFirmwareUpdateContentID,
                        panteraFirmwareUpdateVersion,
                        impalaFirmwareUpdateContentID,
                        impalaFirmwareUpdateVersion,
                        malibuFirmwareUpdateContentID,
                        malibuFirmwareUpdateVersion,
                        paganiFirmwareUpdateContentID,
                        paganiFirmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging,
                        enableStorageSpaceLimit,
                        isStorageSpaceLimitRelative,
                        publishedDataSizeLimit,
                        dynamicDataSizeLimit,
                        htmlDataSizeLimit,
                        htmlLocalStorageSizeLimit,
                        webDatabaseSizeLimit});
            // Index 0 holds the operation's return value; any out parameters would follow it. The
            // cast unboxes the int that the deserializer built from the response.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Fire-and-forget form of UploadSchedule11. It forwards with a null user state, so the
        /// completion event cannot say which call it belongs to.
        /// </summary>
        public void UploadSchedule11Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int malibuFirmwareUpdateContentID, string malibuFirmwareUpdateVersion, int paganiFirmwareUpdateContentID, string paganiFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // Same positional forwarding as the version 10 overload. The extra pagani pair sits
            // right after the malibu pair and before autoScheduleID, and that slot must stay the
            // same across all three UploadSchedule11 members.
            this.UploadSchedule11Async(bnmCredentials, groupID, monacoFirmwareUpdateContentID, monacoFirmwareUpdateVersion, pantherFirmwareUpdateContentID, pantherFirmwareUpdateVersion, cheetahFirmwareUpdateContentID, cheetahFirmwareUpdateVersion, pandora3FirmwareUpdateContentID, pandora3FirmwareUpdateVersion, apolloFirmwareUpdateContentID, apolloFirmwareUpdateVersion, bpolloFirmwareUpdateContentID, bpolloFirmwareUpdateVersion, pumaFirmwareUpdateContentID, pumaFirmwareUpdateVersion, tigerFirmwareUpdateContentID, tigerFirmwareUpdateVersion, bobcatFirmwareUpdateContentID, bobcatFirmwareUpdateVersion, lynxFirmwareUpdateContentID, lynxFirmwareUpdateVersion, panteraFirmwareUpdateContentID, panteraFirmwareUpdateVersion, impalaFirmwareUpdateContentID, impalaFirmwareUpdateVersion, malibuFirmwareUpdateContentID, malibuFirmwareUpdateVersion, paganiFirmwareUpdateContentID, paganiFirmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, enableStorageSpaceLimit, isStorageSpaceLimitRelative, publishedDataSizeLimit, dynamicDataSizeLimit, htmlDataSizeLimit, htmlLocalStorageSizeLimit, webDatabaseSizeLimit, null);
        }
        
        /// <summary>
        /// Queues UploadSchedule11 and returns at once. The result is delivered through
        /// UploadSchedule11Completed, together with userState.
        /// </summary>
        public void UploadSchedule11Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int malibuFirmwareUpdateContentID, string malibuFirmwareUpdateVersion, int paganiFirmwareUpdateContentID, string paganiFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit, object userState) {
            // Lazily creates the shared completion delegate for this operation. After the first
            // call, every later asynchronous call reuses it.
            if ((this.UploadSchedule11OperationCompleted == null)) {
                // Routes completion to OnUploadSchedule11OperationCompleted, which turns the raw
                // args into UploadSchedule11CompletedEventArgs.
                this.UploadSchedule11OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule11OperationCompleted);
            }
            // The name and the value order must match the UploadSchedule11 declaration above. For
            // example, the pagani ID must be the 29th element and its version the 30th, directly
            // before autoScheduleID.
            this.InvokeAsync("UploadSchedule11", new object[] {
                        bnmCredentials,
                        groupID,
                        monacoFirmwareUpdateContentID,
                        monacoFirmwareUpdateVersion,
                        pantherFirmwareUpdateContentID,
                        pantherFirmwareUpdateVersion,
                        cheetahFirmwareUpdateContentID,
                        cheetahFirmwareUpdateVersion,
                        pandora3FirmwareUpdateContentID,
                        pandora3FirmwareUpdateVersion,
                        apolloFirmwareUpdateContentID,
                        apolloFirmwareUpdateVersion,
                        bpolloFirmwareUpdateContentID,
                        bpolloFirmwareUpdateVersion,
                        pumaFirmwareUpdateContentID,
                        pumaFirmwareUpdateVersion,
                        tigerFirmwareUpdateContentID,
                        tigerFirmwareUpdateVersion,
                        bobcatFirmwareUpdateContentID,
                        bobcatFirmwareUpdateVersion,
                        lynxFirmwareUpdateContentID,
                        lynxFirmwareUpdateVersion,
                        panteraFirmwareUpdateContentID,
                        panteraFirmwareUpdateVersion,
                        impalaFirmwareUpdateContentID,
                        impalaFirmwareUpdateVersion,
                        malibuFirmwareUpdateContentID,
                        malibuFirmwareUpdateVersion,
                        paganiFirmwareUpdateContentID,
                        paganiFirmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging,
                        enableStorageSpaceLimit,
                        isStorageSpaceLimitRelative,
                        publishedDataSizeLimit,
                        dynamicDataSizeLimit,
                        htmlDataSizeLimit,
                        htmlLocalStorageSizeLimit,
                        webDatabaseSizeLimit}, this.UploadSchedule11OperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for asynchronous UploadSchedule11. It runs on the context captured
        /// when InvokeAsync started.
        /// </summary>
        private void OnUploadSchedule11OperationCompleted(object arg) {
            // Without a subscriber the result and any error are discarded.
            if ((this.UploadSchedule11Completed != null)) {
                // Recovers the framework's completion record from the untyped callback argument.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the typed args from the raw results, error, cancel flag and user state,
                // then raises the event with this proxy as sender.
                this.UploadSchedule11Completed(this, new UploadSchedule11CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same SOAP binding settings as the other operations, with the action and wrapper element
        /// named UploadSchedule12.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule12", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule12(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int malibuFirmwareUpdateContentID, string malibuFirmwareUpdateVersion, int paganiFirmwareUpdateContentID, string paganiFirmwareUpdateVersion, int raptorFirmwareUpdateContentID, string raptorFirmwareUpdateVersion, int cobraFirmwareUpdateContentID, string cobraFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // Sends the request synchronously. The array must follow the signature above exactly,
            // so raptor's ID and version come 31st and 32nd and cobra's 33rd and 34th, before
            // autoScheduleID.
            object[] results = this.Invoke("UploadSchedule12", new object[] {
                        bnmCredentials,
                        groupID,
                        monacoFirmwareUpdateContentID,
                        monacoFirmwareUpdateVersion,
                        pantherFirmwareUpdateContentID,
                        pantherFirmwareUpdateVersion,
                        cheetahFirmwareUpdateContentID,
                        cheetahFirmwareUpdateVersion,
                        pandora3FirmwareUpdateContentID,
                        pandora3FirmwareUpdateVersion,
                        apolloFirmwareUpdateContentID,
                        apolloFirmwareUpdateVersion,
                        bpolloFirmwareUpdateContentID,
                        bpolloFirmwareUpdateVersion,
                        pumaFirmwareUpdateContentID,
                        pumaFirmwareUpdateVersion,
                        tigerFirmwareUpdateContentID,
                        tigerFirmwareUpdateVersion,
                        bobcatFirmwareUpdateContentID,
                        bobcatFirmwareUpdateVersion,
                        lynxFirmwareUpdateContentID,
                        lynxFirmwareUpdateVersion,
                        panteraFirmwareUpdateContentID,
                        panteraFirmwareUpdateVersion,
                        impalaFirmwareUpdateContentID,
                        impalaFirmwareUpdateVersion,
                        malibuFirmwareUpdateContentID,
                        malibuFirmwareUpdateVersion,
                        paganiFirmwareUpdateContentID,
                        paganiFirmwareUpdateVersion,
                        raptorFirmwareUpdateContentID,
                        raptorFirmwareUpdateVersion,
                        cobraFirmwareUpdateContentID,
                        cobraFirmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging,
                        enableStorageSpaceLimit,
                        isStorageSpaceLimitRelative,
                        publishedDataSizeLimit,
                        dynamicDataSizeLimit,
                        htmlDataSizeLimit,
                        htmlLocalStorageSizeLimit,
                        webDatabaseSizeLimit});
            // Returns the service's int result from the first slot of the response values.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Convenience form that forwards with a null user state, so completions from this overload
        /// all report UserState as null.
        /// </summary>
        public void UploadSchedule12Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int malibuFirmwareUpdateContentID, string malibuFirmwareUpdateVersion, int paganiFirmwareUpdateContentID, string paganiFirmwareUpdateVersion, int raptorFirmwareUpdateContentID, string raptorFirmwareUpdateVersion, int cobraFirmwareUpdateContentID, string cobraFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // Arguments pass straight through in declaration order. Adjacent same-typed parameters
            // (the ID/version pairs, the four bools, the five ushort limits) make silent swaps
            // easy, so keep the order identical to the callee.
            this.UploadSchedule12Async(bnmCredentials, groupID, monacoFirmwareUpdateContentID, monacoFirmwareUpdateVersion, pantherFirmwareUpdateContentID, pantherFirmwareUpdateVersion, cheetahFirmwareUpdateContentID, cheetahFirmwareUpdateVersion, pandora3FirmwareUpdateContentID, pandora3FirmwareUpdateVersion, apolloFirmwareUpdateContentID, apolloFirmwareUpdateVersion, bpolloFirmwareUpdateContentID, bpolloFirmwareUpdateVersion, pumaFirmwareUpdateContentID, pumaFirmwareUpdateVersion, tigerFirmwareUpdateContentID, tigerFirmwareUpdateVersion, bobcatFirmwareUpdateContentID, bobcatFirmwareUpdateVersion, lynxFirmwareUpdateContentID, lynxFirmwareUpdateVersion, panteraFirmwareUpdateContentID, panteraFirmwareUpdateVersion, impalaFirmwareUpdateContentID, impalaFirmwareUpdateVersion, malibuFirmwareUpdateContentID, malibuFirmwareUpdateVersion, paganiFirmwareUpdateContentID, paganiFirmwareUpdateVersion, raptorFirmwareUpdateContentID, raptorFirmwareUpdateVersion, cobraFirmwareUpdateContentID, cobraFirmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, enableStorageSpaceLimit, isStorageSpaceLimitRelative, publishedDataSizeLimit, dynamicDataSizeLimit, htmlDataSizeLimit, htmlLocalStorageSizeLimit, webDatabaseSizeLimit, null);
        }
        
        /// <summary>
        /// Queues UploadSchedule12 and returns immediately. The outcome reaches
        /// UploadSchedule12Completed along with userState.
        /// </summary>
        public void UploadSchedule12Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int malibuFirmwareUpdateContentID, string malibuFirmwareUpdateVersion, int paganiFirmwareUpdateContentID, string paganiFirmwareUpdateVersion, int raptorFirmwareUpdateContentID, string raptorFirmwareUpdateVersion, int cobraFirmwareUpdateContentID, string cobraFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit, object userState) {
            // The delegate field is filled once and then reused by every asynchronous
            // UploadSchedule12 call on this proxy instance.
            if ((this.UploadSchedule12OperationCompleted == null)) {
                // Points the shared callback at OnUploadSchedule12OperationCompleted.
                this.UploadSchedule12OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule12OperationCompleted);
            }
            // The operation name and the element order must stay in step with the UploadSchedule12
            // signature, because serialization is driven by that method's parameter list.
            this.InvokeAsync("UploadSchedule12", new object[] {
                        bnmCredentials,
                        groupID,
                        monacoFirmwareUpdateContentID,
                        monacoFirmwareUpdateVersion,
                        pantherFirmwareUpdateContentID,
                        pantherFirmwareUpdateVersion,
                        cheetahFirmwareUpdateContentID,
                        cheetahFirmwareUpdateVersion,
                        pandora3FirmwareUpdateContentID,
                        pandora3FirmwareUpdateVersion,
                        apolloFirmwareUpdateContentID,
                        apolloFirmwareUpdateVersion,
                        bpolloFirmwareUpdateContentID,
                        bpolloFirmwareUpdateVersion,
                        pumaFirmwareUpdateContentID,
                        pumaFirmwareUpdateVersion,
                        tigerFirmwareUpdateContentID,
                        tigerFirmwareUpdateVersion,
                        bobcatFirmwareUpdateContentID,
                        bobcatFirmwareUpdateVersion,
                        lynxFirmwareUpdateContentID,
                        lynxFirmwareUpdateVersion,
                        panteraFirmwareUpdateContentID,
                        panteraFirmwareUpdateVersion,
                        impalaFirmwareUpdateContentID,
                        impalaFirmwareUpdateVersion,
                        malibuFirmwareUpdateContentID,
                        malibuFirmwareUpdateVersion,
                        paganiFirmwareUpdateContentID,
                        paganiFirmwareUpdateVersion,
                        raptorFirmwareUpdateContentID,
                        raptorFirmwareUpdateVersion,
                        cobraFirmwareUpdateContentID,
                        cobraFirmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging,
                        enableStorageSpaceLimit,
                        isStorageSpaceLimitRelative,
                        publishedDataSizeLimit,
                        dynamicDataSizeLimit,
                        htmlDataSizeLimit,
                        htmlLocalStorageSizeLimit,
                        webDatabaseSizeLimit}, this.UploadSchedule12OperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for asynchronous UploadSchedule12, posted back to the context
        /// captured at the start.
        /// </summary>
        private void OnUploadSchedule12OperationCompleted(object arg) {
            // Skips all work, and so loses any error, when no handler is attached.
            if ((this.UploadSchedule12Completed != null)) {
                // Casts the untyped callback argument to the framework's completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw results, error, cancel flag and user state into
                // UploadSchedule12CompletedEventArgs and raises the event.
                this.UploadSchedule12Completed(this, new UploadSchedule12CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// SOAP binding for AddRemoteFirmwareUpdate: document style, literal, wrapped, in the same
        /// namespace as the schedule operations.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddRemoteFirmwareUpdate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddRemoteFirmwareUpdate(BNMCredentials bnmCredentials, int groupID, string firmwareUpdateURL, string firmwareUpdateSHA1, int firmwareUpdateFileLength) {
            // Blocking call. Its five values go out in the declared order: credentials, group,
            // URL, SHA-1 text, length.
            object[] results = this.Invoke("AddRemoteFirmwareUpdate", new object[] {
                        bnmCredentials,
                        groupID,
                        firmwareUpdateURL,
                        firmwareUpdateSHA1,
                        firmwareUpdateFileLength});
            // The service's int reply comes back in the first slot of the results array.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts AddRemoteFirmwareUpdate with a null user state. It suits a single outstanding
        /// call whose completion needs no caller token.
        /// </summary>
        public void AddRemoteFirmwareUpdateAsync(BNMCredentials bnmCredentials, int groupID, string firmwareUpdateURL, string firmwareUpdateSHA1, int firmwareUpdateFileLength) {
            // Forwards every argument unchanged and adds the null state.
            this.AddRemoteFirmwareUpdateAsync(bnmCredentials, groupID, firmwareUpdateURL, firmwareUpdateSHA1, firmwareUpdateFileLength, null);
        }
        
        /// <summary>
        /// Queues the call and returns. The int result or error arrives through
        /// AddRemoteFirmwareUpdateCompleted, and userState is handed back unchanged to identify the
        /// call.
        /// </summary>
        public void AddRemoteFirmwareUpdateAsync(BNMCredentials bnmCredentials, int groupID, string firmwareUpdateURL, string firmwareUpdateSHA1, int firmwareUpdateFileLength, object userState) {
            // Builds the completion delegate on the first asynchronous call only, then keeps
            // reusing it.
            if ((this.AddRemoteFirmwareUpdateOperationCompleted == null)) {
                // Ties completion to OnAddRemoteFirmwareUpdateOperationCompleted.
                this.AddRemoteFirmwareUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddRemoteFirmwareUpdateOperationCompleted);
            }
            // The operation name and the five-element order must match the synchronous
            // AddRemoteFirmwareUpdate signature so the wrapped request elements line up.
            this.InvokeAsync("AddRemoteFirmwareUpdate", new object[] {
                        bnmCredentials,
                        groupID,
                        firmwareUpdateURL,
                        firmwareUpdateSHA1,
                        firmwareUpdateFileLength}, this.AddRemoteFirmwareUpdateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the asynchronous AddRemoteFirmwareUpdate. It runs on the
        /// synchronization context captured when the call began.
        /// </summary>
        private void OnAddRemoteFirmwareUpdateOperationCompleted(object arg) {
            // When nothing is subscribed, the result and any failure are dropped.
            if ((this.AddRemoteFirmwareUpdateCompleted != null)) {
                // Recovers the framework's completion record from the callback's object argument.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes results, error, cancellation and user state into the typed args and
                // raises the event with this proxy as sender.
                this.AddRemoteFirmwareUpdateCompleted(this, new AddRemoteFirmwareUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
