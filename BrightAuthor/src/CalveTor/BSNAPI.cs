namespace BrightAuthor.CalveTor {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserNotificationSettings", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public class UserNotificationSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DemoSubscriptionExpiringNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DemoSubscriptionExpiringNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DemoSubscriptionsExpiringNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DemoSubscriptionsExpiringNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DeviceDisconnectedNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeviceDisconnectedNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DeviceFailureNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeviceFailureNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DevicesDisconnectedNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DevicesDisconnectedNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DevicesFailureNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DevicesFailureNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool GraceSubscriptionExpiringNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GraceSubscriptionExpiringNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool GraceSubscriptionsExpiringNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GraceSubscriptionsExpiringNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NetworkSuspendedNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NetworkSuspendedNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NetworkSuspendingNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NetworkSuspendingNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionCreatedNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionCreatedNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionExpiredNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionExpiredNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionExpiringNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionExpiringNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionQueuedNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionQueuedNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionSuspendedNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionSuspendedNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionSuspendingNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionSuspendingNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionsCreatedNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionsCreatedNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionsExpiredNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionsExpiredNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionsExpiringNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionsExpiringNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionsQueuedNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionsQueuedNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionsSuspendedNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionsSuspendedNotificationTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SubscriptionsSuspendingNotificationEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionsSuspendingNotificationTemplateField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DemoSubscriptionExpiringNotificationEnabled {
            get {
                return this.DemoSubscriptionExpiringNotificationEnabledField;
            }
            set {
                if ((this.DemoSubscriptionExpiringNotificationEnabledField.Equals(value) != true)) {
                    this.DemoSubscriptionExpiringNotificationEnabledField = value;
                    this.RaisePropertyChanged("DemoSubscriptionExpiringNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DemoSubscriptionExpiringNotificationTemplate {
            get {
                return this.DemoSubscriptionExpiringNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.DemoSubscriptionExpiringNotificationTemplateField, value) != true)) {
                    this.DemoSubscriptionExpiringNotificationTemplateField = value;
                    this.RaisePropertyChanged("DemoSubscriptionExpiringNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DemoSubscriptionsExpiringNotificationEnabled {
            get {
                return this.DemoSubscriptionsExpiringNotificationEnabledField;
            }
            set {
                if ((this.DemoSubscriptionsExpiringNotificationEnabledField.Equals(value) != true)) {
                    this.DemoSubscriptionsExpiringNotificationEnabledField = value;
                    this.RaisePropertyChanged("DemoSubscriptionsExpiringNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DemoSubscriptionsExpiringNotificationTemplate {
            get {
                return this.DemoSubscriptionsExpiringNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.DemoSubscriptionsExpiringNotificationTemplateField, value) != true)) {
                    this.DemoSubscriptionsExpiringNotificationTemplateField = value;
                    this.RaisePropertyChanged("DemoSubscriptionsExpiringNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DeviceDisconnectedNotificationEnabled {
            get {
                return this.DeviceDisconnectedNotificationEnabledField;
            }
            set {
                if ((this.DeviceDisconnectedNotificationEnabledField.Equals(value) != true)) {
                    this.DeviceDisconnectedNotificationEnabledField = value;
                    this.RaisePropertyChanged("DeviceDisconnectedNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceDisconnectedNotificationTemplate {
            get {
                return this.DeviceDisconnectedNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceDisconnectedNotificationTemplateField, value) != true)) {
                    this.DeviceDisconnectedNotificationTemplateField = value;
                    this.RaisePropertyChanged("DeviceDisconnectedNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DeviceFailureNotificationEnabled {
            get {
                return this.DeviceFailureNotificationEnabledField;
            }
            set {
                if ((this.DeviceFailureNotificationEnabledField.Equals(value) != true)) {
                    this.DeviceFailureNotificationEnabledField = value;
                    this.RaisePropertyChanged("DeviceFailureNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeviceFailureNotificationTemplate {
            get {
                return this.DeviceFailureNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceFailureNotificationTemplateField, value) != true)) {
                    this.DeviceFailureNotificationTemplateField = value;
                    this.RaisePropertyChanged("DeviceFailureNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DevicesDisconnectedNotificationEnabled {
            get {
                return this.DevicesDisconnectedNotificationEnabledField;
            }
            set {
                if ((this.DevicesDisconnectedNotificationEnabledField.Equals(value) != true)) {
                    this.DevicesDisconnectedNotificationEnabledField = value;
                    this.RaisePropertyChanged("DevicesDisconnectedNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DevicesDisconnectedNotificationTemplate {
            get {
                return this.DevicesDisconnectedNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.DevicesDisconnectedNotificationTemplateField, value) != true)) {
                    this.DevicesDisconnectedNotificationTemplateField = value;
                    this.RaisePropertyChanged("DevicesDisconnectedNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DevicesFailureNotificationEnabled {
            get {
                return this.DevicesFailureNotificationEnabledField;
            }
            set {
                if ((this.DevicesFailureNotificationEnabledField.Equals(value) != true)) {
                    this.DevicesFailureNotificationEnabledField = value;
                    this.RaisePropertyChanged("DevicesFailureNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DevicesFailureNotificationTemplate {
            get {
                return this.DevicesFailureNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.DevicesFailureNotificationTemplateField, value) != true)) {
                    this.DevicesFailureNotificationTemplateField = value;
                    this.RaisePropertyChanged("DevicesFailureNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool GraceSubscriptionExpiringNotificationEnabled {
            get {
                return this.GraceSubscriptionExpiringNotificationEnabledField;
            }
            set {
                if ((this.GraceSubscriptionExpiringNotificationEnabledField.Equals(value) != true)) {
                    this.GraceSubscriptionExpiringNotificationEnabledField = value;
                    this.RaisePropertyChanged("GraceSubscriptionExpiringNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GraceSubscriptionExpiringNotificationTemplate {
            get {
                return this.GraceSubscriptionExpiringNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.GraceSubscriptionExpiringNotificationTemplateField, value) != true)) {
                    this.GraceSubscriptionExpiringNotificationTemplateField = value;
                    this.RaisePropertyChanged("GraceSubscriptionExpiringNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool GraceSubscriptionsExpiringNotificationEnabled {
            get {
                return this.GraceSubscriptionsExpiringNotificationEnabledField;
            }
            set {
                if ((this.GraceSubscriptionsExpiringNotificationEnabledField.Equals(value) != true)) {
                    this.GraceSubscriptionsExpiringNotificationEnabledField = value;
                    this.RaisePropertyChanged("GraceSubscriptionsExpiringNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GraceSubscriptionsExpiringNotificationTemplate {
            get {
                return this.GraceSubscriptionsExpiringNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.GraceSubscriptionsExpiringNotificationTemplateField, value) != true)) {
                    this.GraceSubscriptionsExpiringNotificationTemplateField = value;
                    this.RaisePropertyChanged("GraceSubscriptionsExpiringNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NetworkSuspendedNotificationEnabled {
            get {
                return this.NetworkSuspendedNotificationEnabledField;
            }
            set {
                if ((this.NetworkSuspendedNotificationEnabledField.Equals(value) != true)) {
                    this.NetworkSuspendedNotificationEnabledField = value;
                    this.RaisePropertyChanged("NetworkSuspendedNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NetworkSuspendedNotificationTemplate {
            get {
                return this.NetworkSuspendedNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkSuspendedNotificationTemplateField, value) != true)) {
                    this.NetworkSuspendedNotificationTemplateField = value;
                    this.RaisePropertyChanged("NetworkSuspendedNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NetworkSuspendingNotificationEnabled {
            get {
                return this.NetworkSuspendingNotificationEnabledField;
            }
            set {
                if ((this.NetworkSuspendingNotificationEnabledField.Equals(value) != true)) {
                    this.NetworkSuspendingNotificationEnabledField = value;
                    this.RaisePropertyChanged("NetworkSuspendingNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NetworkSuspendingNotificationTemplate {
            get {
                return this.NetworkSuspendingNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkSuspendingNotificationTemplateField, value) != true)) {
                    this.NetworkSuspendingNotificationTemplateField = value;
                    this.RaisePropertyChanged("NetworkSuspendingNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionCreatedNotificationEnabled {
            get {
                return this.SubscriptionCreatedNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionCreatedNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionCreatedNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionCreatedNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionCreatedNotificationTemplate {
            get {
                return this.SubscriptionCreatedNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionCreatedNotificationTemplateField, value) != true)) {
                    this.SubscriptionCreatedNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionCreatedNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionExpiredNotificationEnabled {
            get {
                return this.SubscriptionExpiredNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionExpiredNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionExpiredNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionExpiredNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionExpiredNotificationTemplate {
            get {
                return this.SubscriptionExpiredNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionExpiredNotificationTemplateField, value) != true)) {
                    this.SubscriptionExpiredNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionExpiredNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionExpiringNotificationEnabled {
            get {
                return this.SubscriptionExpiringNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionExpiringNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionExpiringNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionExpiringNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionExpiringNotificationTemplate {
            get {
                return this.SubscriptionExpiringNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionExpiringNotificationTemplateField, value) != true)) {
                    this.SubscriptionExpiringNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionExpiringNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionQueuedNotificationEnabled {
            get {
                return this.SubscriptionQueuedNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionQueuedNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionQueuedNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionQueuedNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionQueuedNotificationTemplate {
            get {
                return this.SubscriptionQueuedNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionQueuedNotificationTemplateField, value) != true)) {
                    this.SubscriptionQueuedNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionQueuedNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionSuspendedNotificationEnabled {
            get {
                return this.SubscriptionSuspendedNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionSuspendedNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionSuspendedNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionSuspendedNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionSuspendedNotificationTemplate {
            get {
                return this.SubscriptionSuspendedNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionSuspendedNotificationTemplateField, value) != true)) {
                    this.SubscriptionSuspendedNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionSuspendedNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionSuspendingNotificationEnabled {
            get {
                return this.SubscriptionSuspendingNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionSuspendingNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionSuspendingNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionSuspendingNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionSuspendingNotificationTemplate {
            get {
                return this.SubscriptionSuspendingNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionSuspendingNotificationTemplateField, value) != true)) {
                    this.SubscriptionSuspendingNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionSuspendingNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionsCreatedNotificationEnabled {
            get {
                return this.SubscriptionsCreatedNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionsCreatedNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionsCreatedNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionsCreatedNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionsCreatedNotificationTemplate {
            get {
                return this.SubscriptionsCreatedNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionsCreatedNotificationTemplateField, value) != true)) {
                    this.SubscriptionsCreatedNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionsCreatedNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionsExpiredNotificationEnabled {
            get {
                return this.SubscriptionsExpiredNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionsExpiredNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionsExpiredNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionsExpiredNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionsExpiredNotificationTemplate {
            get {
                return this.SubscriptionsExpiredNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionsExpiredNotificationTemplateField, value) != true)) {
                    this.SubscriptionsExpiredNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionsExpiredNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionsExpiringNotificationEnabled {
            get {
                return this.SubscriptionsExpiringNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionsExpiringNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionsExpiringNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionsExpiringNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionsExpiringNotificationTemplate {
            get {
                return this.SubscriptionsExpiringNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionsExpiringNotificationTemplateField, value) != true)) {
                    this.SubscriptionsExpiringNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionsExpiringNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionsQueuedNotificationEnabled {
            get {
                return this.SubscriptionsQueuedNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionsQueuedNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionsQueuedNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionsQueuedNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionsQueuedNotificationTemplate {
            get {
                return this.SubscriptionsQueuedNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionsQueuedNotificationTemplateField, value) != true)) {
                    this.SubscriptionsQueuedNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionsQueuedNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionsSuspendedNotificationEnabled {
            get {
                return this.SubscriptionsSuspendedNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionsSuspendedNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionsSuspendedNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionsSuspendedNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionsSuspendedNotificationTemplate {
            get {
                return this.SubscriptionsSuspendedNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionsSuspendedNotificationTemplateField, value) != true)) {
                    this.SubscriptionsSuspendedNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionsSuspendedNotificationTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SubscriptionsSuspendingNotificationEnabled {
            get {
                return this.SubscriptionsSuspendingNotificationEnabledField;
            }
            set {
                if ((this.SubscriptionsSuspendingNotificationEnabledField.Equals(value) != true)) {
                    this.SubscriptionsSuspendingNotificationEnabledField = value;
                    this.RaisePropertyChanged("SubscriptionsSuspendingNotificationEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionsSuspendingNotificationTemplate {
            get {
                return this.SubscriptionsSuspendingNotificationTemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionsSuspendingNotificationTemplateField, value) != true)) {
                    this.SubscriptionsSuspendingNotificationTemplateField = value;
                    this.RaisePropertyChanged("SubscriptionsSuspendingNotificationTemplate");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


namespace BrightAuthor.CalveTor {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PagedUserList", Namespace="ALROVIK.WebServices.Shell.2013.12")]
    public class PagedUserList : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FilterExpressionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTruncatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.User> ItemsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MatchingItemCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NextMarkerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PageSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SortExpressionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalItemCountField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilterExpression {
            get {
                return this.FilterExpressionField;
            }
            set {
                if ((object.ReferenceEquals(this.FilterExpressionField, value) != true)) {
                    this.FilterExpressionField = value;
                    this.RaisePropertyChanged("FilterExpression");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTruncated {
            get {
                return this.IsTruncatedField;
            }
            set {
                if ((this.IsTruncatedField.Equals(value) != true)) {
                    this.IsTruncatedField = value;
                    this.RaisePropertyChanged("IsTruncated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BrightAuthor.CalveTor.User> Items {
            get {
                return this.ItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.ItemsField, value) != true)) {
                    this.ItemsField = value;
                    this.RaisePropertyChanged("Items");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MatchingItemCount {
            get {
                return this.MatchingItemCountField;
            }
            set {
                if ((this.MatchingItemCountField.Equals(value) != true)) {
                    this.MatchingItemCountField = value;
                    this.RaisePropertyChanged("MatchingItemCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NextMarker {
            get {
                return this.NextMarkerField;
            }
            set {
                if ((object.ReferenceEquals(this.NextMarkerField, value) != true)) {
                    this.NextMarkerField = value;
                    this.RaisePropertyChanged("NextMarker");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PageSize {
            get {
                return this.PageSizeField;
            }
            set {
                if ((this.PageSizeField.Equals(value) != true)) {
                    this.PageSizeField = value;
                    this.RaisePropertyChanged("PageSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SortExpression {
            get {
                return this.SortExpressionField;
            }
            set {
                if ((object.ReferenceEquals(this.SortExpressionField, value) != true)) {
                    this.SortExpressionField = value;
                    this.RaisePropertyChanged("SortExpression");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalItemCount {
            get {
                return this.TotalItemCountField;
            }
            set {
                if ((this.TotalItemCountField.Equals(value) != true)) {
                    this.TotalItemCountField = value;
                    this.RaisePropertyChanged("TotalItemCount");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
