using System.Linq.Expressions;
using JalvaTec.Core.Globalization;
using Newtonsoft.Json;

namespace tormeTro.Host.ContractManager.Business
{
    /// <summary>
    /// Representa uma impressora em uma entidade de contrato.
    /// </summary>
    public class Printer
    {
        #region Properties

        /// <summary>
        /// Hash da classe.
        /// </summary>
        /// <returns>Hash.</returns>
        public override int GetHashCode()
        {
            // The hash is the ID alone, matching Equals, so two printers with the same ID always
            // share a hash even if every other field differs.
            return ID;
        }

        /// <summary>
        /// Identificador único da impressora.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Nome da impressora.
        /// </summary>
        public string PrinterName { get; set; }

        /// <summary>
        /// Número de série da impressora.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Endereço Ethernet da impressora.
        /// </summary>
        public string NetworkAddress { get; set; }

        /// <summary>
        /// Endereço MAC da impressora.
        /// </summary>
        public string MACAddress { get; set; }

        /// <summary>
        /// Servidor da impressora.
        /// </summary>
        public int ServerID { get; set; }

        /// <summary>
        /// Nome do servidor da impressora.
        /// </summary>
        [JsonIgnore]
        public string ServerName { get; set; }

        #endregion Properties


        #region Constructor

        /// <summary>
        /// Cria instância da classe Printer.
        /// </summary>
        public Printer()
        {
            // -1 marks a printer that has no ID yet; AddPrinterToPrintersList assigns a new one
            // only when it still sees -1.
            this.ID = -1;
            // Empty strings rather than null let the matching code call Trim, ToUpper and Equals
            // on these fields without a null check.
            this.PrinterName = string.Empty;
            this.SerialNumber = string.Empty;
            this.NetworkAddress = string.Empty;
            this.MACAddress = string.Empty;
            // -1 marks a printer that belongs to no enterprise; RemovePrinterRelation resets
            // ServerID to this value.
            this.ServerID = -1;
            this.ServerName = string.Empty;
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // ServerName is JsonIgnore, so after a load this is empty until LoadContracts or an
            // import fills it.
            return this.NetworkAddress + " " + this.ServerName;
        }

        public override bool Equals(object obj)
        {
            // Equality is by ID only, so the Find calls that use Equals return the first printer
            // sharing that ID.
            return Equals((Printer)obj);
        }

        private bool Equals(Printer other)
        {
            return this.ID == other.ID;
        }

        #endregion
    }
}
