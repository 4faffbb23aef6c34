/*
 * Exercises the contract manager against the shared host installation that the "Host" collection
 * fixture provides. The constructor deletes the manager's JSON store and the import log, so each
 * test starts with no enterprises, no printers and no log. Every check goes through a freshly
 * loaded Manager, so it sees what was saved to disk rather than in-memory state. One test imports
 * an endpoints export and checks that printers are matched by serial number; the other removes
 * servers and checks which contract and printers remain.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using JalvaTec.tormeTro.Host.ContractManager.Business.nBilling;
using Xunit;
using Printer = tormeTro.Host.ContractManager.Business.Printer;

namespace SendFile.Tests
{
    [Collection("Host")]
    public class ContractManagerTests
    {
        private readonly HostFixture _host;

        public ContractManagerTests(HostFixture host)
        {
            _host = host;
            // File.Delete raises no error when the file is missing, so this works on the first
            // test too.
            File.Delete(Path.Combine(host.Folder, "PrintersContractMananger.json"));
            File.Delete(Path.Combine(host.Folder, "ContractsImportDetails.txt"));
        }

        private static Manager LoadedManager()
        {
            // A new Manager reads the saved file, so callers see only what earlier calls
            // persisted.
            Manager manager = new Manager();
            manager.LoadFile();
            return manager;
        }

        private static void InsertServer(Manager manager, string name)
        {
            string message = null;
            // The assertion shows the manager's message on failure. The key is built from the
            // name, so each server gets a different key.
            Assert.True(manager.InsertServer(name, "127.0.0.1:1", "KEY-" + name, ref message), message);
        }

        [Fact]
        public void NBillingImportAssignsThePrinterTheHostKnowsBySerialAndLogsTheUnknownOne()
        {
            SnmpEntry snmpEntry = SnmpEntry.GetDefault();
            // Reuses the installation's default SNMP entry when one exists and otherwise saves
            // one, so the device below always has an entry.
            if (snmpEntry == null)
            {
                snmpEntry = new SnmpEntry { Name = "default", Version = SnmpVersion.Version1 };
                snmpEntry.Save();
            }
            PrinterDevice device = new PrinterDevice { AddressName = "10.1.2.50", SerialNumber = "SN-KNOWN", MacAddress = "00-11-22-33-44-55", PrinterDeviceNamed = "Hall", SnmpEntry = snmpEntry };
            device.Save();
            InsertServer(LoadedManager(), "Acme");
            string export = Path.Combine(_host.NewFolder("nbilling"), "endpoints.json");
            // One server with ID 7 named Acme, and two printers on it. "sn-known" differs only in
            // case from the saved device's serial; "SN-UNKNOWN" matches no device.
            File.WriteAllText(export, "{\"Servers\":[{\"ID\":7,\"EnterpriseName\":\"Acme\"}],\"Printers\":["
                + "{\"SerialNumber\":\"sn-known\",\"ServerID\":7},"
                + "{\"SerialNumber\":\"SN-UNKNOWN\",\"MACAddress\":\"AA-BB-CC-DD-EE-FF\",\"NetworkAddress\":\"10.9.9.9\",\"ServerID\":7}]}");

            EndpointManager importer = new EndpointManager(export);
            importer.LoadEndpointsFile();
            string message = null;
            // Printers are imported only into servers that pass ValidateServer; message holds the
            // last validation text.
            List<Server> servers = importer.Endpoints.Servers.Where(s => importer.ValidateServer(s, ref message)).ToList();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            // ImportPrinters takes the worker by ref, and the worker is set to report progress.
            importer.ImportPrinters(importer.Endpoints.Printers, servers, ref worker);

            Manager manager = LoadedManager();
            Enterprise acme = manager.EnterpriseList.Single();
            Printer assigned = manager.PrintersList.Single();
            // The lower-case serial was matched to the saved device, so the contract printer takes
            // the device's ID and name.
            Assert.Equal(device.Id, assigned.ID);
            Assert.Equal("Hall", assigned.PrinterName);
            Assert.Equal(acme.ID, assigned.ServerID);
            Assert.Equal(new[] { device.Id }, acme.PrinterIdList);
            Assert.True(importer.ImportHasErrors);
            string log = File.ReadAllText(Path.Combine(_host.Folder, "ContractsImportDetails.txt"));
            // Each unknown printer is logged as serial, MAC, address and an empty field, separated
            // by "; ", followed by the detail text. The known printer must not appear.
            Assert.Contains("SN-UNKNOWN; AA-BB-CC-DD-EE-FF; 10.9.9.9; ; Detalhes: Impressora não cadastrada no tormeTro Host", log);
            Assert.DoesNotContain("sn-known", log);
        }

        [Fact]
        public void RemoveServerRemovesTheContractOfThatEnterprise()
        {
            Manager manager = LoadedManager();
            InsertServer(manager, "A");
            InsertServer(manager, "B");
            InsertServer(manager, "C");
            // ServerID 2 and 3 point at B and C, taking the IDs as 1, 2 and 3 in insertion order;
            // removing ID 1 below also relies on this.
            manager.AddPrinterToPrintersList(new Printer { SerialNumber = "SN-B", ServerID = 2 });
            manager.AddPrinterToPrintersList(new Printer { SerialNumber = "SN-C", ServerID = 3 });
            manager.SaveChanges();
            string message = null;
            // Removes A through a separate loaded manager, so the removal has to be persisted
            // before the reload below can see it.
            Assert.True(LoadedManager().RemoveServer(new Enterprise { ID = 1, Name = "A" }, ref message), message);

            // Loaded again, B (ID 2) holds the first contract and C (ID 3) the second.
            manager = LoadedManager();
            Assert.True(manager.RemoveServer(manager.EnterpriseList.Single(e => e.Name == "B"), ref message), message);

            // After B is removed, C's contract, printer and enterprise are all that remain, both
            // in memory and after a reload.
            Assert.Equal("C", manager.ContractList.Single().Enterprise.Name);
            Assert.Equal("SN-C", manager.PrintersList.Single().SerialNumber);
            Assert.Equal("C", LoadedManager().EnterpriseList.Single().Name);
        }
    }
}
