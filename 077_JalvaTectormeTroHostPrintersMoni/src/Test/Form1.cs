/*
 * Sets up a Windows Forms test window for the printer monitor and declares its controls: printer
 * address and SNMP v1/v3 credentials, HTTP port and login, identity and capability fields,
 * counter, supply and alert lists, and one button per vendor engine. The constructor runs in a
 * fixed order: localization and culture, then InitializeComponent, then screen scaling, then the
 * test file list, and last the generic printer alerts read from advanced settings. Event handlers,
 * LoadListFiles and InitializeComponent belong to other parts of this partial class, and they
 * share the private fields declared here.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.ConfigFiles;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Accent;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Canon;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.DriverProtocols;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Hp;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Konica;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Lexmark;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Lexmark.Models;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Lexmark.Utils;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Ricoh;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Engine.Samsung;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.Harmonies.Utils;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.ResponsiveUtil;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Metadata.StatusLogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        public Form1()
        {
            // Builds an endpoint for any local address with port zero; the instance is not stored
            // in any field.
            new IPEndPoint(IPAddress.Any, 0);

            // The first localization and culture pair runs before InitializeComponent, so no
            // designer controls exist yet when it acts on the form.
            Core.Win32.GlobalizationForms.LocalizeResources(this);
            Core.Globalization.GlobalizationSettings.InitializeCulture();

            // Creates and lays out the designer controls; every control field below stays null
            // until this call returns.
            InitializeComponent();
            // The scaling helper is built from the primary screen's full bounds, not its working
            // area, and needs the controls to exist, which is why it follows InitializeComponent.
            ResponsiveObj = new Responsive(Screen.PrimaryScreen.Bounds);
            ResponsiveObj.SetMultiplicationFactor();


            // This second pair repeats the same calls after the controls exist, so the form is
            // handled with its complete control tree.
            Core.Win32.GlobalizationForms.LocalizeResources(this);
            Core.Globalization.GlobalizationSettings.InitializeCulture();

            // The list must exist before LoadListFiles runs, so that method starts from an empty,
            // non-null collection.
            _testFiles = new List<TestFile>();
            LoadListFiles();



            // Any exception from reading the settings is swallowed, so the form still opens;
            // _genericAlerts then stays null, and code that reads it has to allow for that.
            try
            {
               _genericAlerts  = AdvancedSettings.MonitorationSettings.GenericsPrinterAlerts;
            }
            catch (Exception)
            {
            }
            
        }
        
       
        /// <summary>
        /// Follows the standard Dispose pattern: managed resources are released only when disposing
        /// is true, that is, on an explicit Dispose call and not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The designer leaves components null when no component on the form needs
                // disposal, hence the check.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Always called, whatever disposing is, so the base Form releases its own handle and
            // child controls.
            base.Dispose(disposing);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnGetInfos;
        /// <summary>
        /// Container for designer components that need disposal; it is the only object Dispose
        /// releases by hand.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListView lvCountersList;
        /// <summary>
        /// Backing field for the read-only Mgr property; it is never assigned in this part of the
        /// class.
        /// </summary>
        Settings _mgr;
        PrinterDevice _printer;
        /// <summary>
        /// Keyed by string with an integer value, as read from the advanced monitoring settings;
        /// null when that read threw.
        /// </summary>
        Dictionary<string, int> _genericAlerts;
        string _ResultFrom;
        /// <summary>
        /// Scaling helper built from the screen bounds in the constructor.
        /// </summary>
        Responsive ResponsiveObj;
        /// <summary>
        /// Holds the entries loaded by LoadListFiles; created once in the constructor and never
        /// replaced here.
        /// </summary>
        private List<TestFile> _testFiles;
        /// <summary>
        /// Exposes the settings to callers without letting them replace the field.
        /// </summary>
        public Settings Mgr { get { return this._mgr; } }
        private System.Windows.Forms.Button btnNsl;
        private System.Windows.Forms.Button btnFirmWareVersions;
        /// <summary>
        /// Total and color counter values are shown in separate text boxes.
        /// </summary>
        private System.Windows.Forms.TextBox txtCounterTotal;
        private System.Windows.Forms.TextBox txtCounterColorido;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnCopyToClipBoard;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button btnExpandFirmewarList;
        /// <summary>
        /// The MIB name, contact and location fields each have their own Set button.
        /// </summary>
        private System.Windows.Forms.TextBox txtPrinterMibName;
        private System.Windows.Forms.Button btnSetPrinterMibName;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtFirmwareVersion;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnSetContact;
        private System.Windows.Forms.Button btnSetLocation;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtContact;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtMnufacturer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtModel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtMacAddress;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtSerialNumber;
        /// <summary>
        /// Capability flags for the printer: color, fax, duplex, copier and scan.
        /// </summary>
        private System.Windows.Forms.CheckBox ckbIsColor;
        private System.Windows.Forms.CheckBox ckbFax;
        private System.Windows.Forms.CheckBox ckbIsDuplex;
        private System.Windows.Forms.CheckBox ckbIsCopier;
        private System.Windows.Forms.CheckBox ckbIsScan;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The printer address and SNMP community are the basic connection inputs; the controls
        /// that follow add the SNMPv3 options.
        /// </summary>
        private System.Windows.Forms.TextBox txtPrinterIP;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtCommunity;
        private System.Windows.Forms.TextBox txtPrivacyPassword;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtContextV3;
        private System.Windows.Forms.Label lblContexV3;
        /// <summary>
        /// Authentication and privacy levels are picked from combo boxes, next to check boxes that
        /// turn SNMPv3, authentication and privacy on.
        /// </summary>
        private System.Windows.Forms.ComboBox cbAuthLevel;
        private System.Windows.Forms.ComboBox cbPrivacyLevel;
        private System.Windows.Forms.Label lblUserSNMPv3;
        private System.Windows.Forms.TextBox txtUserSNMPv3;
        private System.Windows.Forms.TextBox txtPasswordSNMPv3;
        private System.Windows.Forms.Label lblPasswordSNMPv3;
        private System.Windows.Forms.CheckBox ckbUsePrivacy;
        private System.Windows.Forms.CheckBox ckbAuthentication;
        private System.Windows.Forms.CheckBox ckbSNMPV3;
        private System.Windows.Forms.ListView lvSupplies;
        private System.Windows.Forms.ListView lvAlerts;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// HTTP port and optional user and password, enabled by ckbUseAuthenticationHttp.
        /// </summary>
        private System.Windows.Forms.TextBox txtmonitorHttpPort;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox ckbUseAuthenticationHttp;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox txtUserAuthentication;
        private System.Windows.Forms.TextBox txtPasswordAuthentication;
        private System.Windows.Forms.Label lblPassWord;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// From here on, most buttons start a vendor-specific engine or query, such as Sharp,
        /// Konica, Canon, Samsung, Ricoh, HP, Lexmark, Xerox-style VersaLink and AltaLink, Epson
        /// and plotter engines.
        /// </summary>
        private System.Windows.Forms.Button btnSharpNewEngine;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button btn_KonicaNewEngine;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button btncanonNewEngine2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnSamsungEngine;
        private System.Windows.Forms.Button btnRicohCountersMono;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.Button btnHpPapers;
        private System.Windows.Forms.Button btnHpa4Units;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button btnThirdLevel;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button btnAccentHP;
        private System.Windows.Forms.Button btnHpFutureSmart;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.Button btnLexmarkCounters;
        private System.Windows.Forms.Button btnNpapSuppliesStatus;
        private System.Windows.Forms.Button btnNPAPTest;
        private System.Windows.Forms.Button btnLexmarkScan;
        private System.Windows.Forms.Button btnlexSupplies;
        private System.Windows.Forms.TabPage tabPage11;
        private System.Windows.Forms.Button btnRicohCounters;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.CheckBox ckbRicohOid;
        private System.Windows.Forms.TabPage tabPage12;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button btnMaxifyEngine;
        private System.Windows.Forms.Button bntHpXml;
        private System.Windows.Forms.Button btnhpxmlSecure;
        private System.Windows.Forms.Button btnHpNewEngine;
        private System.Windows.Forms.Button btnHpScan;
        private System.Windows.Forms.Button btnHpScanXml;
        /// <summary>
        /// Check boxes that change how a test runs: ping first, trace, preload infos, and run as
        /// test.
        /// </summary>
        private System.Windows.Forms.CheckBox ckbPingTest;
        private System.Windows.Forms.Button btnRicohA3FullColor;
        private System.Windows.Forms.Button btnVersalinkEngine;
        private System.Windows.Forms.Button btnAltaLink;
        private System.Windows.Forms.CheckBox ckbEnableTrace;
        private System.Windows.Forms.Button btnPlotterEngine;
        private System.Windows.Forms.Button btnHpPlotter;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnEpsonEcotank;
        private System.Windows.Forms.Button HpDuplexMonoColor;
        private System.Windows.Forms.CheckBox ckbPreLoadInfos;
        private System.Windows.Forms.Button btnRicohNewEngineColorLevel;
        private System.Windows.Forms.Button btnCanonLBPNewEngine;
        private System.Windows.Forms.Button btnsearch;
        private System.Windows.Forms.TabPage tabPage13;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox ckbRunAsTest;
        /// <summary>
        /// Lists the test files; btnRemoveTestFile removes entries from it.
        /// </summary>
        private System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.Button btnRemoveTestFile;
        /// <summary>
        /// Built by a field initializer, so this separate Form is created every time Form1 is
        /// constructed, before the constructor body runs.
        /// </summary>
        private System.Windows.Forms.Form firmwareListWindow = new Form();
        private System.Windows.Forms.TabPage tabPage14;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.Button button15;
    }
}
