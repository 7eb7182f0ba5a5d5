namespace BrightAuthor.ALROVIKServices
{
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Group {
        
        private int idField;
        
        private int accountIDField;
        
        private string nameField;
        
        private int reassignmentGroupIDField;
        
        private int monacoFirmwareUpdateContentIDField;
        
        private string monacoFirmwareUpdateVersionField;
        
        private int pantherFirmwareUpdateContentIDField;
        
        private string pantherFirmwareUpdateVersionField;
        
        private int cheetahFirmwareUpdateContentIDField;
        
        private string cheetahFirmwareUpdateVersionField;
        
        private int pandora3FirmwareUpdateContentIDField;
        
        private string pandora3FirmwareUpdateVersionField;
        
        private int apolloFirmwareUpdateContentIDField;
        
        private string apolloFirmwareUpdateVersionField;
        
        private int bpolloFirmwareUpdateContentIDField;
        
        private string bpolloFirmwareUpdateVersionField;
        
        private int pumaFirmwareUpdateContentIDField;
        
        private string pumaFirmwareUpdateVersionField;
        
        private int tigerFirmwareUpdateContentIDField;
        
        private string tigerFirmwareUpdateVersionField;
        
        private int bobcatFirmwareUpdateContentIDField;
        
        private string bobcatFirmwareUpdateVersionField;
        
        private int lynxFirmwareUpdateContentIDField;
        
        private string lynxFirmwareUpdateVersionField;
        
        private int panteraFirmwareUpdateContentIDField;
        
        private string panteraFirmwareUpdateVersionField;
        
        private int impalaFirmwareUpdateContentIDField;
        
        private string impalaFirmwareUpdateVersionField;
        
        private int malibuFirmwareUpdateContentIDField;
        
        private string malibuFirmwareUpdateVersionField;
        
        private int paganiFirmwareUpdateContentIDField;
        
        private string paganiFirmwareUpdateVersionField;
        
        private int raptorFirmwareUpdateContentIDField;
        
        private string raptorFirmwareUpdateVersionField;
        
        private int cobraFirmwareUpdateContentIDField;
        
        private string cobraFirmwareUpdateVersionField;
        
        private int autorunIDField;
        
        private int forcedAutorunIDField;
        
        private int forcedAutorunVersionField;
        
        private int scheduleIdField;
        
        private bool enableSerialDebuggingField;
        
        private bool enableSystemLogDebuggingField;
        
        private bool enableStorageSpaceLimitField;
        
        private bool isStorageSpaceLimitRelativeField;
        
        private int publishedDataSizeLimitField;
        
        private int dynamicDataSizeLimitField;
        
        private int htmlDataSizeLimitField;
        
        private int htmlLocalStorageSizeLimitField;
        
        private int webDatabaseSizeLimitField;
        
        private ScheduledSyncList[] scheduledSyncListsField;
        
        /// <remarks/>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public int AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public int ReassignmentGroupID {
            get {
                return this.reassignmentGroupIDField;
            }
            set {
                this.reassignmentGroupIDField = value;
            }
        }
        
        /// <remarks/>
        public int MonacoFirmwareUpdateContentID {
            get {
                return this.monacoFirmwareUpdateContentIDField;
            }
            set {
                this.monacoFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string MonacoFirmwareUpdateVersion {
            get {
                return this.monacoFirmwareUpdateVersionField;
            }
            set {
                this.monacoFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int PantherFirmwareUpdateContentID {
            get {
                return this.pantherFirmwareUpdateContentIDField;
            }
            set {
                this.pantherFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string PantherFirmwareUpdateVersion {
            get {
                return this.pantherFirmwareUpdateVersionField;
            }
            set {
                this.pantherFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int CheetahFirmwareUpdateContentID {
            get {
                return this.cheetahFirmwareUpdateContentIDField;
            }
            set {
                this.cheetahFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string CheetahFirmwareUpdateVersion {
            get {
                return this.cheetahFirmwareUpdateVersionField;
            }
            set {
                this.cheetahFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int Pandora3FirmwareUpdateContentID {
            get {
                return this.pandora3FirmwareUpdateContentIDField;
            }
            set {
                this.pandora3FirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string Pandora3FirmwareUpdateVersion {
            get {
                return this.pandora3FirmwareUpdateVersionField;
            }
            set {
                this.pandora3FirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int ApolloFirmwareUpdateContentID {
            get {
                return this.apolloFirmwareUpdateContentIDField;
            }
            set {
                this.apolloFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string ApolloFirmwareUpdateVersion {
            get {
                return this.apolloFirmwareUpdateVersionField;
            }
            set {
                this.apolloFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int BpolloFirmwareUpdateContentID {
            get {
                return this.bpolloFirmwareUpdateContentIDField;
            }
            set {
                this.bpolloFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string BpolloFirmwareUpdateVersion {
            get {
                return this.bpolloFirmwareUpdateVersionField;
            }
            set {
                this.bpolloFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int PumaFirmwareUpdateContentID {
            get {
                return this.pumaFirmwareUpdateContentIDField;
            }
            set {
                this.pumaFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string PumaFirmwareUpdateVersion {
            get {
                return this.pumaFirmwareUpdateVersionField;
            }
            set {
                this.pumaFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int TigerFirmwareUpdateContentID {
            get {
                return this.tigerFirmwareUpdateContentIDField;
            }
            set {
                this.tigerFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string TigerFirmwareUpdateVersion {
            get {
                return this.tigerFirmwareUpdateVersionField;
            }
            set {
                this.tigerFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int BobcatFirmwareUpdateContentID {
            get {
                return this.bobcatFirmwareUpdateContentIDField;
            }
            set {
                this.bobcatFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string BobcatFirmwareUpdateVersion {
            get {
                return this.bobcatFirmwareUpdateVersionField;
            }
            set {
                this.bobcatFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int LynxFirmwareUpdateContentID {
            get {
                return this.lynxFirmwareUpdateContentIDField;
            }
            set {
                this.lynxFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string LynxFirmwareUpdateVersion {
            get {
                return this.lynxFirmwareUpdateVersionField;
            }
            set {
                this.lynxFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int PanteraFirmwareUpdateContentID {
            get {
                return this.panteraFirmwareUpdateContentIDField;
            }
            set {
                this.panteraFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string PanteraFirmwareUpdateVersion {
            get {
                return this.panteraFirmwareUpdateVersionField;
            }
            set {
                this.panteraFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int ImpalaFirmwareUpdateContentID {
            get {
                return this.impalaFirmwareUpdateContentIDField;
            }
            set {
                this.impalaFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string ImpalaFirmwareUpdateVersion {
            get {
                return this.impalaFirmwareUpdateVersionField;
            }
            set {
                this.impalaFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int MalibuFirmwareUpdateContentID {
            get {
                return this.malibuFirmwareUpdateContentIDField;
            }
            set {
                this.malibuFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string MalibuFirmwareUpdateVersion {
            get {
                return this.malibuFirmwareUpdateVersionField;
            }
            set {
                this.malibuFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int PaganiFirmwareUpdateContentID {
            get {
                return this.paganiFirmwareUpdateContentIDField;
            }
            set {
                this.paganiFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string PaganiFirmwareUpdateVersion {
            get {
                return this.paganiFirmwareUpdateVersionField;
            }
            set {
                this.paganiFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int RaptorFirmwareUpdateContentID {
            get {
                return this.raptorFirmwareUpdateContentIDField;
            }
            set {
                this.raptorFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string RaptorFirmwareUpdateVersion {
            get {
                return this.raptorFirmwareUpdateVersionField;
            }
            set {
                this.raptorFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int CobraFirmwareUpdateContentID {
            get {
                return this.cobraFirmwareUpdateContentIDField;
            }
            set {
                this.cobraFirmwareUpdateContentIDField = value;
            }
        }
        
        /// <remarks/>
        public string CobraFirmwareUpdateVersion {
            get {
                return this.cobraFirmwareUpdateVersionField;
            }
            set {
                this.cobraFirmwareUpdateVersionField = value;
            }
        }
        
        /// <remarks/>
        public int AutorunID {
            get {
                return this.autorunIDField;
            }
            set {
                this.autorunIDField = value;
            }
        }
        
        /// <remarks/>
        public int ForcedAutorunID {
            get {
                return this.forcedAutorunIDField;
            }
            set {
                this.forcedAutorunIDField = value;
            }
        }
        
        /// <remarks/>
        public int ForcedAutorunVersion {
            get {
                return this.forcedAutorunVersionField;
            }
            set {
                this.forcedAutorunVersionField = value;
            }
        }
        
        /// <remarks/>
        public int ScheduleId {
            get {
                return this.scheduleIdField;
            }
            set {
                this.scheduleIdField = value;
            }
        }
        
        /// <remarks/>
        public bool EnableSerialDebugging {
            get {
                return this.enableSerialDebuggingField;
            }
            set {
                this.enableSerialDebuggingField = value;
            }
        }
        
        /// <remarks/>
        public bool EnableSystemLogDebugging {
            get {
                return this.enableSystemLogDebuggingField;
            }
            set {
                this.enableSystemLogDebuggingField = value;
            }
        }
        
        /// <remarks/>
        public bool EnableStorageSpaceLimit {
            get {
                return this.enableStorageSpaceLimitField;
            }
            set {
                this.enableStorageSpaceLimitField = value;
            }
        }
        
        /// <remarks/>
        public bool IsStorageSpaceLimitRelative {
            get {
                return this.isStorageSpaceLimitRelativeField;
            }
            set {
                this.isStorageSpaceLimitRelativeField = value;
            }
        }
        
        /// <remarks/>
        public int PublishedDataSizeLimit {
            get {
                return this.publishedDataSizeLimitField;
            }
            set {
                this.publishedDataSizeLimitField = value;
            }
        }
        
        /// <remarks/>
        public int DynamicDataSizeLimit {
            get {
                return this.dynamicDataSizeLimitField;
            }
            set {
                this.dynamicDataSizeLimitField = value;
            }
        }
        
        /// <remarks/>
        public int HtmlDataSizeLimit {
            get {
                return this.htmlDataSizeLimitField;
            }
            set {
                this.htmlDataSizeLimitField = value;
            }
        }
        
        /// <remarks/>
        public int HtmlLocalStorageSizeLimit {
            get {
                return this.htmlLocalStorageSizeLimitField;
            }
            set {
                this.htmlLocalStorageSizeLimitField = value;
            }
        }

        public int WebDatabaseSizeLimit
        {
            get
            {
                return webDatabaseSizeLimitField;
            }
            set
            {
                webDatabaseSizeLimitField = value;
            }
        }

        /// <remarks/>
        public ScheduledSyncList[] ScheduledSyncLists {
            get {
                return this.scheduledSyncListsField;
            }
            set {
                this.scheduledSyncListsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ScheduledSyncList {
        
        private int idField;
        
        private string nameField;
        
        private int syncListIDField;
        
        private System.DateTime eventDateField;
        
        private int startTimeField;
        
        private int durationField;
        
        private bool allDayEveryDayField;
        
        private bool recurrenceField;
        
        private string recurrencePatternField;
        
        private string recurrencePatternDailyField;
        
        private int recurrencePatternDaysOfWeekField;
        
        private System.DateTime recurrenceStartDateField;
        
        private bool recurrenceGoesForeverField;
        
        private System.DateTime recurrenceEndDateField;
        
        private System.Nullable<System.DateTime> expirationDateField;
        
        private bool interruptSchedulingField;

        /// <remarks/>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public int SyncListID {
            get {
                return this.syncListIDField;
            }
            set {
                this.syncListIDField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime EventDate {
            get {
                return this.eventDateField;
            }
            set {
                this.eventDateField = value;
            }
        }
        
        /// <remarks/>
        public int StartTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }
        
        /// <remarks/>
        public int Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        /// <remarks/>
        public bool AllDayEveryDay {
            get {
                return this.allDayEveryDayField;
            }
            set {
                this.allDayEveryDayField = value;
            }
        }
        
        /// <remarks/>
        public bool Recurrence {
            get {
                return this.recurrenceField;
            }
            set {
                this.recurrenceField = value;
            }
        }
        
        /// <remarks/>
        public string RecurrencePattern {
            get {
                return this.recurrencePatternField;
            }
            set {
                this.recurrencePatternField = value;
            }
        }
        
        /// <remarks/>
        public string RecurrencePatternDaily {
            get {
                return this.recurrencePatternDailyField;
            }
            set {
                this.recurrencePatternDailyField = value;
            }
        }
        
        /// <remarks/>
        public int RecurrencePatternDaysOfWeek {
            get {
                return this.recurrencePatternDaysOfWeekField;
            }
            set {
                this.recurrencePatternDaysOfWeekField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime RecurrenceStartDate {
            get {
                return this.recurrenceStartDateField;
            }
            set {
                this.recurrenceStartDateField = value;
            }
        }
        
        /// <remarks/>
        public bool RecurrenceGoesForever {
            get {
                return this.recurrenceGoesForeverField;
            }
            set {
                this.recurrenceGoesForeverField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime RecurrenceEndDate {
            get {
                return this.recurrenceEndDateField;
            }
            set {
                this.recurrenceEndDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> ExpirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }
        
        /// <remarks/>
        public bool InterruptScheduling {
            get {
                return this.interruptSchedulingField;
            }
            set {
                this.interruptSchedulingField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LiveTextFeed {
        
        private string nameField;
        
        private int idField;
        
        private int accountField;
        
        private string fileNameField;
        
        private string filePathField;
        
        private string virtualPathField;
        
        private ContentType typeField;
        
        private long fileLengthField;
        
        private string sha1Field;
        
        private string thumbPathField;
        
        private System.DateTime uploadDateField;
        
        private System.Nullable<System.DateTime> lastModifiedDateField;
        
        private ContentLocation fileLocationField;
        
        private ContentHashType hashTypeField;
        
        private string userNameField;
        
        private string passwordField;
        
        private SyncListInfo[] presentationsField;

        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public int Account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
        /// <remarks/>
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public string FilePath {
            get {
                return this.filePathField;
            }
            set {
                this.filePathField = value;
            }
        }
        
        /// <remarks/>
        public string VirtualPath {
            get {
                return this.virtualPathField;
            }
            set {
                this.virtualPathField = value;
            }
        }
        
        /// <remarks/>
        public ContentType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public long FileLength {
            get {
                return this.fileLengthField;
            }
            set {
                this.fileLengthField = value;
            }
        }
        
        /// <remarks/>
        public string Sha1 {
            get {
                return this.sha1Field;
            }
            set {
                this.sha1Field = value;
            }
        }
        
        /// <remarks/>
        public string ThumbPath {
            get {
                return this.thumbPathField;
            }
            set {
                this.thumbPathField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime UploadDate {
            get {
                return this.uploadDateField;
            }
            set {
                this.uploadDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastModifiedDate {
            get {
                return this.lastModifiedDateField;
            }
            set {
                this.lastModifiedDateField = value;
            }
        }
        
        /// <remarks/>
        public ContentLocation FileLocation {
            get {
                return this.fileLocationField;
            }
            set {
                this.fileLocationField = value;
            }
        }
        
        /// <remarks/>
        public ContentHashType HashType {
            get {
                return this.hashTypeField;
            }
            set {
                this.hashTypeField = value;
            }
        }
        
        /// <remarks/>
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        /// <remarks/>
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <remarks/>
        public SyncListInfo[] Presentations {
            get {
                return this.presentationsField;
            }
            set {
                this.presentationsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DynamicPlaylistInfo {
        
        private DynamicPlaylist dynamicPlaylistField;
        
        private bool dynamicPlaylistUsedField;
        
        private string[] syncListsUsingContentField;

        /// <remarks/>
        public DynamicPlaylist DynamicPlaylist {
            get {
                return this.dynamicPlaylistField;
            }
            set {
                this.dynamicPlaylistField = value;
            }
        }
        
        /// <remarks/>
        public bool DynamicPlaylistUsed {
            get {
                return this.dynamicPlaylistUsedField;
            }
            set {
                this.dynamicPlaylistUsedField = value;
            }
        }
        
        /// <remarks/>
        public string[] SyncListsUsingContent {
            get {
                return this.syncListsUsingContentField;
            }
            set {
                this.syncListsUsingContentField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DynamicPlaylistContent {
        
        private int contentIdField;
        
        private int displayDurationField;

        /// <remarks/>
        public int ContentId {
            get {
                return this.contentIdField;
            }
            set {
                this.contentIdField = value;
            }
        }
        
        /// <remarks/>
        public int DisplayDuration {
            get {
                return this.displayDurationField;
            }
            set {
                this.displayDurationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class OverwriteSyncListSpec {
        
        private int existingSyncListIdField;
        
        private int newSyncListIdField;

        /// <remarks/>
        public int ExistingSyncListId {
            get {
                return this.existingSyncListIdField;
            }
            set {
                this.existingSyncListIdField = value;
            }
        }
        
        /// <remarks/>
        public int NewSyncListId {
            get {
                return this.newSyncListIdField;
            }
            set {
                this.newSyncListIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class BatteryChargerStatusItem {
        
        private int deviceIdField;
        
        private System.DateTime timestampField;
        
        private string eventStatusField;
        
        private string powerSourceField;
        
        private string batteryStateField;
        
        private int socPercentRangeField;

        /// <remarks/>
        public int DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }
        
        /// <remarks/>
        public string EventStatus {
            get {
                return this.eventStatusField;
            }
            set {
                this.eventStatusField = value;
            }
        }
        
        /// <remarks/>
        public string PowerSource {
            get {
                return this.powerSourceField;
            }
            set {
                this.powerSourceField = value;
            }
        }
        
        /// <remarks/>
        public string BatteryState {
            get {
                return this.batteryStateField;
            }
            set {
                this.batteryStateField = value;
            }
        }
        
        /// <remarks/>
        public int SocPercentRange {
            get {
                return this.socPercentRangeField;
            }
            set {
                this.socPercentRangeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DeviceDownloadInfo {
        
        private System.DateTime timestampField;
        
        private string downloadEventField;
        
        private string fileNameField;
        
        private string downloadDataField;

        /// <remarks/>
        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadEvent {
            get {
                return this.downloadEventField;
            }
            set {
                this.downloadEventField = value;
            }
        }
        
        /// <remarks/>
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public string DownloadData {
            get {
                return this.downloadDataField;
            }
            set {
                this.downloadDataField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DeviceErrorInfo {
        
        private int deviceIdField;
        
        private Device deviceField;
        
        private System.DateTime timestampField;
        
        private string errorEventField;
        
        private string errorNameField;
        
        private string failureReasonField;
        
        private int responseCodeField;

        /// <remarks/>
        public int DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        /// <remarks/>
        public Device Device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorEvent {
            get {
                return this.errorEventField;
            }
            set {
                this.errorEventField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorName {
            get {
                return this.errorNameField;
            }
            set {
                this.errorNameField = value;
            }
        }
        
        /// <remarks/>
        public string FailureReason {
            get {
                return this.failureReasonField;
            }
            set {
                this.failureReasonField = value;
            }
        }
        
        /// <remarks/>
        public int ResponseCode {
            get {
                return this.responseCodeField;
            }
            set {
                this.responseCodeField = value;
            }
        }
    }
}
