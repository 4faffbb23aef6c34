using System;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    /// <summary>
    /// Represents the shared name of a given printer.
    /// </summary>
    public class PrinterSharedName
    {
        /// <summary>
        /// Holds the value of the object that represents the printer
        /// of this shared name.
        /// </summary>
        private Printer _printer;

        /// <summary>
        /// Gets or sets the id of the printer shared name.
        /// </summary>
        public int PrinterSharedNameID { get; set; }

        /// <summary>
        /// Gets or sets the name of print queue from shared printer.
        /// </summary>
        public string SharedName { get; set; }

        /// <summary>
        /// Gets or sets the id of the printer.
        /// </summary>
        public int? PrinterID { get; set; }

        /// <summary>
        /// Gets or sets the printer instance.
        /// </summary>
        public Printer Printer
        {
            // The setter rejects null, so a shared name can never be detached by setting null. A
            // newly constructed shared name still starts with no printer.
            get
            {
                return this._printer;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Printer cannot be null!");
                }

                // PrinterID is taken from the printer at assignment time and is not updated when
                // the printer's PrinterID changes later.
                this.PrinterID = value.PrinterID;

                this._printer = value;
            }
        }
    }
}
