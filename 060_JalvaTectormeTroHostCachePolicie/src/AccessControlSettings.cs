/*
 * Data classes for the access-control settings document, written and read with Json.NET.
 * AccessControlSettings is the root and holds one object per feature section, and each section's
 * own constructor fills in its defaults. JsonProperty attributes set the JSON names where they
 * differ from the C# names; for example, jobAccounting appears as "JobAccounting". The two root
 * constructors build the same tree except for the stamp section, which holds either a StampLogon
 * or a StampLogon52 behind the common Stamp type. The constructors never assign toolParameters or
 * quotaType, so a fresh object has null and the enum's default value for them.
 */
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Business;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AccessControlSettings
    {
        public string objectName { get; set; }
        public string version { get; set; }
        [JsonProperty("offlineBehavior")]
        public string OfflineBehavior { get; set; }
        public bool printersDataSNMPv3Enabled { get; set; }
        public int lastAccountSyncId { get; set; }
        [JsonProperty("JobAccounting")]
        public JobAccounting jobAccounting { get; set; }
        [JsonProperty("LocalInventory")]
        public LocalInventory localInventory { get; set; }
        [JsonProperty("ForceAuthentication")]
        public ForceAuthentication forceAuthentication { get; set; }
        [JsonProperty("AuditJobContent")]
        public AuditJobContent auditJobContent { get; set; }
        /// <summary>
        /// Declared as Stamp so that either subclass fits here; when serializing, Json.NET writes
        /// the members of the object's runtime subclass.
        /// </summary>
        [JsonProperty("StampLogon")]
        public Stamp stampLogon { get; set; }
        [JsonProperty("SessionMemory")]
        public SessionMemory sessionMemory { get; set; }
        [JsonProperty("IgnoredPorts")]
        public IgnoredPorts ignoredPorts { get; set; }
        public List<JalvaTec.tormeTro.Host.Cache.Business.Parameters> toolParameters { get; set; }
        public QuotaType quotaType { get; set; }

        /// <summary>
        /// Creates every section, so a freshly serialized object has no null sections apart from
        /// toolParameters. The stamp section uses the StampLogon layout, with switches for date,
        /// time, domain and extra info.
        /// </summary>
        public AccessControlSettings()
        {
            this.objectName = "Control_Settings";
            this.version = "1.0.0";
            printersDataSNMPv3Enabled = false;
            this.jobAccounting = new JobAccounting();
            this.localInventory = new LocalInventory();
            this.forceAuthentication = new ForceAuthentication();
            this.auditJobContent = new AuditJobContent();
            this.stampLogon = new StampLogon();
            this.sessionMemory = new SessionMemory();
            this.ignoredPorts = new IgnoredPorts();
        }

        /// <summary>
        /// Builds the same defaults as the parameterless constructor but stores a StampLogon52,
        /// which carries a stamp type and text instead of the show-info switches.
        /// printersDataSNMPv3Enabled keeps its default of false.
        /// </summary>
        public AccessControlSettings(int stampLogon52)
        {
            this.objectName = "Control_Settings";
            this.version = "1.0.0";
            this.jobAccounting = new JobAccounting();
            this.localInventory = new LocalInventory();
            this.forceAuthentication = new ForceAuthentication();
            this.auditJobContent = new AuditJobContent();
            this.stampLogon = new StampLogon52();
            this.sessionMemory = new SessionMemory();
            this.ignoredPorts = new IgnoredPorts();
        }
    }

    public class JobAccounting
    {
        public int Id { get; set; }
        public bool AcLPDPort { get; set; }
        public bool AcRemotePort { get; set; }
        public string ERPDomain { get; set; }
        public bool ERPNameHability { get; set; }
        public string ERPTagUser { get; set; }
        public string ForceDomain { get; set; }
        public int MaxJobsTimeOuts { get; set; }
        public int MaxJobsWarning { get; set; }
        public int MinimumJobSize { get; set; }
        public string PJLUserAnalyze { get; set; }
        public string SNMPCommunity { get; set; }
        public int Timeout { get; set; }
        public int TimeUpdate { get; set; }
        public bool UseNovell { get; set; }
        public string UserDelimiter { get; set; }
        public int Warning { get; set; }

        /// <summary>
        /// Id is fixed at 18. Every string field starts as an empty string, so it serializes as ""
        /// rather than null; integer and boolean fields keep 0 and false.
        /// </summary>
        public JobAccounting()
        {
            Id = 18;
            ERPDomain = "";
            ERPTagUser = "";
            ForceDomain = "";
            PJLUserAnalyze = "";
            SNMPCommunity = "";
            UserDelimiter = "";
        }
    }

    public class LocalInventory
    {
        public int Id { get; set; }
        public bool Enable { get; set; }
        public int InventoryTimeUpdate { get; set; }

        public LocalInventory()
        {
            Id = 19;
        }
    }

    public class ForceAuthentication
    {
        public int Id { get; set; }
        public bool Enable { get; set; }
        public string DisabledDomains { get; set; }

        public ForceAuthentication()
        {
            Id = 6;
        }
    }

    public class AuditJobContent
    {
        public int Id { get; set; }
        public bool Enable { get; set; }
        public string AuditJobServer { get; set; }
        public int AuditIntervalToSend { get; set; }

        public AuditJobContent()
        {
            Id = 4;
            AuditJobServer = "";
        }
    }

    /// <summary>
    /// Shared stamp fields with no constructor of their own; both subclasses set Id to 3 and Border
    /// to "left".
    /// </summary>
    public class Stamp
    {
        public int Id { get; set; }
        public bool Enable { get; set; }
        public string Border { get; set; }
        public int FontSize { get; set; }
    }

    public class StampLogon : Stamp
    {
        public bool ShowDateInfo { get; set; }
        public bool ShowTimeInfo { get; set; }
        public bool ShowDomainInfo { get; set; }
        public string ShowExtraInfo { get; set; }

        public StampLogon()
        {
            Id = 3;
            Border = "left";
            ShowExtraInfo = "";
        }
    }

    public class StampLogon52 : Stamp
    {
        /// <summary>
        /// Hides Stamp.FontSize with a separate property. The constructor stores its value 2 here,
        /// so code that reads FontSize through a Stamp reference, such as
        /// AccessControlSettings.stampLogon, sees the base property, which stays 0.
        /// </summary>
        public new int FontSize { get; set; }
        public int StampLogonType { get; set; }
        public string StampLogonText { get; set; }

        public StampLogon52()
        {
            Id = 3;
            Border = "left";
            StampLogonText = "";
            FontSize = 2;
        }
    }

    /// <summary>
    /// Carries no Id, unlike the sibling sections. FilterAppRule starts as "include" and
    /// FilterAppList as an empty string.
    /// </summary>
    public class SessionMemory
    {
        public bool Enable { get; set; }
        public int TimerApp { get; set; }
        public string FilterAppList { get; set; }
        public string FilterAppRule { get; set; }

        public SessionMemory()
        {
            FilterAppList = "";
            FilterAppRule = "include";
        }
    }
    
    public class IgnoredPorts 
    { 
        /// <summary>
        /// A public field rather than a property, named "data" in JSON; the constructor starts it
        /// as an empty list of lists, so it serializes as [] rather than null.
        /// </summary>
        [JsonProperty("data")]
        public List<List<string>> data; 
        
        public IgnoredPorts() 
        { 
            this.data = new List<List<string>>();
        } 
    }

}
