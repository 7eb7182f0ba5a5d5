namespace BrightAuthor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.5.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showMediaLibraryAsList {
            get {
                return ((bool)(this["showMediaLibraryAsList"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showPlaylistsAsList {
            get {
                return ((bool)(this["showPlaylistsAsList"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle SignPropertiesDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["SignPropertiesDlgRect"]));
            }
            set {
                this["SignPropertiesDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle AuxConnectDialogRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["AuxConnectDialogRect"]));
            }
            set {
                this["AuxConnectDialogRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle BPEventDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["BPEventDlgRect"]));
            }
            set {
                this["BPEventDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle CommandsDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["CommandsDlgRect"]));
            }
            set {
                this["CommandsDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle CondTargetDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["CondTargetDlgRect"]));
            }
            set {
                this["CondTargetDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle EventDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["EventDlgRect"]));
            }
            set {
                this["EventDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle GPSEventDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["GPSEventDlgRect"]));
            }
            set {
                this["GPSEventDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle PlaylistDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["PlaylistDlgRect"]));
            }
            set {
                this["PlaylistDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle MediaListDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["MediaListDlgRect"]));
            }
            set {
                this["MediaListDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle MediaPropertiesDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["MediaPropertiesDlgRect"]));
            }
            set {
                this["MediaPropertiesDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle PlayFileDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["PlayFileDlgRect"]));
            }
            set {
                this["PlayFileDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle PluginMsgDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["PluginMsgDlgRect"]));
            }
            set {
                this["PluginMsgDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle TimeClockEventDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["TimeClockEventDlgRect"]));
            }
            set {
                this["TimeClockEventDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle TouchEventDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["TouchEventDlgRect"]));
            }
            set {
                this["TouchEventDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle TripleUSBDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["TripleUSBDlgRect"]));
            }
            set {
                this["TripleUSBDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle UDPEventDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["UDPEventDlgRect"]));
            }
            set {
                this["UDPEventDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle VideoTimeCodeEventDlgRect {
            get {
                return ((global::System.Drawing.Rectangle)(this["VideoTimeCodeEventDlgRect"]));
            }
            set {
                this["VideoTimeCodeEventDlgRect"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool persistDialogPosition {
            get {
                return ((bool)(this["persistDialogPosition"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.signnetwork.example/BrightAuthor/2013/12/")]
        public string BrightAuthor_devHost_BNMServices {
            get {
                return ((string)(this["BrightAuthor_devHost_BNMServices"]));
            }
        }
    }
}
