/*
 * Local printer store. A single printer can be found by local ID, primary key DC, serial number,
 * MAC address, address name, shared name, or MAC and serial together. Lists cover all printers,
 * those unregistered on DC, disabled or inconsistent printers, a set of primary key DCs, and an
 * address with a port. Writes are single or bulk, plus a full clear.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    public interface IPrintersRepository
    {
        void Add(Printer printer);

        IEnumerable<Printer> RetrieveAll();

        IEnumerable<Printer> RetrieveAllPrintersUnregisteredOnDC();
        IEnumerable<Printer> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve);
        IEnumerable<Printer> RetrieveDisabledPrinters();
        IEnumerable<Printer> RetrieveInconsistentPrinters();
        IEnumerable<Printer> RetrieveByAddressNameAndAddressPort(string address, string addressPort);
        
        Printer RetrieveByPrimaryKeyDC(int primaryKeyDC);
       
        void AddBulk(IEnumerable<Printer> printersToAdd);
        void UpdateBulk(IEnumerable<Printer> printersToUpdate);
        void DeleteBulk(IEnumerable<Printer> printersToRemove);

        Printer Retrieve(int printerID);

        Printer RetrieveBySerialNumber(string serialNumber);
        Printer RetrieveByMacAddress(string macAddress);
        Printer RetrieveByAddressName(string addressName);
        Printer RetrieveBySharedName(string sharedName);
        Printer RetrieveByMacAddressAndSerialNumber(string macAddress, string serialNumber);
        void Update(Printer printer);
        void DeleteAll();
    }
}
