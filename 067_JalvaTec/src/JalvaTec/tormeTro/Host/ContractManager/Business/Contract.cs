/*
 * Groups one enterprise with its printers under an ID. Manager and EndpointManager build one
 * contract per stored enterprise, numbering them from 1.
 */
using System.Collections.Generic;
using tormeTro.Host.ContractManager.Business;

namespace JalvaTec.tormeTro.Host.ContractManager.Business
{
    public class Contract
    {
        private int _id;
        private Enterprise _server;
        private List<Printer> _printers;

        public Enterprise Enterprise
        {
            get { return _server; }
            set { _server = value; }
        }

        public List<Printer> Printers
        {
            get { return _printers; }
            set { _printers = value; }
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Defaults avoid nulls: an empty enterprise, an empty printer list, and ID -1 until a
        /// builder numbers the contract.
        /// </summary>
        public Contract()
        {
            this.Enterprise = new Enterprise();
            this.Printers = new List<Printer>();
            this.ID = -1;
        }
    }
}
