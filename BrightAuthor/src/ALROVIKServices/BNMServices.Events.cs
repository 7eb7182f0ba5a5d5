/*
 * Sets where the SOAP client sends requests and whether it signs in with the current Windows
 * user's default credentials, and defines how asynchronous results come back. The constructor
 * reads the configured address, and IsLocalFileSystemWebService decides whether default
 * credentials start on. The Url and UseDefaultCredentials overrides share the
 * useDefaultCredentialsSetExplicitly flag, so a later change of address can undo credentials that
 * were turned on only because the service was local. Each typed completion class keeps the reply's
 * object array and exposes element 0 as Result; reading Result rethrows the call's error or
 * cancellation instead of returning a value.
 */
namespace BrightAuthor.ALROVIKServices {
    using System.ComponentModel;
    using System.Threading;

    /// <summary>
    /// The SOAP client's constructor, its per-operation completion callbacks and events, and the
    /// synchronous UpdateUnit2 that UpdateUnit2Async names; the operations are in the other
    /// BNMServices files.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BNMServicesSoap", Namespace="http://tempuri.org/")]
    public partial class BNMServices : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// True once the credentials choice counts as settled, either from outside or by the
        /// constructor for a remote address. While it is false, the Url setter may switch default
        /// credentials off when the client moves from a local address to a non-local one. Only the
        /// constructor's local branch leaves it false.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;

        /// <summary>
        /// The service address comes from the BrightAuthor_devHost_BNMServices setting, which the
        /// program's configuration file can point elsewhere (for a run here, at 127.0.0.1).
        /// </summary>
        public BNMServices() {
            // Goes through the Url override, not base.Url. A fresh client holds no address yet, so
            // IsLocalFileSystemWebService(base.Url) is false and the setter only stores the value.
            this.Url = global::BrightAuthor.Properties.Settings.Default.BrightAuthor_devHost_BNMServices;
            if (this.IsLocalFileSystemWebService(this.Url)) {
                // Setting this through the override marks the choice as explicit. The next line
                // must come after it to clear that mark; if the order were swapped, a later move
                // to a remote Url would keep the credentials that were meant only for the local
                // service.
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                // For a non-local address the choice is fixed as explicit. Later Url changes then
                // never touch UseDefaultCredentials, which keeps the base class's value unless a
                // caller sets it.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <summary>
        /// Hides the base Url so that a change of address can undo the constructor's local-only
        /// credentials. Example: built for localhost on port 8080, the client has default
        /// credentials on and the flag false. Setting Url to a remote host turns them off. Setting
        /// it to localhost on port 9000 leaves them on, because the new value is still local.
        /// </summary>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                // Compares the old address (base.Url, read before the assignment below) with the
                // new value. It writes base.UseDefaultCredentials rather than the override, so the
                // flag stays false and this rule still applies on a later change.
                if (this.IsLocalFileSystemWebService(base.Url) && !this.useDefaultCredentialsSetExplicitly && !this.IsLocalFileSystemWebService(value)) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        /// <summary>
        /// Every assignment, including the constructor's, marks the choice as explicit. From then
        /// on the Url setter leaves the credentials alone.
        /// </summary>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <summary>
        /// Makes the base class's cancellation public. It cancels the pending asynchronous call
        /// that was started with the same userState object, so callers must keep that object to
        /// cancel the call.
        /// </summary>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        /// <summary>
        /// An address counts as local only when its host name is localhost, matched ignoring case,
        /// and its port is 1024 or above. Examples: localhost with port 8080 is local. Localhost
        /// with no port takes the scheme default, 80 for http, and is not local. A numeric loopback
        /// host is not local either, because only the host name is compared.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            // Null and empty both count as not local, which covers the first Url assignment before
            // any address exists.
            if (url == null || url == string.Empty) {
                return false;
            }
            // The Uri constructor throws UriFormatException for a relative or malformed string, so
            // a bad configured address fails here, during construction of the client.
            System.Uri wsUri = new System.Uri(url);
            return wsUri.Port >= 1024 && string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUnit2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateUnit2(int deviceID, string name, string namingMethod, string description, int groupID, string timezone, int timeBetweenNetConnects, bool contentDownloadsRestricted, int contentDownloadRangeStart, int contentDownloadRangeLength, bool useDHCP, string staticIPAddress, string subnetMask, string broadcast, string gateway, string dns1, string dns2, string dns3, bool useWireless, string ssid, string passphrase, string countryCode, string timeServer) {
            // Invoke matches this array to the operation's parameters by position, so its 23
            // values must keep the order of the method's parameters. The operation returns
            // nothing, so the reply array is dropped. Unlike the operations that take
            // BNMCredentials, this call sends no credentials object.
            this.Invoke("UpdateUnit2", new object[] {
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
                        timeServer});
        }

        /// <summary>
        /// SendOrPostCallback is the delegate type that AsyncOperation.PostOperationCompleted takes
        /// to run code on the thread that started an asynchronous call. There is one field for each
        /// asynchronous operation whose event is declared below.
        /// </summary>
        private SendOrPostCallback UpdateUnit2OperationCompleted;
        private SendOrPostCallback UpdateUnit3OperationCompleted;
        private SendOrPostCallback UpdateUnit4OperationCompleted;
        private SendOrPostCallback UpdateUnit5OperationCompleted;
        private SendOrPostCallback DeleteFileOperationCompleted;
        private SendOrPostCallback UpdateUnit6OperationCompleted;
        private SendOrPostCallback UpdateUnit7OperationCompleted;
        private SendOrPostCallback UpdateUnit8OperationCompleted;
        private SendOrPostCallback UpdateUnit9OperationCompleted;
        private SendOrPostCallback ReassignDeviceOperationCompleted;
        private SendOrPostCallback GetSyncListsOperationCompleted;
        private SendOrPostCallback GetActiveSyncListsOperationCompleted;
        private SendOrPostCallback GetCustomizedGroupsOperationCompleted;
        private SendOrPostCallback UpdateAutorunInGroupsOperationCompleted;
        private SendOrPostCallback UploadScheduleOperationCompleted;
        private SendOrPostCallback UploadSchedule2OperationCompleted;
        private SendOrPostCallback UploadSchedule3OperationCompleted;
        private SendOrPostCallback UploadSchedule4OperationCompleted;
        private SendOrPostCallback UploadSchedule5OperationCompleted;
        private SendOrPostCallback UploadSchedule6OperationCompleted;
        private SendOrPostCallback UploadSchedule7OperationCompleted;
        private SendOrPostCallback UploadSchedule8OperationCompleted;
        private SendOrPostCallback UploadSchedule9OperationCompleted;
        private SendOrPostCallback UploadSchedule10OperationCompleted;
        private SendOrPostCallback UploadSchedule11OperationCompleted;
        private SendOrPostCallback UploadSchedule12OperationCompleted;
        private SendOrPostCallback AddRemoteFirmwareUpdateOperationCompleted;

        /// <summary>
        /// These five use the plain AsyncCompletedEventHandler. Its arguments carry Error,
        /// Cancelled and UserState but no Result, which suits operations that return nothing, such
        /// as UpdateUnit2.
        /// </summary>
        public event AsyncCompletedEventHandler UpdateUnit2Completed;
        public event AsyncCompletedEventHandler UpdateUnit3Completed;
        public event AsyncCompletedEventHandler UpdateUnit4Completed;
        public event AsyncCompletedEventHandler UpdateUnit5Completed;
        public event AsyncCompletedEventHandler DeleteFileCompleted;
        /// <summary>
        /// From here on, each event has its own handler type and arguments class, declared below,
        /// whose Result holds the operation's return value already cast.
        /// </summary>
        public event UpdateUnit6CompletedEventHandler UpdateUnit6Completed;
        public event UpdateUnit7CompletedEventHandler UpdateUnit7Completed;
        public event UpdateUnit8CompletedEventHandler UpdateUnit8Completed;
        public event UpdateUnit9CompletedEventHandler UpdateUnit9Completed;
        public event ReassignDeviceCompletedEventHandler ReassignDeviceCompleted;
        /// <summary>
        /// GetSyncLists and GetActiveSyncLists both deliver SyncListInfo arrays;
        /// GetCustomizedGroups delivers a string array.
        /// </summary>
        public event GetSyncListsCompletedEventHandler GetSyncListsCompleted;
        public event GetActiveSyncListsCompletedEventHandler GetActiveSyncListsCompleted;
        public event GetCustomizedGroupsCompletedEventHandler GetCustomizedGroupsCompleted;
        /// <summary>
        /// UpdateAutorunInGroups, the twelve schedule-upload events and AddRemoteFirmwareUpdate all
        /// report an int result.
        /// </summary>
        public event UpdateAutorunInGroupsCompletedEventHandler UpdateAutorunInGroupsCompleted;
        public event UploadScheduleCompletedEventHandler UploadScheduleCompleted;
        public event UploadSchedule2CompletedEventHandler UploadSchedule2Completed;
        public event UploadSchedule3CompletedEventHandler UploadSchedule3Completed;
        public event UploadSchedule4CompletedEventHandler UploadSchedule4Completed;
        public event UploadSchedule5CompletedEventHandler UploadSchedule5Completed;
        public event UploadSchedule6CompletedEventHandler UploadSchedule6Completed;
        public event UploadSchedule7CompletedEventHandler UploadSchedule7Completed;
        public event UploadSchedule8CompletedEventHandler UploadSchedule8Completed;
        public event UploadSchedule9CompletedEventHandler UploadSchedule9Completed;
        public event UploadSchedule10CompletedEventHandler UploadSchedule10Completed;
        public event UploadSchedule11CompletedEventHandler UploadSchedule11Completed;
        public event UploadSchedule12CompletedEventHandler UploadSchedule12Completed;
        public event AddRemoteFirmwareUpdateCompletedEventHandler AddRemoteFirmwareUpdateCompleted;
    }

    /// <summary>
    /// Handler type for UpdateUnit6Completed; its arguments are typed, so a handler reads a bool
    /// Result without casting.
    /// </summary>
    public delegate void UpdateUnit6CompletedEventHandler(object sender, UpdateUnit6CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateUnit6CompletedEventArgs : AsyncCompletedEventArgs {

        /// <summary>
        /// The reply values in the order Invoke returns them. Element 0 is the operation's return
        /// value, and any out values would follow it.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly creates these arguments. The error, the
        /// cancelled flag and the user state go to the base class, which the Result getter checks.
        /// </summary>
        internal UpdateUnit6CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                // RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error when
                // the call failed, and an InvalidOperationException when it was cancelled.
                // Handlers should therefore test Error and Cancelled before reading Result.
                this.RaiseExceptionIfNecessary();
                // The unboxing cast needs a boxed bool in element 0. A null there throws
                // NullReferenceException instead of reading as false.
                return ((bool)(this.results[0]));
            }
        }
    }

    public delegate void UpdateUnit7CompletedEventHandler(object sender, UpdateUnit7CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateUnit7CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        /// <summary>
        /// Same construction as UpdateUnit6CompletedEventArgs: the results array is kept as
        /// received, without a copy or a length check.
        /// </summary>
        internal UpdateUnit7CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                // Throws for a failed or cancelled UpdateUnit7 call, so the bool is read only
                // after a successful reply.
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    public delegate void UpdateUnit8CompletedEventHandler(object sender, UpdateUnit8CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateUnit8CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UpdateUnit8CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            // Keeps the reply array for the bool Result; an empty array would make the getter
            // throw IndexOutOfRangeException.
            this.results = results;
        }

        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    public delegate void UpdateUnit9CompletedEventHandler(object sender, UpdateUnit9CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateUnit9CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UpdateUnit9CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            // Error is checked before Cancelled inside RaiseExceptionIfNecessary, so a call that
            // both failed and was cancelled reports the error.
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    public delegate void ReassignDeviceCompletedEventHandler(object sender, ReassignDeviceCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ReassignDeviceCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal ReassignDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            // Reading ReassignDevice's bool follows the same rule: it throws unless the call
            // succeeded.
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxing requires exactly a boxed bool; any other boxed type in element 0 throws
                // InvalidCastException.
                return ((bool)(this.results[0]));
            }
        }
    }

    public delegate void GetSyncListsCompletedEventHandler(object sender, GetSyncListsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSyncListsCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal GetSyncListsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SyncListInfo[] Result {
            get {
                // A failed or cancelled GetSyncLists call throws here rather than yielding an
                // empty array.
                this.RaiseExceptionIfNecessary();
                // Casting a null element 0 gives a null array without throwing, so a handler must
                // check for null before iterating.
                return ((SyncListInfo[])(this.results[0]));
            }
        }
    }

    public delegate void GetActiveSyncListsCompletedEventHandler(object sender, GetActiveSyncListsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetActiveSyncListsCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal GetActiveSyncListsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SyncListInfo[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The active-list result behaves like GetSyncLists: null passes through as a null
                // array, and a wrong element type throws InvalidCastException.
                return ((SyncListInfo[])(this.results[0]));
            }
        }
    }

    public delegate void GetCustomizedGroupsCompletedEventHandler(object sender, GetCustomizedGroupsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCustomizedGroupsCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal GetCustomizedGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Returns the string array as received; a null reference is possible, as with the
                // other array results.
                return ((string[])(this.results[0]));
            }
        }
    }

    public delegate void UpdateAutorunInGroupsCompletedEventHandler(object sender, UpdateAutorunInGroupsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateAutorunInGroupsCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UpdateAutorunInGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxing needs a boxed int exactly. Example: a boxed long 5 in element 0 throws
                // InvalidCastException instead of giving 5, and null throws
                // NullReferenceException.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadScheduleCompletedEventHandler(object sender, UploadScheduleCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadScheduleCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadScheduleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The schedule-upload int is returned as received; nothing here tells an id apart
                // from an error code.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule2CompletedEventHandler(object sender, UploadSchedule2CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule2CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // UploadSchedule2's result follows the same checks: error or cancellation first,
                // then the int unboxing.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule3CompletedEventHandler(object sender, UploadSchedule3CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule3CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule3CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Same int rule as UploadSchedule: read Result only in handlers that found Error
                // null and Cancelled false.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule4CompletedEventHandler(object sender, UploadSchedule4CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule4CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule4CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Element 0 of the reply must hold a boxed int for UploadSchedule4's Result to
                // succeed.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule5CompletedEventHandler(object sender, UploadSchedule5CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule5CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule5CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // UploadSchedule5's Result throws on failure or cancellation and otherwise unboxes
                // element 0.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule6CompletedEventHandler(object sender, UploadSchedule6CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule6CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule6CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Same int contract as the other schedule uploads.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule7CompletedEventHandler(object sender, UploadSchedule7CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule7CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule7CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // UploadSchedule7's Result: the error check comes first, then the unboxing of
                // element 0.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule8CompletedEventHandler(object sender, UploadSchedule8CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule8CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule8CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxes element 0 of UploadSchedule8's reply; null or a non-int value throws.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule9CompletedEventHandler(object sender, UploadSchedule9CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule9CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule9CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // UploadSchedule9 follows the same rule as the other schedule uploads.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule10CompletedEventHandler(object sender, UploadSchedule10CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule10CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule10CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // UploadSchedule10's Result throws unless the call succeeded, then returns the
                // boxed int.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule11CompletedEventHandler(object sender, UploadSchedule11CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule11CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule11CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // UploadSchedule11's int comes from element 0, after the error and cancellation
                // checks.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void UploadSchedule12CompletedEventHandler(object sender, UploadSchedule12CompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadSchedule12CompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal UploadSchedule12CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The last schedule-upload result uses the same int unboxing as the others.
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void AddRemoteFirmwareUpdateCompletedEventHandler(object sender, AddRemoteFirmwareUpdateCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddRemoteFirmwareUpdateCompletedEventArgs : AsyncCompletedEventArgs {

        private object[] results;

        internal AddRemoteFirmwareUpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // AddRemoteFirmwareUpdate's Result throws for a failed or cancelled call and
                // otherwise returns the int from element 0 unchanged.
                return ((int)(this.results[0]));
            }
        }
    }

}
