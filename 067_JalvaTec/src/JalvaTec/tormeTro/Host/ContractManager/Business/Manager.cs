/*
 * Keeps the printer-contract store in memory and in a JSON file in the install folder.
 * Enterprises, printers and one flag are persisted; contracts are not saved but rebuilt on load by
 * grouping printers on ServerID. LoadFile must run before the editing methods, since it is what
 * creates the enterprise and printer lists. The editing methods change the lists in place, and
 * only SaveChanges writes the file. SaveChanges also stores the printer ID counter in Settings, so
 * numbering continues across runs, and all file access goes through one static lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using Newtonsoft.Json;
using tormeTro.Host.ContractManager.Business;

namespace JalvaTec.tormeTro.Host.ContractManager.Business
{
    public class Manager
    {
        #region Properties
        [JsonIgnore]
        private readonly string _filePath;
        [JsonIgnore]
        private List<Contract> _contractList;


        private bool _sendDataToDefaultEnterprise;

        /// <summary>
        /// Lista dos contratos para cada servidor.
        /// </summary>
        [JsonIgnore]
        public List<Contract> ContractList
        {
            get { return _contractList; }
            set { _contractList = value; }
        }

        private List<Printer> _printersList;

        /// <summary>
        /// Static, so every Manager instance in the process serializes its file reads and writes on
        /// this same lock.
        /// </summary>
        [JsonIgnore]
        private static readonly object thisLock = new object();

        private List<Enterprise> _enterpriseList;

        /// <summary>
        /// Counter for new printer IDs. It is seeded from Settings, advanced only by
        /// AddPrinterToPrintersList and written back by SaveChanges.
        /// </summary>
        [JsonIgnore]
        private int _lastContractPrinterID;

        /// <summary>
        /// Lista das empresas.
        /// </summary>
        public List<Enterprise> EnterpriseList
        {
            get { return _enterpriseList; }
            set { _enterpriseList = value; }
        }

        public bool SendDataToDefaultEnterprise
        {
            get { return _sendDataToDefaultEnterprise; }
            set { _sendDataToDefaultEnterprise = value; }
        }

        /// <summary>
        /// Lista das impressoras.
        /// </summary>
        public List<Printer> PrintersList
        {
            get { return _printersList; }
            set { _printersList = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// This constructor also runs when LoadContracts deserializes the file into a temporary
        /// Manager, so that instance also starts with an empty contract list.
        /// </summary>
        public Manager()
        {
            GlobalizationSettings.InitializeCulture();
            _filePath = Settings.PathInstall + @"\PrintersContractMananger.json";
            _contractList = new List<Contract>();
            _lastContractPrinterID = Settings.ContractsPrintersLastID;
        }

        public void LoadFile()
        {
            lock (thisLock)
            {
                if (File.Exists(_filePath))
                {
                    StreamReader sr = new StreamReader(_filePath, Encoding.GetEncoding(28591));
                    string conJson = sr.ReadToEnd();
                    sr.Close();
                    LoadContracts(conJson);
                }
                else
                {
                    // A missing file yields empty lists instead of nulls, so the add and remove
                    // methods can run on a first start.
                    _enterpriseList = new List<Enterprise>();
                    _printersList = new List<Printer>();
                }
            }
        }

        /// <summary>
        /// Deserializes the whole file into a second Manager and copies its lists over; a list
        /// missing from the file becomes empty.
        /// </summary>
        private void LoadContracts(string json)
        {
            Manager manager = JsonConvert.DeserializeObject<Manager>(json);
            _printersList = manager.PrintersList ?? new List<Printer>();
            _enterpriseList = manager.EnterpriseList ?? new List<Enterprise>();
            _sendDataToDefaultEnterprise = manager.SendDataToDefaultEnterprise;
            // ContractList is excluded from JSON, so this is the temporary Manager's fresh empty
            // list, which is then refilled from the enterprises.
            _contractList = manager.ContractList;

            int i;
            // Contracts are rebuilt only when at least one printer exists; with none, the contract
            // list stays empty even if enterprises exist.
            if (_printersList.Count > 0)
            {
                i = 0;
                foreach (Enterprise enterprise in _enterpriseList)
                {
                    i++;
                    Contract newCont = new Contract();
                    newCont.ID = i;
                    newCont.Printers = _printersList.FindAll(printer => printer.ServerID == enterprise.ID);
                    newCont.Enterprise = enterprise;

                    // ServerName is not saved with a printer, so it is restored here from the
                    // owning enterprise.
                    newCont.Printers.ForEach(printer => printer.ServerName = enterprise.Name);
                    _contractList.Add(newCont);
                }
            }
        }

        private string SetEndpoints(Contract endpoint)
        {
            return JsonConvert.SerializeObject(endpoint);
        }

        #endregion Constructor

        /// <summary>
        /// Métodos usado para importação.
        /// </summary>
        public bool InsertServer(string serverName, string serverAddress, string enterpriseKey, ref string message)
        {
            message = string.Empty;
            Enterprise newEnterprise = new Enterprise();
            try
            {
                // The new ID is one more than the last enterprise's ID, not the largest one. IDs 1
                // and 4 give 5, and an empty list gives 1.
                int newEnterpriseID = 1;
                int enterpriseListCount = EnterpriseList.Count;
                if (enterpriseListCount > 0)
                {
                    newEnterpriseID = this.EnterpriseList[enterpriseListCount - 1].ID + 1;
                }
                newEnterprise.ID = newEnterpriseID;
                newEnterprise.Name = serverName;
                newEnterprise.Address = serverAddress;
                newEnterprise.EnterpriseKey = enterpriseKey;

                this.EnterpriseList.Add(newEnterprise);
                this.SaveChanges();
            }
            catch (Exception exception)
            {
                // Any failure is caught here, including one from the save. The enterprise may then
                // already be in the list even though false is returned.
                message = ResourceHelper.GetString("ErrorInsertServer") + " " + newEnterprise.Name + "\r\n" +
                        ResourceHelper.GetString("Details") + ": " + exception.Message;
                return false;
            }

            return true;
        }

        public bool RemoveServer(Enterprise server, ref string message)
        {
            message = string.Empty;
            try
            {
                // Printers go first, then the enterprise, then its contract, all matched on
                // server.ID.
                _printersList.RemoveAll((p) => { return p.ServerID == server.ID; });
                _enterpriseList.RemoveAll((e) => { return e.ID == server.ID; });
                _contractList.RemoveAll((e) => { return e.Enterprise.ID == server.ID; });
                SaveChanges();
            }
            catch (Exception exception)
            {
                // If the save throws, the removals above stay in memory while false is returned.
                message = "Erro ao remover servidor: " + server.Name + "\r\nDetalhes do erro:" + exception.Message;
                return false;
            }
            return true;
        }

        private void RemoveEnterpriseRelationships(Enterprise server)
        {
            _printersList.RemoveAll(p=>p.ServerID==server.ID);
        }

        /// <summary>
        /// Merges one contract into the store. It records the contract's printer IDs on its
        /// enterprise, adds unknown printers, and points matching printers at the enterprise. It
        /// then strips those IDs from every other enterprise, so each ID ends up under one
        /// enterprise. It does not save.
        /// </summary>
        public void InserOrUpdateContractManager(Contract contract)
        {
            // Printers.Count is read before the null check on the enterprise, so Printers itself
            // must not be null.
            if (contract.Printers.Count <= 0 || contract.Enterprise == null) return;

            //Apenas adiciona os ids.
            contract.Printers.Select(printer => printer.ID).ToList().ForEach(i =>
            {
                if (!contract.Enterprise.PrinterIdList.Contains(i))
                {
                    contract.Enterprise.PrinterIdList.Add(i);
                }
            });

            // Adiciona impressora na lista de impressoras.
            contract.Printers.ForEach(printer =>
            {
                // Printers are matched by serial number, compared case-insensitively; printers
                // already present are kept, not replaced.
                if (!_printersList.Exists(p => p.SerialNumber.ToUpper().Equals(printer.SerialNumber.ToUpper())))
                {
                    _printersList.Add(printer);
                }
            });

            //Seta o servidor correto  para as impressoras que pertencem a esse contrato.
            _printersList.Where(printer => contract.Printers.Exists(printer1 => printer1.ID == printer.ID ||
            printer1.SerialNumber.ToUpper().Equals(printer.SerialNumber.ToUpper())))
                .ToList()
                .ForEach(printer =>
                {
                    // Stored printers matched either by ID or by serial are moved to this
                    // enterprise, so an entry with a different ID but the same serial moves too.
                    printer.ServerID = contract.Enterprise.ID;
                    printer.ServerName = contract.Enterprise.Name;
                });



            Enterprise contractEnterprise = _enterpriseList.FirstOrDefault(enterprise => enterprise.ID == contract.Enterprise.ID);
            if (contractEnterprise != null)
            {
                // This assigns the same list instance, so afterwards the stored enterprise and
                // contract.Enterprise share one PrinterIdList.
                contractEnterprise.PrinterIdList = contract.Enterprise.PrinterIdList;
            }

            // Example: the contract's enterprise 2 holds IDs 7 and 9, and enterprise 3 holds 7 and
            // 11. Enterprise 3 ends with 11 only. Nothing happens when the contract's enterprise
            // is not stored.
            foreach (Enterprise enterprise in EnterpriseList.Where(enterprise => contractEnterprise != null && !(enterprise.ID == contractEnterprise.ID)))
            {
                var enterprise1 = enterprise;
                if (contractEnterprise != null)
                    foreach (int id in contractEnterprise.PrinterIdList.Where(id => enterprise1.PrinterIdList.Contains(id)))
                    {
                        enterprise.PrinterIdList.Remove(id);
                    }
            }
        }

        public void SaveChanges()
        {
            lock (thisLock)
            {
                // Only public properties without JsonIgnore are written: EnterpriseList,
                // PrintersList and SendDataToDefaultEnterprise.
                string pcm = JsonConvert.SerializeObject(this);
                File.WriteAllText(this._filePath, pcm);
                Settings.ContractsPrintersLastID = _lastContractPrinterID;
            }
        }

        /// <summary>
        /// Detaches a printer, found first by ID and then by serial. It then drops the ID from its
        /// enterprise, clears the stored entry's server fields, and removes the printer from the
        /// first contract holding that ID. Each step ends the method when its lookup finds nothing.
        /// </summary>
        public void RemovePrinterRelation(Printer printer)
        {
            if (printer == null) return;
            //Remove impressora da lista de Printers do contrato, dos servidores e da lista de impressoras gerais.
            Printer printerInList = _printersList.Find(p => p.ID == printer.ID);

            //Se não encontrar com o ID, pesquisa pelo número de série.
            if (printerInList == null)
            {
                printerInList = _printersList.Find((p) => { return p.SerialNumber.ToUpper().Equals(printer.SerialNumber.ToUpper()); });
                if (printerInList == null) return;
            }

            //Apenas remove printer dos contratos se ela existir no host local.
            //Isso é necessário pois podem haver duas impressoras com serial no contract manager, mas apenas uma no host.
            //dessa forma, deletando ela no contract manager, ele irá permanecer na impressora se não tratado desse jeito.
            PrinterDevice printerDevice = null;
            if (!string.IsNullOrWhiteSpace(printerInList.SerialNumber))
            {
                // The serial number takes precedence; the MAC address is used only when the serial
                // is blank.
                printerDevice = PrinterDevice.GetPrinterDeviceBySerialNumber(printerInList.SerialNumber);
            }else           
            if (!string.IsNullOrWhiteSpace(printerInList.MACAddress))
            {
                printerDevice = PrinterDevice.GetPrinterDeviceByMacAddress(printerInList.MACAddress);
            }

            if (printerDevice != null)
            {
                this._printersList.Remove(printerInList);
            }

            // The enterprise is looked up from the argument's ServerID, not the stored entry's. If
            // none matches, the stored entry keeps its server fields.
            Enterprise serverInList = _enterpriseList.Find(e => e.ID == printer.ServerID);
            if (serverInList == null)
                return;

            serverInList.PrinterIdList.RemoveAll(id => id == printer.ID);

            printerInList.ServerName = "";
            printerInList.ServerID = -1;

            Contract contractInList = _contractList.Find(contract => contract.Printers.Exists(p => p.ID == printer.ID));
            if (contractInList == null)
                return;
            // Printer.Equals compares IDs, so this removes the contract's entry with the same ID
            // even when it is a different instance.
            contractInList.Printers.Remove(printer);
        }

        public bool EnterpriseInUse(int id)
        {
            // True when any stored printer points at this enterprise ID; the enterprises'
            // PrinterIdLists are not consulted.
            var printer = _printersList.Find(p => p.ServerID == id);
            return printer != null;
        }

        /// <summary>
        /// Upserts by serial number. An existing entry with the same serial, in any case, is
        /// replaced and its ID kept. Otherwise a printer with ID -1 gets the next counter value: a
        /// counter at 41 gives ID 42. The counter is persisted only by SaveChanges.
        /// </summary>
        public void AddPrinterToPrintersList(Printer printer)
        {
            Printer pInList = _printersList.Find(p => p.SerialNumber.ToUpper().Equals(printer.SerialNumber.ToUpper()));
            if (pInList!=null)
            {
                printer.ID = pInList.ID;
                _printersList.Remove(pInList);
            }
            if (printer.ID == -1)
            {
                printer.ID = ++_lastContractPrinterID;
            }
            _printersList.Add(printer);
        }
    }
}
