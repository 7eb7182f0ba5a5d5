/*
 * Exposes four versions of a remote SOAP operation, UploadSchedule7 through UploadSchedule10, as
 * methods on the web-service client class. Each later version sends the arguments of the one
 * before plus more. Every version has a blocking method that calls Invoke and unboxes the first
 * result as an int. Versions 7 to 9 also have a pair of overloads that start the call without
 * blocking through InvokeAsync, and a private callback that turns the completion into a typed
 * Completed event. The async path keeps one callback delegate per version in a field, created on
 * first use and then reused.
 */
namespace BrightAuthor.ALROVIKServices
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.ComponentModel;

    public partial class BNMServices : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The attribute sets the SOAPAction and the request and response namespaces. With Literal
        /// use and Wrapped style, the base class sends the call as one element named after the
        /// operation, with one child element per parameter. Editing this parameter list therefore
        /// changes the XML on the wire, so it must keep matching what the service expects for this
        /// operation. The four size limits are ushort, so each ranges from 0 to 65535. An int above
        /// that cannot be passed without an explicit cast, and the cast would wrap the value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule7", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule7(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit) {
            // Invoke finds this method's serialization mapping by the name string given here, so
            // the string must equal the C# method name. The array holds 32 values: credentials and
            // group ID (2), ten content-ID and version pairs (20), the auto-schedule ID, the sync
            // lists, four flags and four size limits. They are written by position, so their order
            // must match the signature exactly. A SOAP fault returned by the server comes back as
            // an exception thrown from this call, not as a return value.
            object[] results = this.Invoke("UploadSchedule7", new object[] {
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
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging,
                        enableStorageSpaceLimit,
                        isStorageSpaceLimitRelative,
                        publishedDataSizeLimit,
                        dynamicDataSizeLimit,
                        htmlDataSizeLimit,
                        htmlLocalStorageSizeLimit});
            // Invoke returns the decoded output values with the operation's return value at index
            // 0. Unboxing it straight to int means a null or non-int first result throws an
            // exception instead of giving a default.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts the same call without blocking and without a caller token. It forwards every
        /// argument unchanged and passes null as userState to the full overload below.
        /// </summary>
        public void UploadSchedule7Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit) {
            // With a null userState, a completion handler cannot use UserState to tell this call
            // apart from others running at the same time. Callers that start several uploads
            // together need the overload that takes a token.
            this.UploadSchedule7Async(bnmCredentials, groupID, monacoFirmwareUpdateContentID, monacoFirmwareUpdateVersion, pantherFirmwareUpdateContentID, pantherFirmwareUpdateVersion, cheetahFirmwareUpdateContentID, cheetahFirmwareUpdateVersion, pandora3FirmwareUpdateContentID, pandora3FirmwareUpdateVersion, apolloFirmwareUpdateContentID, apolloFirmwareUpdateVersion, bpolloFirmwareUpdateContentID, bpolloFirmwareUpdateVersion, pumaFirmwareUpdateContentID, pumaFirmwareUpdateVersion, tigerFirmwareUpdateContentID, tigerFirmwareUpdateVersion, bobcatFirmwareUpdateContentID, bobcatFirmwareUpdateVersion, lynxFirmwareUpdateContentID, lynxFirmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, enableStorageSpaceLimit, isStorageSpaceLimitRelative, publishedDataSizeLimit, dynamicDataSizeLimit, htmlDataSizeLimit, htmlLocalStorageSizeLimit, null);
        }
        
        /// <summary>
        /// Starts the call and returns at once. The int result, an error, or cancellation arrives
        /// only through the UploadSchedule7Completed event. userState is carried unchanged into the
        /// event arguments so a handler can match each completion to its request.
        /// </summary>
        public void UploadSchedule7Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, object userState) {
            // The completion delegate is built only on the first async call of this version and
            // stored in a field. Later calls reuse that same SendOrPostCallback instead of
            // creating one per request.
            if ((this.UploadSchedule7OperationCompleted == null)) {
                // The delegate points at the private completion method below. The base class posts
                // it through the asynchronous operation created when the call starts, so the
                // handler runs in the synchronization context that was current then, for example
                // the starting UI thread.
                this.UploadSchedule7OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule7OperationCompleted);
            }
            // The argument array must list the same 32 values in the same order as the blocking
            // version, because both paths serialize through the same mapping. The delegate and
            // userState are handed to the base class, which returns before any response arrives.
            this.InvokeAsync("UploadSchedule7", new object[] {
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
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging,
                        enableStorageSpaceLimit,
                        isStorageSpaceLimitRelative,
                        publishedDataSizeLimit,
                        dynamicDataSizeLimit,
                        htmlDataSizeLimit,
                        htmlLocalStorageSizeLimit}, this.UploadSchedule7OperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once when the asynchronous call has finished, whether it succeeded, failed or was
        /// cancelled. arg carries the raw result array, any exception, the cancel flag and the
        /// caller's token.
        /// </summary>
        private void OnUploadSchedule7OperationCompleted(object arg) {
            // If no handler is subscribed to UploadSchedule7Completed, the result and any error
            // are discarded without notice. An async call started without a subscriber leaves no
            // trace of failure.
            if ((this.UploadSchedule7Completed != null)) {
                // The callback signature only offers object, so a downcast to the base class's
                // completion arguments is needed to reach Results, Error, Cancelled and UserState.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the four values into this operation's typed event arguments and raises
                // the event with this client as the sender. The untyped Results array is passed
                // through as is, so reading the int return value from it happens in that arguments
                // class and the handler.
                this.UploadSchedule7Completed(this, new UploadSchedule7CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Version 8 takes exactly the version 7 arguments plus one more ushort,
        /// webDatabaseSizeLimit, as the last parameter. Its own SOAPAction keeps it a separate
        /// operation on the service, and the same 0 to 65535 range applies to the new limit.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule8", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule8(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // The array holds 33 values: the 32 sent by version 7, followed by
            // webDatabaseSizeLimit in last place. The new value is appended at the end, matching
            // its position in the signature.
            object[] results = this.Invoke("UploadSchedule8", new object[] {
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
            // As in version 7, the first output value is unboxed to int. A missing or non-int
            // value throws an exception here rather than returning zero.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts version 8 without blocking and without a caller token, forwarding all 33
        /// arguments.
        /// </summary>
        public void UploadSchedule8Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // Passing null as userState means completions from concurrent version 8 calls cannot
            // be told apart by token. Only the overload below lets a caller supply one.
            this.UploadSchedule8Async(bnmCredentials, groupID, monacoFirmwareUpdateContentID, monacoFirmwareUpdateVersion, pantherFirmwareUpdateContentID, pantherFirmwareUpdateVersion, cheetahFirmwareUpdateContentID, cheetahFirmwareUpdateVersion, pandora3FirmwareUpdateContentID, pandora3FirmwareUpdateVersion, apolloFirmwareUpdateContentID, apolloFirmwareUpdateVersion, bpolloFirmwareUpdateContentID, bpolloFirmwareUpdateVersion, pumaFirmwareUpdateContentID, pumaFirmwareUpdateVersion, tigerFirmwareUpdateContentID, tigerFirmwareUpdateVersion, bobcatFirmwareUpdateContentID, bobcatFirmwareUpdateVersion, lynxFirmwareUpdateContentID, lynxFirmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, enableStorageSpaceLimit, isStorageSpaceLimitRelative, publishedDataSizeLimit, dynamicDataSizeLimit, htmlDataSizeLimit, htmlLocalStorageSizeLimit, webDatabaseSizeLimit, null);
        }
        
        /// <summary>
        /// Full asynchronous form of version 8. The int result reaches the caller only through
        /// UploadSchedule8Completed, together with the userState given here.
        /// </summary>
        public void UploadSchedule8Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit, object userState) {
            // Version 8 keeps its own completion delegate field, separate from version 7's. Each
            // operation's callback therefore raises only that operation's event.
            if ((this.UploadSchedule8OperationCompleted == null)) {
                // The delegate is created once and reused on later calls. The base class posts it
                // in the synchronization context that was current when the call was started.
                this.UploadSchedule8OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule8OperationCompleted);
            }
            // The same 33 values in the same order as the blocking version 8, with
            // webDatabaseSizeLimit last. A mismatch between the two arrays would send different
            // XML depending on which path is used.
            this.InvokeAsync("UploadSchedule8", new object[] {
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
                        webDatabaseSizeLimit}, this.UploadSchedule8OperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion callback for version 8. It follows the same pattern as version 7 but raises
        /// UploadSchedule8Completed.
        /// </summary>
        private void OnUploadSchedule8OperationCompleted(object arg) {
            // With no subscriber, the outcome of the call, including any exception, is dropped.
            if ((this.UploadSchedule8Completed != null)) {
                // The downcast exposes the result array, error, cancel flag and token that the
                // base class collected for this call.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises the version 8 event with typed arguments built from the raw values. The
                // sender is this client instance.
                this.UploadSchedule8Completed(this, new UploadSchedule8CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Version 9 inserts two new content-ID and version pairs, pantera and impala, right after
        /// the lynx pair and before autoScheduleID, rather than at the end. Every later parameter
        /// therefore shifts by four positions compared with version 8. It keeps
        /// webDatabaseSizeLimit and uses its own SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule9", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule9(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // The array holds 37 values: credentials and group ID (2), twelve firmware pairs (24),
            // the auto-schedule ID and sync lists (2), four flags and five size limits (9). The
            // pantera and impala pairs must stay between lynx and autoScheduleID to match the
            // signature.
            object[] results = this.Invoke("UploadSchedule9", new object[] {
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
            // Unboxes the operation's first output value to int. The same exception applies if
            // that value is null or of another type.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts version 9 without blocking and without a caller token, forwarding all 37
        /// arguments in signature order.
        /// </summary>
        public void UploadSchedule9Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // userState is null here, so handlers cannot use it to match completions when several
            // version 9 calls are in flight.
            this.UploadSchedule9Async(bnmCredentials, groupID, monacoFirmwareUpdateContentID, monacoFirmwareUpdateVersion, pantherFirmwareUpdateContentID, pantherFirmwareUpdateVersion, cheetahFirmwareUpdateContentID, cheetahFirmwareUpdateVersion, pandora3FirmwareUpdateContentID, pandora3FirmwareUpdateVersion, apolloFirmwareUpdateContentID, apolloFirmwareUpdateVersion, bpolloFirmwareUpdateContentID, bpolloFirmwareUpdateVersion, pumaFirmwareUpdateContentID, pumaFirmwareUpdateVersion, tigerFirmwareUpdateContentID, tigerFirmwareUpdateVersion, bobcatFirmwareUpdateContentID, bobcatFirmwareUpdateVersion, lynxFirmwareUpdateContentID, lynxFirmwareUpdateVersion, panteraFirmwareUpdateContentID, panteraFirmwareUpdateVersion, impalaFirmwareUpdateContentID, impalaFirmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, enableStorageSpaceLimit, isStorageSpaceLimitRelative, publishedDataSizeLimit, dynamicDataSizeLimit, htmlDataSizeLimit, htmlLocalStorageSizeLimit, webDatabaseSizeLimit, null);
        }
        
        /// <summary>
        /// Full asynchronous form of version 9. The result, error or cancellation arrives through
        /// UploadSchedule9Completed along with the userState passed here.
        /// </summary>
        public void UploadSchedule9Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit, object userState) {
            // Version 9 has its own lazily created completion delegate field, so its callback
            // never raises the events of versions 7 or 8.
            if ((this.UploadSchedule9OperationCompleted == null)) {
                // The delegate is built on the first version 9 async call and reused afterwards.
                // The base class posts it back through the context captured at the start of each
                // call.
                this.UploadSchedule9OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule9OperationCompleted);
            }
            // Must list the same 37 values in the same order as the blocking version 9, including
            // the pantera and impala pairs in the middle, so both paths serialize identically.
            this.InvokeAsync("UploadSchedule9", new object[] {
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
                        webDatabaseSizeLimit}, this.UploadSchedule9OperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion callback for version 9. It converts the base class's completion arguments
        /// into the typed version 9 event.
        /// </summary>
        private void OnUploadSchedule9OperationCompleted(object arg) {
            // If UploadSchedule9Completed has no subscribers, the outcome is ignored, including
            // any error.
            if ((this.UploadSchedule9Completed != null)) {
                // The downcast is needed to read Results, Error, Cancelled and UserState from the
                // object the callback receives.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises the version 9 event with this client as sender and the raw result array
                // wrapped in the version 9 arguments class.
                this.UploadSchedule9Completed(this, new UploadSchedule9CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Version 10 adds one more firmware pair, malibu, directly after the impala pair and
        /// before autoScheduleID. All following parameters shift by two positions compared with
        /// version 9, while the flags and the five size limits stay the same.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule10", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule10(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int panteraFirmwareUpdateContentID, string panteraFirmwareUpdateVersion, int impalaFirmwareUpdateContentID, string impalaFirmwareUpdateVersion, int malibuFirmwareUpdateContentID, string malibuFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, bool enableStorageSpaceLimit, bool isStorageSpaceLimitRelative, ushort publishedDataSizeLimit, ushort dynamicDataSizeLimit, ushort htmlDataSizeLimit, ushort htmlLocalStorageSizeLimit, ushort webDatabaseSizeLimit) {
            // The array holds 39 values: credentials and group ID (2), thirteen firmware pairs
            // (26), the auto-schedule ID and sync lists (2), four flags and five size limits (9).
            // The malibu pair sits after impala, exactly as in the signature.
            object[] results = this.Invoke("UploadSchedule10", new object[] {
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
                        webDatabaseSizeLimit});
            // Returns the operation's first output value unboxed to int, exactly as the earlier
            // versions do. A null or non-int value throws an exception at this point.
            return ((int)(results[0]));
        }
    }
}
