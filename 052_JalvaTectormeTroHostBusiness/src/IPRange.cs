/*
 * Holds a range of IP addresses, given as an initial and a final address plus a mask, together
 * with a database id. Ranges are stored, found or deleted through a new IpsRangesDB on each call.
 * A range is written once by Save while its ID is 0.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Business
{
    public class IPRange
    {
        private int _id;
        private string _initialIp;
        private string _finalIp;
        private string _mask;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string InitialIP
        {
            get { return _initialIp; }
            set { _initialIp = value; }
        }

        public string FinalIP
        {
            get { return _finalIp; }
            set { _finalIp = value; }
        }

        public string Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        /// <summary>
        /// The text fields start empty rather than null, and ID 0 marks the range as not yet
        /// stored.
        /// </summary>
        public IPRange()
        {
            this._id = 0;
            this.FinalIP = string.Empty;
            this.InitialIP = string.Empty;
            this.Mask = string.Empty;
        }

        /// <summary>
        /// Insert returns the new ID; a second Save on the same instance throws
        /// NotSupportedException.
        /// </summary>
        public void Save()
        {
            if (this._id == 0)
            {
                IpsRangesDB ipsRangesDB = new IpsRangesDB();
                this._id = ipsRangesDB.Insert(this);
            }
            else
                throw new NotSupportedException();
        }

        public void Remove()
        {
            IpsRangesDB ipsRangesDB = new IpsRangesDB();
            ipsRangesDB.Delete(this._id);
        }

        public static List<IPRange> GetIpsRangeList()
        {
            IpsRangesDB ipsRangesDB = new IpsRangesDB();
            return ipsRangesDB.RetrieveAll();
        }

        /// <summary>
        /// All three values go to the lookup; note that the argument order puts the mask first.
        /// </summary>
        public static IPRange GetIPRange(string mask, string ipInitial, string ipFinal)
        {
            IpsRangesDB ipsRangesDB = new IpsRangesDB();
            return ipsRangesDB.Retrieve(mask, ipInitial, ipFinal);
        }

        /// <summary>
        /// Removes every stored range.
        /// </summary>
        public static void RemoveAll()
        {
            IpsRangesDB ipsRangesDB = new IpsRangesDB();
            ipsRangesDB.Delete();
        }
    }
}
