/*
 * Third wizard step: validates the ERP server name, IP address and mask entered by the user, then
 * creates and writes a new log for that server in the install folder. The log gets the -SAP.npl or
 * -CYP.npl suffix that ValidateStep1.ExistFileNpl searches for. The LogsManager that writes it is
 * exposed through LogMgr, and ValidateStep3 takes that object in its constructor.
 */
using System;
using JalvaTec.Core.Win32;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    public class ValidateStep2
    {
        #region Private Attributes

        private string _erpServerName;
        private string _erpServerIP;
        private string _erpServerMask;
        private string _nplFullPath;
        private string _erpType;
        private JalvaTec.tormeTro.Common.Metadata.PrintLogs9.LogsManager _logMgr;

        #endregion

        #region Public Properties

        public JalvaTec.tormeTro.Common.Metadata.PrintLogs9.LogsManager LogMgr
        {
            // Null until ValidateStep has passed all three input checks.
            get { return _logMgr; }
        }

        #endregion

        #region Construtors

        public ValidateStep2(string erpServerName, string erpServerIP, string erpServerMask, string erpType)
        {
            _erpServerName = erpServerName;
            _erpServerIP = erpServerIP;
            _erpServerMask = erpServerMask;
            _erpType = erpType;
        }

        #endregion

        #region Public Methods

        public string ValidateStep()
        {
            // Only an exactly empty name is rejected. The IP and the mask go through the same
            // address check.
            if (_erpServerName == "")
                return ResourceHelper.GetString("PleaseNameServer");

            if (!BaseWizardForm.VerifyAddress(_erpServerIP))
                return ResourceHelper.GetString("PleaseAddressIP");

            if (!BaseWizardForm.VerifyAddress(_erpServerMask))
                return ResourceHelper.GetString("PleaseMask");

            string strPathInstall = Registry.Read(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\tormeTro\Host", "PathInstall", "");

            //creating the log that will become the ERP file
            _logMgr = new JalvaTec.tormeTro.Common.Metadata.PrintLogs9.LogsManager();
            _logMgr.Folder = strPathInstall;
            _logMgr.ProductVersion = Settings.Version;
            
            if (_erpType == "SAP")
            {
                _logMgr.LogName = "09-11-200701010000000000-011011011011-SAP.npl";
                _logMgr.ProductName = "SAPPlugin";
            }            
            else if (_erpType == "Cypress")
            {
                _logMgr.LogName = "09-11-200701010000000000-011011011011-CYP.npl";
                _logMgr.ProductName = "CypressPlugin";
            }

            _nplFullPath = _logMgr.FullName;
            _logMgr.FileLogInfo = new JalvaTec.tormeTro.Common.Metadata.PrintLogs9.FileLogInfo(_logMgr.LogName);
            // The server details become the log's computer entry with one network address.
            // ValidateStep3.EditDataServer later reads and edits that address at index 0.
            _logMgr.Computer.ComputerName = _erpServerName;
            _logMgr.Computer.OperationalSystem = "Desconhecido";

            JalvaTec.tormeTro.Common.Metadata.PrintLogs9.NetworkAddress netAddress = new JalvaTec.tormeTro.Common.Metadata.PrintLogs9.NetworkAddress();
            netAddress.IP = _erpServerIP;
            netAddress.MacAddress = "";
            netAddress.Mask = _erpServerMask;

            _logMgr.Computer.NetworksAddresses.Add(netAddress);
            // Writes the log now; ValidateStep3 rewrites it later through the same LogsManager.
            _logMgr.WriteFile();

            return "OK";
        }

        #endregion
    }

}
