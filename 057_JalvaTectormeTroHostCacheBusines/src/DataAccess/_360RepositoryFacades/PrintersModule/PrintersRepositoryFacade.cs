/*
 * Implements the legacy printer device repository over 360 printers. Each lookup creates a unit of
 * work from a factory taken from the IoC container at construction. It then fetches a Printer by
 * key, MAC address, serial number, or address and port. Address-and-port lookups can return
 * several printers. In those, the first printer is taken, or the first whose model, MAC address or
 * serial number matches with invariant-culture, case-insensitive comparison. A found printer is
 * converted with AsLegacyPrinterDevice, and the result is null when nothing matches.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

#endregion

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule
{
    public class PrintersRepositoryFacade : IRepositorioPrinterDevice
    {
        #region Private Members

        /// <summary>
        /// Shared by every lookup, each of which calls Create for a separate unit of work.
        /// </summary>
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        #endregion

        #region Ctor

        public PrintersRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        #endregion

        #region Methods

        public PrinterDevice Retrieve( int id )
        {
            PrinterDevice printerDevice = null;

            // Null for an unknown primary key.
            Printer printer = _host360UnitOfWorkFactory.Create().Printers.RetrieveByPrimaryKeyDC( id );

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }

        public PrinterDevice RetrieveByAddress( string address, string addressPort )
        {
            PrinterDevice printerDevice = null;

            // Several printers can share an address and port. The first one in the order the
            // repository returns is taken, and an empty result gives null.
            Printer printer =
                _host360UnitOfWorkFactory.Create().Printers.RetrieveByAddressNameAndAddressPort( address, addressPort ).
                    FirstOrDefault();

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }

        public PrinterDevice RetrieveByAddressAndMacAddress( string address, string addressPort, string macAddress )
        {
            PrinterDevice printerDevice = null;

            // Only printers at the given address and port are considered. For example, "AA-BB-CC"
            // matches a stored "aa-bb-cc", and a null macAddress argument matches nothing because
            // string.Equals returns false for null.
            Printer printer =
                _host360UnitOfWorkFactory.Create().Printers.RetrieveByAddressNameAndAddressPort( address, addressPort ).
                    FirstOrDefault(
                        p => p.MacAddress.Equals( macAddress, StringComparison.InvariantCultureIgnoreCase ) );

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }

        public PrinterDevice RetrieveByAddressAndModel( string address, string addressPort, string model )
        {
            PrinterDevice printerDevice = null;

            // Same narrowing as the MAC variant, but the printer's ModelName is compared with the
            // model argument, ignoring case.
            Printer printer =
                _host360UnitOfWorkFactory.Create().Printers.RetrieveByAddressNameAndAddressPort( address, addressPort ).
                    FirstOrDefault(
                        p => p.ModelName.Equals( model, StringComparison.InvariantCultureIgnoreCase ) );

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }

        public PrinterDevice RetrieveByAddressAndSerialNumber( string address, string addressPort, string serialNumber )
        {
            PrinterDevice printerDevice = null;

            // Same narrowing as the MAC variant, but the printer's SerialNumber is compared,
            // ignoring case.
            Printer printer =
                _host360UnitOfWorkFactory.Create().Printers.RetrieveByAddressNameAndAddressPort( address, addressPort ).
                    FirstOrDefault(
                        p => p.SerialNumber.Equals( serialNumber, StringComparison.InvariantCultureIgnoreCase ) );

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }

        public PrinterDevice RetrieveByAddressModelAndMacAddress( string address, string addressPort, string model,
                                                                 string macAddress )
        {
            PrinterDevice printerDevice = null;

            // Both conditions must hold for the same printer. A printer with the right model but a
            // different MAC address is skipped, and the search continues.
            Printer printer =
                _host360UnitOfWorkFactory.Create().Printers.RetrieveByAddressNameAndAddressPort( address, addressPort ).
                    FirstOrDefault(
                        p => p.ModelName.Equals( model, StringComparison.InvariantCultureIgnoreCase ) &&
                             p.MacAddress.Equals( macAddress, StringComparison.InvariantCultureIgnoreCase ) );

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }

        public PrinterDevice RetrieveByAddressModelAndSerialNumber( string address, string addressPort, string model,
                                                                   string serialNumber )
        {
            PrinterDevice printerDevice = null;

            // As above, but model and serial number must both match on one printer.
            Printer printer =
                _host360UnitOfWorkFactory.Create().Printers.RetrieveByAddressNameAndAddressPort( address, addressPort ).
                    FirstOrDefault(
                        p => p.ModelName.Equals( model, StringComparison.InvariantCultureIgnoreCase ) &&
                             p.SerialNumber.Equals( serialNumber, StringComparison.InvariantCultureIgnoreCase ) );

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }

        public PrinterDevice RetrieveByMacAddress( string macAddress )
        {
            PrinterDevice printerDevice = null;

            // Matching is done entirely by the repository. This method only converts the result or
            // returns null.
            Printer printer = _host360UnitOfWorkFactory.Create().Printers.RetrieveByMacAddress( macAddress );

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }
        public PrinterDevice RetrieveByMacAddressAndSerialNumber( string macAddress, string serialNumber )
        {
            PrinterDevice printerDevice = null;
            // Both values are handed to the repository together, so the repository decides how MAC
            // address and serial number combine.
            Printer printer =
            _host360UnitOfWorkFactory.Create().Printers.RetrieveByMacAddressAndSerialNumber( macAddress, serialNumber );

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }

        public PrinterDevice RetrieveBySerialNumber( string serialNumber )
        {
            // Unlike the other lookups, the printer is fetched before the result variable is
            // declared. The outcome is the same: null when nothing matches.
            Printer printer = _host360UnitOfWorkFactory.Create().Printers.RetrieveBySerialNumber( serialNumber );

            PrinterDevice printerDevice = null;

            if (printer != null)
                printerDevice = printer.AsLegacyPrinterDevice();

            return printerDevice;
        }

        public List<PrinterDevice> RetrieveAll()
        {
            // Converts every printer through AsLegacyPrinterDevices.
            return _host360UnitOfWorkFactory.Create().Printers.RetrieveAll().AsLegacyPrinterDevices();
        }

        public int Insert( PrinterDevice obj )
        {
            throw new NotImplementedException();
        }

        public PrinterDevice RetrievePrinterDevice( int id )
        {
            throw new NotImplementedException();
        }

        public void Update( PrinterDevice obj )
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
