/*
 * Registers printers and looks them up by their identifying keys, opening a separate unit of work
 * from the injected factory for each lookup or write. AddPrinter first calls GetPrinter, which
 * tries serial number, then MAC address, then address name, and stops at the first match. When
 * nothing matches, the printer is inserted as given, provided it has a manufacturer and model
 * name. When a match exists, blank key fields on the stored printer are filled from the incoming
 * one, and then any share names it lacks are attached. Each of these writes commits in its own
 * unit of work, so a failure in the share step leaves the key update already saved.
 */
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;

namespace JalvaTec.tormeTro.Host._360.Application.Printers
{
    public class PrintersService : IPrintersService
    {

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        public PrintersService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
        }

        public void AddPrinter(Printer printer)
        {

            // This outer unit of work is used only for the insert; the lookup, the key update and
            // the share merge each open their own.
            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                // GetPrinter throws ArgumentException when all three keys are blank, before the
                // manufacturer and model check is reached.
                Printer printerFound = GetPrinter(printer.SerialNumber, printer.MacAddress, printer.AddressName);
                if (printerFound == null)
                {

                    // Manufacturer and model are required only for a new printer; an existing
                    // match is updated even when the incoming printer lacks them.
                    if (string.IsNullOrWhiteSpace(printer.Manufacturer) || string.IsNullOrWhiteSpace(printer.ModelName))
                        throw new System.ArgumentException("Printer parameters informed (Manufacturer or ModelName) are null or empty.");

                    host360UnitOfWork.Printers.Add(printer);
                    host360UnitOfWork.Commit();
                    // Returning here skips the key update and the share merge, which apply only to
                    // an already stored printer.
                    return;

                }

                // Atualiza impressora caso sejam necessárias informações adicionais como Mac e Serial
                UpdatePrinter(printer, printerFound);
                // The share list must not be null, since foreach over a null list throws. This
                // runs after UpdatePrinter has committed, and it reloads the printer by ID.
                AddPrinterSharedNames(printer.Shares, printerFound);

            }

        }

        /// <summary>
        /// Blank keys are skipped, and the first match wins. Example: serial "X" has no match and
        /// MAC "M" matches, so the MAC match is returned and the address name is never queried.
        /// Returns null when no non-blank key matches, and throws only when all three keys are
        /// blank.
        /// </summary>
        public Printer GetPrinter(string serialNumber, string macAddress, string addressName)
        {

            if (string.IsNullOrWhiteSpace(serialNumber) && string.IsNullOrWhiteSpace(macAddress) && string.IsNullOrWhiteSpace(addressName))
                throw new System.ArgumentException("Printer key parameters informed (serial number, macAddress, addressName) are null or empty.");

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {

                Printer printerFound = null;
                if (!string.IsNullOrWhiteSpace(serialNumber))
                {
                    printerFound = host360UnitOfWork.Printers.RetrieveBySerialNumber(serialNumber);
                }

                if (printerFound == null && !string.IsNullOrWhiteSpace(macAddress))
                {
                    printerFound = host360UnitOfWork.Printers.RetrieveByMacAddress(macAddress);
                }

                if (printerFound == null && !string.IsNullOrWhiteSpace(addressName))
                {
                    return host360UnitOfWork.Printers.RetrieveByAddressName(addressName);
                }

                return printerFound;

            }

        }

        /// <summary>
        /// The share name is passed to the repository as given, with no blank check.
        /// </summary>
        public Printer GetPrinterBySharedName(string sharedName)
        {

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return host360UnitOfWork.Printers.RetrieveBySharedName(sharedName);
            }

        }

        /// <summary>
        /// Fills only key fields that are blank on the stored printer, so a different non-blank
        /// incoming value never overwrites. Example: stored serial "A" and incoming serial "B"
        /// leaves "A" in place.
        /// </summary>
        private void UpdatePrinter(Printer printer, Printer printerFound)
        {

            bool hasChanged = false;

            if (string.IsNullOrWhiteSpace(printerFound.SerialNumber) && !string.IsNullOrWhiteSpace(printer.SerialNumber))
            {
                printerFound.SerialNumber = printer.SerialNumber;
                hasChanged = true;
            }

            if (string.IsNullOrWhiteSpace(printerFound.MacAddress) && !string.IsNullOrWhiteSpace(printer.MacAddress))
            {
                printerFound.MacAddress = printer.MacAddress;
                hasChanged = true;
            }

            if (string.IsNullOrWhiteSpace(printerFound.AddressName) && !string.IsNullOrWhiteSpace(printer.AddressName))
            {
                printerFound.AddressName = printer.AddressName;
                hasChanged = true;
            }

            // Skips opening a unit of work when no field was filled in.
            if (hasChanged)
            {
                using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    host360UnitOfWork.Printers.Update(printerFound);
                    host360UnitOfWork.Commit();
                }
            }

        }

        /// <summary>
        /// Share names are compared with an invariant-culture, case-insensitive match against the
        /// stored printer's shares, so "Office" and "OFFICE" count as one share. Entries inside the
        /// incoming list are not compared with each other, so a name repeated there is added once
        /// per occurrence.
        /// </summary>
        private void AddPrinterSharedNames(System.Collections.Generic.List<PrinterSharedName> shares, Printer printerFound)
        {

            var sharesToAdd = new System.Collections.Generic.List<JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterSharedName>();

            foreach (JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterSharedName share in shares)
            {
                if (!printerFound.Shares.Exists(ps => ps.SharedName.Equals(share.SharedName, System.StringComparison.InvariantCultureIgnoreCase)))
                {
                    sharesToAdd.Add(share);
                }
            }

            if (sharesToAdd.Count > 0)
            {
                using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    // The printer is reloaded inside this unit of work instead of using
                    // printerFound, and each new share is pointed at this instance before being
                    // added, so the shares and the updated printer are the same loaded object.
                    Printer printer = host360UnitOfWork.Printers.Retrieve(printerFound.PrinterID);
                    foreach (PrinterSharedName share in sharesToAdd)
                    {
                        share.Printer = printer;
                        printer.Shares.Add(share);
                    }
                    host360UnitOfWork.Printers.Update(printer);
                    host360UnitOfWork.Commit();
                }
            }

        }

    }

}
