using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    /// <summary>
    /// Represents a printer with access to the tormeTro.Host Service instance.
    /// </summary>
    public class Printer
    {
        /// <summary>
        /// Holds the value of the object that represents the Print Cost Group that this printer is linked.
        /// </summary>
        private PrinterCostGroup _costGroup;

        /// <summary>
        /// Gets or sets the id of the printer at the database.
        /// </summary>
        public int PrinterID { get; set; }

        /// <summary>
        /// Gets or sets the unique id shared between 360 and DC for this printer.
        /// </summary>
        public int PrimaryKeyDC { get; set; }

        /// <summary>
        /// Gets or sets the serial number of this printer.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the path as printer name of this printer.
        /// </summary>
        public string PrinterName { get; set; }

        /// <summary>
        /// Gets or sets the mac address associated with this printer.
        /// </summary>
        public string MacAddress { get; set; }

        /// <summary>
        /// Gets or sets the port address assigned to print jobs generated
        /// on this printer.
        /// </summary>
        public string AddressName { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer reference associated with this printer.
        /// </summary>
        /// <example>
        /// "Lexmark"
        /// </example>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the name of the printer model .
        /// </summary>
        /// <example>
        /// "Lexmark XS 652"
        /// </example>
        public string ModelName { get; set; }

        /// <summary>
        /// Gets or sets the address port name of this printer.
        /// </summary>
        public string AddressPort { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether or not
        /// this is a usb printer.
        /// </summary>
        public bool IsUsb { get; set; }

        /// <summary>
        /// Gets or sets the list of shared print queue names
        /// of this printer.
        /// </summary>
        public List<PrinterSharedName> Shares { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether or not this
        /// printer has a print accounting enabled;
        /// </summary>
        public bool AccountingEnabled { get; set; }

        /// <summary>
        /// Gets or sets the object that represents the costGroup that this printer is linked.
        /// </summary>
        public PrinterCostGroup CostGroup
        {
            // This returns the stored reference. CostGroupID is kept in step only when this setter
            // is used.
            get
            {
                return _costGroup;
            }
            set
            {
                // The reference is stored first, and then CostGroupID is derived from it. Null
                // clears the ID.
                _costGroup = value;
                if (_costGroup == null)
                {
                    this.CostGroupID = null;
                }
                else
                {
                    // The ID is copied at assignment time. A group saved later, with a new ID,
                    // must be assigned again to update it.
                    this.CostGroupID = _costGroup.PrinterCostGroupID;
                }
            }
        }

        /// <summary>
        /// Gets or sets the int value that identifies the Print Cost Group that this printer is linked.
        /// CostGroupID can be null when the member is linked to a pattern (all printers not already declared
        /// in one cost group).
        /// </summary>
        public int? CostGroupID { get; set; }

        /// <summary>
        /// Set the value that indicates the color printing behavior that will be forced.
        /// Default should be 'NotSet'.
        /// </summary>
        public ForceColorConfiguration ForceColorConfiguration { get; set; }

        /// <summary>
        /// Default constructor for a printer.
        /// </summary>
        public Printer()
        {
            // Shares starts as an empty list, so CopySharedNames and callers can add to it without
            // a null check.
            Shares = new List<PrinterSharedName>();
            // New printers have accounting turned on until it is switched off explicitly.
            AccountingEnabled = true;
        }

        /// <summary>
        /// Copies all the properties of current Printer instance
        /// to a Target instance.
        /// </summary>
        /// <param name="printerToCopy">
        /// A printer that represents the copy target.
        /// </param>
        public virtual void CopyTo(Printer printerToCopy)
        {
            // This throws when the target is null or is the same object as this printer.
            this.ValidateCopyToArguments(printerToCopy);

            // The identifying strings below are copied only when the source has a non-blank value.
            // A blank value in the source never erases a value the target already holds.
            if (!string.IsNullOrWhiteSpace(this.AddressName))
            {
                printerToCopy.AddressName = this.AddressName;
            }

            if (!string.IsNullOrWhiteSpace(this.SerialNumber))
            {
                printerToCopy.SerialNumber = this.SerialNumber;

            }

            if (!string.IsNullOrWhiteSpace(this.MacAddress))
            {
                printerToCopy.MacAddress = this.MacAddress;
            }

            if (!string.IsNullOrWhiteSpace(this.ModelName))
            {
                printerToCopy.ModelName = this.ModelName;
            }

            if (!string.IsNullOrWhiteSpace(this.Manufacturer))
            {
                printerToCopy.Manufacturer = this.Manufacturer;
            }

            // The fields from here on are copied unconditionally, and null or blank values
            // overwrite the target.
            printerToCopy.AccountingEnabled = this.AccountingEnabled;

            printerToCopy.AddressPort = this.AddressPort;

            printerToCopy.IsUsb = this.IsUsb;

            // PrinterID and Shares are not copied, so the target keeps its own identity and list
            // of shares.
            printerToCopy.PrimaryKeyDC = this.PrimaryKeyDC;

            printerToCopy.PrinterName = this.PrinterName;

            printerToCopy.ForceColorConfiguration = this.ForceColorConfiguration;

            // The cost group reference is shared with the target, and the setter also updates the
            // target's CostGroupID.
            printerToCopy.CostGroup = this.CostGroup;
        }

        /// <summary>
        /// Copies all printer's shared names with a copy target reference.
        /// </summary>
        /// <param name="sharedNamesToCopyFrom">
        /// A List of shared names to copy from.
        /// </param>
        public void CopySharedNames(List<PrinterSharedName> sharedNamesToCopyFrom)
        {
            // The items are moved, not cloned. Each item is re-pointed at this printer and
            // appended, so any existing entries stay and repeated calls add duplicates. A null
            // list throws.
            foreach (var item in sharedNamesToCopyFrom)
            {
                // The Printer setter also sets item.PrinterID to this printer's PrinterID.
                item.Printer = this;

                this.Shares.Add(item);
            }
        }    

        /// <summary>
        /// Checks whether two Printer instances have equal values
        /// or not.
        /// </summary>
        /// <param name="printer">
        /// An instance of printer to compare to.
        /// </param>
        /// <returns>
        /// True if the values of all properties are equal,
        /// otherwise, false.
        /// </returns>
        public virtual bool IsEqual(Printer printer)
        {
            // Null returns false, and a different runtime type returns false. The string fields
            // are compared ignoring case.
            return
                printer != null &&
                this.PrinterTypeIsEqual(printer.GetType()) &&
                this.SerialNumberIsEqual(printer.SerialNumber) &&
                this.PrimaryKeyDCIsEqual(printer.PrimaryKeyDC) &&
                this.PrinterNameIsEqual(printer.PrinterName) &&
                this.MacAddressIsEqual(printer.MacAddress) &&
                this.AddressNameIsEqual(printer.AddressName) &&
                this.ModelNameIsEqual(printer.ModelName) &&
                this.ManufacturerIsEqual(printer.Manufacturer) &&
                this.AddressPortIsEqual(printer.AddressPort) &&
                this.IsUsb == printer.IsUsb &&
                this.AccountingEnabled == printer.AccountingEnabled &&
                this.ForceColorConfiguration == printer.ForceColorConfiguration &&
                this.CostGroupID == printer.CostGroupID;

        }

        /// <summary>
        /// Checks whether or not this printer has enough data,
        /// that is, if at least ModelName, Manufacturer, and 
        /// an identifying id is present in any given moment.
        /// </summary>
        /// <returns>
        /// True if this printer has enough data to form a valid
        /// record of printer, otherwise false.
        /// </returns>
        public bool IsValid()
        {
            // ModelName and Manufacturer are both required, and at least one identifier is also
            // required. For example, a model and manufacturer with only a MAC address is valid,
            // while a model and serial number with no manufacturer is not.
            return (!string.IsNullOrWhiteSpace(this.ModelName)) &&
                (!string.IsNullOrWhiteSpace(this.Manufacturer)) &&
                (!string.IsNullOrWhiteSpace(this.SerialNumber) ||
                !string.IsNullOrWhiteSpace(this.MacAddress) ||
                !string.IsNullOrWhiteSpace(this.AddressName));
        }

        /// <summary>
        /// Validates copy target of CopyTo operations.
        /// </summary>
        /// <param name="printerToCopy">
        /// An instance of copy target to check.
        /// </param>
        private void ValidateCopyToArguments(Printer printerToCopy)
        {
            // Equals is not overridden in the shown code, so this is a reference check that only
            // stops copying a printer onto itself.
            if (printerToCopy == null || printerToCopy.Equals(this))
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Compares if model type and for the printer and
        /// another instance
        /// </summary>
        /// <param name="modelName">
        /// the name of the model to compare to.
        /// </param>
        /// <returns>
        /// True if the model names are equal, otherwise
        /// false.
        /// </returns>
        private bool ModelNameIsEqual(string modelName)
        {
            return string.Equals(this.ModelName, modelName, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Compares the manufacturer name of a Printer instance and another
        /// manufacturer name.
        /// </summary>
        /// <param name="manufacturer">
        /// A printer to compare the manufacturer name to.
        /// </param>
        /// <returns>
        /// True if the manufacuter names are equal, otherwise
        /// false.
        /// </returns>
        private bool ManufacturerIsEqual(string manufacturer)
        {
            return string.Equals(this.Manufacturer, manufacturer, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Compares if printer tipes are equal.
        /// </summary>
        /// <param name="printerType">
        /// The type to compare to.
        /// </param>
        /// <returns>
        /// True if the printer types are equal,
        /// otherwise false.
        /// </returns>
        private bool PrinterTypeIsEqual(Type printerType)
        {
            // The types must match exactly, so a Printer never equals a ConsolidatedPrinter.
            return this.GetType().Equals(printerType);
        }

        /// <summary>
        /// Compares PrimaryKeyDC keys between an 
        /// instance of Printer and a printerPrimaryKeyDC.
        /// </summary>
        /// <param name="printerPrimaryKeyDC">
        /// The primary key to use for comparison.
        /// </param>
        /// <returns>
        /// True if the primary keys are equal,
        /// otherwise false.
        /// </returns>
        private bool PrimaryKeyDCIsEqual(int printerPrimaryKeyDC)
        {
            return this.PrimaryKeyDC == printerPrimaryKeyDC;
        }

        /// <summary>
        /// Compares the printer name of this instance
        /// with another printer name.
        /// </summary>
        /// <param name="nameToCompare">
        /// Name of the printer to compare to.
        /// </param>
        /// <returns>
        /// true if printer names are equal, otherwise false.
        /// </returns>
        private bool PrinterNameIsEqual(string nameToCompare)
        {
            return string.Equals(this.PrinterName, nameToCompare, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Compares strings between SerialNumber between this
        /// instance and another instance of printer.
        /// </summary>
        /// <param name="serialToCompare">
        /// the serial number to compare to.
        /// </param>
        /// <returns>
        /// true if serial numbers are equal, otherwise false.
        /// </returns>
        private bool SerialNumberIsEqual(string serialToCompare)
        {
            return string.Equals(this.SerialNumber, serialToCompare, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Compares Mac Addresses between one instance
        /// of Printer and another mac address.
        /// </summary>
        /// <param name="macToCompare">
        /// The mac address to use for comparison.
        /// </param>
        /// <returns>
        /// True if the mac addresses are equals,
        /// otherwise false.
        /// </returns>
        private bool MacAddressIsEqual(string macToCompare)
        {
            return string.Equals(this.MacAddress, macToCompare, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Compares if address of an instance of printer with
        /// other address name.
        /// </summary>
        /// <param name="addressNameToCompare">
        /// Address name to compare with another instance of an address name.
        /// </param>
        /// <returns>
        /// true if both addresses are equals, otherwise false.
        /// </returns>
        private bool AddressNameIsEqual(string addressNameToCompare)
        {
            return string.Equals(this.AddressName, addressNameToCompare, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Compares if address port of an instance of printer with
        /// other address port.
        /// </summary>
        /// <param name="addressPortToCompare">
        /// Address post to compare with another instance of an address port.
        /// </param>
        /// <returns>
        /// true if both addresses ports are equals, otherwise false.
        /// </returns>
        private bool AddressPortIsEqual(string addressPortToCompare)
        {
            return string.Equals(this.AddressPort, addressPortToCompare, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
