/*
 * Builds PrinterSharedName records for a batch of printers by matching each incoming printer to
 * its stored counterpart and copying that counterpart's PrinterID onto every share name the
 * incoming printer carries. Matching goes through FindPrinterOnDb, which throws when an incoming
 * printer has no match, so one unmatched printer stops the whole list from being built.
 */
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices {

    public class PrintersRepositoryService {
        public static List<PrinterSharedName> GetPrinterSharedNamesWithPrinterIDsSet(IEnumerable<Printer> printersOnDatabase, IEnumerable<Printer> printersWithSharedNames) {
            return (from printerToAdd in printersWithSharedNames
                    select new {
                        // The lookup runs once for each incoming printer, even one with no shares,
                        // so that printer still needs a stored match.
                        printerOnDatabase = FindPrinterOnDb(printerToAdd, printersOnDatabase),
                        printerToAdd = printerToAdd
                    } into a
                    from printerSharedName in a.printerToAdd.Shares
                    select new PrinterSharedName {
                        // The ID comes from the stored printer. For example, an incoming printer
                        // with shares "A" and "B" that matches stored ID 7 yields two records,
                        // both with PrinterID 7.
                        PrinterID = a.printerOnDatabase.PrinterID,
                        SharedName = printerSharedName.SharedName
                    }).ToList();
        }

        private static Printer FindPrinterOnDb(Printer printerToFind, IEnumerable<Printer> printersOnDb) {
            Printer foundPrinter = null;

            // When PrimaryKeyDC is positive it is the only key tried, and a miss on it goes
            // straight to the exception.
            if (printerToFind.PrimaryKeyDC > 0) {
                foundPrinter = printersOnDb.FirstOrDefault(p => p.PrimaryKeyDC == printerToFind.PrimaryKeyDC);
            } else {
                // Without a key, the code tries serial number, then MAC address, then address
                // name, all compared case-insensitively. A field is tried only if it is non-blank
                // and nothing has matched yet, and the first match wins.
                if (!string.IsNullOrWhiteSpace(printerToFind.SerialNumber)) {
                    foundPrinter = printersOnDb.FirstOrDefault(p => string.Equals(p.SerialNumber, printerToFind.SerialNumber, System.StringComparison.InvariantCultureIgnoreCase));
                }

                if (foundPrinter == null && !string.IsNullOrWhiteSpace(printerToFind.MacAddress)) {
                    foundPrinter = printersOnDb.FirstOrDefault(p => string.Equals(p.MacAddress, printerToFind.MacAddress, System.StringComparison.InvariantCultureIgnoreCase));
                }

                if (foundPrinter == null && !string.IsNullOrWhiteSpace(printerToFind.AddressName)) {
                    foundPrinter = printersOnDb.FirstOrDefault(p => string.Equals(p.AddressName, printerToFind.AddressName, System.StringComparison.InvariantCultureIgnoreCase));
                }
            }

            if (foundPrinter == null) {
                throw new System.InvalidOperationException("Printer was not found on database when creating printerSharedNames " +
                    $"PrimaryKeyDC: {printerToFind.PrimaryKeyDC}" +
                    "SerialNumber: " + printerToFind.SerialNumber +
                    "MacAddress: " + printerToFind.MacAddress +
                    "AddressName: " + printerToFind.AddressName);
            }

            return foundPrinter;
        }
    }

}
