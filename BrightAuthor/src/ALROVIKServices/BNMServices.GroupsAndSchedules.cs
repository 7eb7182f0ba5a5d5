/*
 * Exposes nine remote SOAP operations as methods on the client proxy: removing a content item,
 * fetching and updating group data, and six wider variants of a schedule upload. Each operation
 * has a blocking method, two asynchronous overloads and a private completion handler. A blocking
 * call packs its arguments into an object array in signature order and passes it, with the
 * operation name, to the inherited Invoke, which sends a document/literal wrapped request, waits,
 * and returns the decoded response values with the return value first. An asynchronous call
 * creates and caches a per-operation SendOrPostCallback on first use and passes it to InvokeAsync;
 * that callback later turns the library's InvokeCompletedEventArgs into the operation's public
 * Completed event. A handler must be attached to that event by the time the call finishes, or the
 * outcome is dropped.
 */
namespace BrightAuthor.ALROVIKServices {
    public partial class BNMServices {
        /// <summary>
        /// Blocking removal of one content item by its integer ID. The attribute binds the method
        /// to the DeleteFile SOAP action with wrapped literal parameters, so the C# parameter names
        /// and their order define the child elements of the request body. There is no return value,
        /// so a caller learns of failure only through the exception Invoke raises on a SOAP fault
        /// or transport error.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteFile(BNMCredentials bnmCredentials, int contentID) {
            // The result array Invoke returns is ignored because this operation returns nothing.
            // The array must list credentials and then the ID, matching the parameters of the
            // attributed method that Invoke looks up by this name.
            this.Invoke("DeleteFile", new object[] {
                        bnmCredentials,
                        contentID});
        }
        
        /// <summary>
        /// Starts the call with a null user state. A DeleteFileCompleted handler then sees
        /// UserState as null and cannot tell concurrent deletes apart; DeleteFileAsync(creds, 42)
        /// behaves exactly like DeleteFileAsync(creds, 42, null).
        /// </summary>
        public void DeleteFileAsync(BNMCredentials bnmCredentials, int contentID) {
            this.DeleteFileAsync(bnmCredentials, contentID, null);
        }
        
        /// <summary>
        /// Starts the delete without blocking. userState travels untouched to the completion event,
        /// so a caller can match each response to its request.
        /// </summary>
        public void DeleteFileAsync(BNMCredentials bnmCredentials, int contentID, object userState) {
            // The callback delegate is built on the first asynchronous call only and is reused
            // afterwards, so repeated calls share one delegate instance.
            if ((this.DeleteFileOperationCompleted == null)) {
                this.DeleteFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteFileOperationCompleted);
            }
            // InvokeAsync returns at once. When the exchange ends, whether it succeeds, faults or
            // is cancelled, the library calls the cached delegate with an
            // InvokeCompletedEventArgs. It posts that call through the synchronization context
            // captured here, so a UI caller receives the completion on its own thread.
            this.InvokeAsync("DeleteFile", new object[] {
                        bnmCredentials,
                        contentID}, this.DeleteFileOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the library's completion object and republishes it as the public
        /// DeleteFileCompleted event.
        /// </summary>
        private void OnDeleteFileOperationCompleted(object arg) {
            // With no subscriber, the completion is discarded rather than thrown, including any
            // Error, so a caller that needs to detect failure must subscribe.
            if ((this.DeleteFileCompleted != null)) {
                // The cast holds because InvokeAsync hands the callback it was given an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A plain AsyncCompletedEventArgs is enough because there is no result to expose.
                // Error, Cancelled and UserState are copied across unchanged.
                this.DeleteFileCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends credentials and an array of group descriptions, and returns the string array the
        /// service sends back. groupsToUpdate is not checked on this side: a null or empty array is
        /// serialized and sent as it is.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCustomizedGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetCustomizedGroups(BNMCredentials bnmCredentials, GroupInfo[] groupsToUpdate) {
            // Invoke blocks until the response arrives and returns one object per output value.
            // For this operation the first slot holds the decoded string array.
            object[] results = this.Invoke("GetCustomizedGroups", new object[] {
                        bnmCredentials,
                        groupsToUpdate});
            // Index 0 is the operation's return value. This operation has no other output values,
            // so nothing else in the array is read.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Passes a null user state to the full overload.
        /// </summary>
        public void GetCustomizedGroupsAsync(BNMCredentials bnmCredentials, GroupInfo[] groupsToUpdate) {
            this.GetCustomizedGroupsAsync(bnmCredentials, groupsToUpdate, null);
        }
        
        /// <summary>
        /// Non-blocking form. The string array reaches the caller through
        /// GetCustomizedGroupsCompletedEventArgs instead of a return value.
        /// </summary>
        public void GetCustomizedGroupsAsync(BNMCredentials bnmCredentials, GroupInfo[] groupsToUpdate, object userState) {
            // The callback is created once, in this operation's own field, so a completion is
            // never routed to another operation's handler.
            if ((this.GetCustomizedGroupsOperationCompleted == null)) {
                this.GetCustomizedGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCustomizedGroupsOperationCompleted);
            }
            // The arguments are in the same order as in the blocking call, so both paths build the
            // same request.
            this.InvokeAsync("GetCustomizedGroups", new object[] {
                        bnmCredentials,
                        groupsToUpdate}, this.GetCustomizedGroupsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges the library callback to the public GetCustomizedGroupsCompleted event.
        /// </summary>
        private void OnGetCustomizedGroupsOperationCompleted(object arg) {
            if ((this.GetCustomizedGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The whole Results array is passed on, not just element 0, so the event args type
                // decides how the value is read. Error, Cancelled and UserState are copied
                // unchanged.
                this.GetCustomizedGroupsCompleted(this, new GetCustomizedGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the group list with an autorun ID and version to force, and returns an integer
        /// from the service. That integer is not interpreted on this side.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateAutorunInGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateAutorunInGroups(BNMCredentials bnmCredentials, GroupInfo[] groupsToUpdate, int forcedAutorunID, int forcedAutorunVersion) {
            // Four values in signature order: credentials, groups, then the ID and then the
            // version.
            object[] results = this.Invoke("UpdateAutorunInGroups", new object[] {
                        bnmCredentials,
                        groupsToUpdate,
                        forcedAutorunID,
                        forcedAutorunVersion});
            // Unboxes the first result as an int. No range or meaning check is made on the value.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards the call with a null user state.
        /// </summary>
        public void UpdateAutorunInGroupsAsync(BNMCredentials bnmCredentials, GroupInfo[] groupsToUpdate, int forcedAutorunID, int forcedAutorunVersion) {
            this.UpdateAutorunInGroupsAsync(bnmCredentials, groupsToUpdate, forcedAutorunID, forcedAutorunVersion, null);
        }
        
        /// <summary>
        /// Asynchronous counterpart. The integer arrives through
        /// UpdateAutorunInGroupsCompletedEventArgs.
        /// </summary>
        public void UpdateAutorunInGroupsAsync(BNMCredentials bnmCredentials, GroupInfo[] groupsToUpdate, int forcedAutorunID, int forcedAutorunVersion, object userState) {
            if ((this.UpdateAutorunInGroupsOperationCompleted == null)) {
                this.UpdateAutorunInGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAutorunInGroupsOperationCompleted);
            }
            // forcedAutorunID and forcedAutorunVersion are both int. Swapping them here would
            // still compile, but each value would be sent under the other's element, so keep this
            // order aligned with the signature.
            this.InvokeAsync("UpdateAutorunInGroups", new object[] {
                        bnmCredentials,
                        groupsToUpdate,
                        forcedAutorunID,
                        forcedAutorunVersion}, this.UpdateAutorunInGroupsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises UpdateAutorunInGroupsCompleted when someone is listening; otherwise the outcome,
        /// including any error, is dropped.
        /// </summary>
        private void OnUpdateAutorunInGroupsOperationCompleted(object arg) {
            if ((this.UpdateAutorunInGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is handed over as a whole, so the event args type extracts the integer;
                // the other three values pass through as they are.
                this.UpdateAutorunInGroupsCompleted(this, new UpdateAutorunInGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// First of six schedule upload operations. It takes one group ID, one firmware content ID
        /// with its version string, an auto schedule ID and an array of sync lists, and returns an
        /// integer from the service. Each later variant keeps this shape, adds arguments, and names
        /// its own SOAP action, so choosing a variant selects a different remote operation rather
        /// than an overload.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule(BNMCredentials bnmCredentials, int groupID, int firmwareUpdateContentID, string firmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists) {
            // Six values in signature order. firmwareUpdateVersion travels as a string and the IDs
            // as ints.
            object[] results = this.Invoke("UploadSchedule", new object[] {
                        bnmCredentials,
                        groupID,
                        firmwareUpdateContentID,
                        firmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists});
            // The only result read is the first one, the integer return value.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Shortcut that passes a null user state to the full overload.
        /// </summary>
        public void UploadScheduleAsync(BNMCredentials bnmCredentials, int groupID, int firmwareUpdateContentID, string firmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists) {
            this.UploadScheduleAsync(bnmCredentials, groupID, firmwareUpdateContentID, firmwareUpdateVersion, autoScheduleID, scheduledSyncLists, null);
        }
        
        /// <summary>
        /// Asynchronous upload. The integer comes back in UploadScheduleCompletedEventArgs.
        /// </summary>
        public void UploadScheduleAsync(BNMCredentials bnmCredentials, int groupID, int firmwareUpdateContentID, string firmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, object userState) {
            if ((this.UploadScheduleOperationCompleted == null)) {
                this.UploadScheduleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadScheduleOperationCompleted);
            }
            // The same six values in the same order as the blocking call.
            this.InvokeAsync("UploadSchedule", new object[] {
                        bnmCredentials,
                        groupID,
                        firmwareUpdateContentID,
                        firmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists}, this.UploadScheduleOperationCompleted, userState);
        }
        
        /// <summary>
        /// Republishes the completion as UploadScheduleCompleted, or drops it when there is no
        /// subscriber.
        /// </summary>
        private void OnUploadScheduleOperationCompleted(object arg) {
            if ((this.UploadScheduleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadScheduleCompleted(this, new UploadScheduleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same as UploadSchedule plus an enableSerialDebugging flag, sent to the separate
        /// UploadSchedule2 action.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule2(BNMCredentials bnmCredentials, int groupID, int firmwareUpdateContentID, string firmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging) {
            // Seven values in signature order, with the flag last, after scheduledSyncLists.
            object[] results = this.Invoke("UploadSchedule2", new object[] {
                        bnmCredentials,
                        groupID,
                        firmwareUpdateContentID,
                        firmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging});
            // Returns the integer from the first result slot.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards all seven values plus a null user state.
        /// </summary>
        public void UploadSchedule2Async(BNMCredentials bnmCredentials, int groupID, int firmwareUpdateContentID, string firmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging) {
            this.UploadSchedule2Async(bnmCredentials, groupID, firmwareUpdateContentID, firmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, null);
        }
        
        /// <summary>
        /// Asynchronous form. The integer arrives in UploadSchedule2CompletedEventArgs.
        /// </summary>
        public void UploadSchedule2Async(BNMCredentials bnmCredentials, int groupID, int firmwareUpdateContentID, string firmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, object userState) {
            if ((this.UploadSchedule2OperationCompleted == null)) {
                this.UploadSchedule2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule2OperationCompleted);
            }
            // The flag must stay last, matching its position in the signature and in the blocking
            // call.
            this.InvokeAsync("UploadSchedule2", new object[] {
                        bnmCredentials,
                        groupID,
                        firmwareUpdateContentID,
                        firmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging}, this.UploadSchedule2OperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises UploadSchedule2Completed only when a handler is attached.
        /// </summary>
        private void OnUploadSchedule2OperationCompleted(object arg) {
            if ((this.UploadSchedule2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadSchedule2Completed(this, new UploadSchedule2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Adds enableSystemLogDebugging after the serial flag, for eight values in all, and
        /// targets the UploadSchedule3 action.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule3", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule3(BNMCredentials bnmCredentials, int groupID, int firmwareUpdateContentID, string firmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging) {
            // Order: credentials, group, content ID, version, schedule ID, sync lists, serial
            // flag, system log flag.
            object[] results = this.Invoke("UploadSchedule3", new object[] {
                        bnmCredentials,
                        groupID,
                        firmwareUpdateContentID,
                        firmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging});
            // Unboxes the integer return value from index 0.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards the eight values with a null user state.
        /// </summary>
        public void UploadSchedule3Async(BNMCredentials bnmCredentials, int groupID, int firmwareUpdateContentID, string firmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging) {
            this.UploadSchedule3Async(bnmCredentials, groupID, firmwareUpdateContentID, firmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, null);
        }
        
        /// <summary>
        /// Asynchronous form. The result comes through UploadSchedule3CompletedEventArgs.
        /// </summary>
        public void UploadSchedule3Async(BNMCredentials bnmCredentials, int groupID, int firmwareUpdateContentID, string firmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, object userState) {
            if ((this.UploadSchedule3OperationCompleted == null)) {
                this.UploadSchedule3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule3OperationCompleted);
            }
            // Both flags are bool, so exchanging them would not be caught by the compiler and
            // would send each flag under the other's element.
            this.InvokeAsync("UploadSchedule3", new object[] {
                        bnmCredentials,
                        groupID,
                        firmwareUpdateContentID,
                        firmwareUpdateVersion,
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging}, this.UploadSchedule3OperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges the callback to UploadSchedule3Completed; with no subscriber the completion is
        /// lost.
        /// </summary>
        private void OnUploadSchedule3OperationCompleted(object arg) {
            if ((this.UploadSchedule3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadSchedule3Completed(this, new UploadSchedule3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Replaces the single firmware content ID and version with six ID-and-version pairs, each
        /// an int followed by its string, placed between groupID and autoScheduleID. The call
        /// carries eighteen values and targets the UploadSchedule4 action.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule4", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule4(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging) {
            // Index layout: 0 is credentials, 1 groupID, 2 to 13 the six pairs with each ID at an
            // even index and its version at the following odd one, 14 autoScheduleID, 15
            // scheduledSyncLists, and 16 and 17 the two flags, giving 2 + 12 + 4 = 18.
            object[] results = this.Invoke("UploadSchedule4", new object[] {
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
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging});
            // Only results[0] is read; it holds the integer return value.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards all eighteen values plus a null user state.
        /// </summary>
        public void UploadSchedule4Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging) {
            this.UploadSchedule4Async(bnmCredentials, groupID, monacoFirmwareUpdateContentID, monacoFirmwareUpdateVersion, pantherFirmwareUpdateContentID, pantherFirmwareUpdateVersion, cheetahFirmwareUpdateContentID, cheetahFirmwareUpdateVersion, pandora3FirmwareUpdateContentID, pandora3FirmwareUpdateVersion, apolloFirmwareUpdateContentID, apolloFirmwareUpdateVersion, bpolloFirmwareUpdateContentID, bpolloFirmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, null);
        }
        
        /// <summary>
        /// Asynchronous form of the eighteen-value upload. The result arrives in
        /// UploadSchedule4CompletedEventArgs.
        /// </summary>
        public void UploadSchedule4Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, object userState) {
            if ((this.UploadSchedule4OperationCompleted == null)) {
                this.UploadSchedule4OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule4OperationCompleted);
            }
            // Lists the pairs in the same order as the blocking call. Moving a pair to another
            // slot would send it under another pair's element names, and the compiler cannot catch
            // this because every pair has the same types.
            this.InvokeAsync("UploadSchedule4", new object[] {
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
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging}, this.UploadSchedule4OperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises UploadSchedule4Completed when a handler is attached; otherwise the outcome is
        /// discarded.
        /// </summary>
        private void OnUploadSchedule4OperationCompleted(object arg) {
            if ((this.UploadSchedule4Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied from the library's completion
                // object without change.
                this.UploadSchedule4Completed(this, new UploadSchedule4CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes exactly the same eighteen parameters as UploadSchedule4 and differs only in the
        /// SOAP action it names, UploadSchedule5. Which of the two is called decides the remote
        /// operation; the data sent does not.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule5", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule5(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging) {
            // Same eighteen-element layout as UploadSchedule4: the pairs at indexes 2 to 13, then
            // the schedule ID, the sync lists and the two flags.
            object[] results = this.Invoke("UploadSchedule5", new object[] {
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
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging});
            // Unboxes the first result as the integer return value.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards the eighteen values with a null user state.
        /// </summary>
        public void UploadSchedule5Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging) {
            this.UploadSchedule5Async(bnmCredentials, groupID, monacoFirmwareUpdateContentID, monacoFirmwareUpdateVersion, pantherFirmwareUpdateContentID, pantherFirmwareUpdateVersion, cheetahFirmwareUpdateContentID, cheetahFirmwareUpdateVersion, pandora3FirmwareUpdateContentID, pandora3FirmwareUpdateVersion, apolloFirmwareUpdateContentID, apolloFirmwareUpdateVersion, bpolloFirmwareUpdateContentID, bpolloFirmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, null);
        }
        
        /// <summary>
        /// Asynchronous form. The integer comes through UploadSchedule5CompletedEventArgs.
        /// </summary>
        public void UploadSchedule5Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, object userState) {
            if ((this.UploadSchedule5OperationCompleted == null)) {
                this.UploadSchedule5OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule5OperationCompleted);
            }
            // Must keep the same order as the blocking call so both paths produce identical
            // requests.
            this.InvokeAsync("UploadSchedule5", new object[] {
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
                        autoScheduleID,
                        scheduledSyncLists,
                        enableSerialDebugging,
                        enableSystemLogDebugging}, this.UploadSchedule5OperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises UploadSchedule5Completed only when a subscriber exists.
        /// </summary>
        private void OnUploadSchedule5OperationCompleted(object arg) {
            if ((this.UploadSchedule5Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadSchedule5Completed(this, new UploadSchedule5CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Extends the eighteen-value form with four more ID-and-version pairs after the first six,
        /// for ten pairs and twenty-six values in all, and targets the UploadSchedule6 action.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadSchedule6", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadSchedule6(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging) {
            // Layout: 0 is credentials, 1 groupID, 2 to 21 the ten pairs, 22 autoScheduleID, 23
            // scheduledSyncLists, and 24 and 25 the flags, giving 2 + 20 + 4 = 26.
            object[] results = this.Invoke("UploadSchedule6", new object[] {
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
                        enableSystemLogDebugging});
            // Returns the integer from results[0]; no other slot is read.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards the twenty-six values and a null user state.
        /// </summary>
        public void UploadSchedule6Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging) {
            this.UploadSchedule6Async(bnmCredentials, groupID, monacoFirmwareUpdateContentID, monacoFirmwareUpdateVersion, pantherFirmwareUpdateContentID, pantherFirmwareUpdateVersion, cheetahFirmwareUpdateContentID, cheetahFirmwareUpdateVersion, pandora3FirmwareUpdateContentID, pandora3FirmwareUpdateVersion, apolloFirmwareUpdateContentID, apolloFirmwareUpdateVersion, bpolloFirmwareUpdateContentID, bpolloFirmwareUpdateVersion, pumaFirmwareUpdateContentID, pumaFirmwareUpdateVersion, tigerFirmwareUpdateContentID, tigerFirmwareUpdateVersion, bobcatFirmwareUpdateContentID, bobcatFirmwareUpdateVersion, lynxFirmwareUpdateContentID, lynxFirmwareUpdateVersion, autoScheduleID, scheduledSyncLists, enableSerialDebugging, enableSystemLogDebugging, null);
        }
        
        /// <summary>
        /// Asynchronous form. The integer arrives through UploadSchedule6CompletedEventArgs.
        /// </summary>
        public void UploadSchedule6Async(BNMCredentials bnmCredentials, int groupID, int monacoFirmwareUpdateContentID, string monacoFirmwareUpdateVersion, int pantherFirmwareUpdateContentID, string pantherFirmwareUpdateVersion, int cheetahFirmwareUpdateContentID, string cheetahFirmwareUpdateVersion, int pandora3FirmwareUpdateContentID, string pandora3FirmwareUpdateVersion, int apolloFirmwareUpdateContentID, string apolloFirmwareUpdateVersion, int bpolloFirmwareUpdateContentID, string bpolloFirmwareUpdateVersion, int pumaFirmwareUpdateContentID, string pumaFirmwareUpdateVersion, int tigerFirmwareUpdateContentID, string tigerFirmwareUpdateVersion, int bobcatFirmwareUpdateContentID, string bobcatFirmwareUpdateVersion, int lynxFirmwareUpdateContentID, string lynxFirmwareUpdateVersion, int autoScheduleID, ScheduledSyncList[] scheduledSyncLists, bool enableSerialDebugging, bool enableSystemLogDebugging, object userState) {
            if ((this.UploadSchedule6OperationCompleted == null)) {
                this.UploadSchedule6OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadSchedule6OperationCompleted);
            }
            // Keeps the same twenty-six-value order as the blocking call so both paths build the
            // same request.
            this.InvokeAsync("UploadSchedule6", new object[] {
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
                        enableSystemLogDebugging}, this.UploadSchedule6OperationCompleted, userState);
        }
        
        /// <summary>
        /// Last completion bridge, raising UploadSchedule6Completed only when a handler is
        /// attached.
        /// </summary>
        private void OnUploadSchedule6OperationCompleted(object arg) {
            if ((this.UploadSchedule6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The values are passed on unchanged, so a caller that used the null-state
                // overload sees UserState as null here.
                this.UploadSchedule6Completed(this, new UploadSchedule6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
