namespace JalvaTec.tormeTro.Host.Cache.Sync.DC.Properties
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.4.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/nCWS_5/Policies.asmx")]
        public string tormeTro_Host_Cache_Sync_DC_wsPolicies_Policies {
            get {
                return ((string)(this["tormeTro_Host_Cache_Sync_DC_wsPolicies_Policies"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/nCWS_5/Credentials.asmx")]
        public string tormeTro_Host_Cache_Sync_DC_WSCredentials_Credentials {
            get {
                return ((string)(this["tormeTro_Host_Cache_Sync_DC_WSCredentials_Credentials"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/nCWS_5/Quotas.asmx")]
        public string tormeTro_Host_Cache_Sync_DC_wsQuotas_Quotas {
            get {
                return ((string)(this["tormeTro_Host_Cache_Sync_DC_wsQuotas_Quotas"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/nCWS_5/Releaser.asmx")]
        public string tormeTro_Host_Cache_Sync_DC_wsReleaser_Releaser {
            get {
                return ((string)(this["tormeTro_Host_Cache_Sync_DC_wsReleaser_Releaser"]));
            }
        }
    }
}
