/*
 * Holds an IP address and mask together with a database id, and reads or writes them through a new
 * IpsBroadcastDB on each call. An instance is stored once by Save while its ID is 0; there is no
 * update path.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Business
{
    public class IPBroadcast
    {
        private string _iPAddress;
        private string _mask;
        private int _id;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string IPAddress
        {
            get { return _iPAddress; }
            set { _iPAddress = value; }
        }

        public string Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        public IPBroadcast()
        {
            this._id = 0;
        }

        /// <summary>
        /// The database assigns the ID on insert; calling Save again on a stored instance throws
        /// NotSupportedException instead of updating.
        /// </summary>
        public void Save()
        {
            if (this._id == 0)
            {
                IpsBroadcastDB ipsBroadcastDB = new IpsBroadcastDB();
                this._id = ipsBroadcastDB.Insert(this);
            }
            else
                throw new NotSupportedException();
        }

        public void Remove()
        {
            IpsBroadcastDB ipsBroadcastDB = new IpsBroadcastDB();
            ipsBroadcastDB.Delete(this._id);
        }

        public static List<IPBroadcast> GetIpsBroadcastList()
        {
            IpsBroadcastDB ipsBroadcastDB = new IpsBroadcastDB();
            return ipsBroadcastDB.RetrieveAll();
        }

        /// <summary>
        /// Looks up by address alone; the mask is not part of the query.
        /// </summary>
        public static IPBroadcast GetIPBroadcast(string ipaddress)
        {
            IpsBroadcastDB ipsBroadcastDB = new IpsBroadcastDB();
            return ipsBroadcastDB.Retrieve(ipaddress);
        }

        /// <summary>
        /// Deletes every broadcast entry, not just one.
        /// </summary>
        public static void RemoveAll()
        {
            IpsBroadcastDB ipsBroadcastDB = new IpsBroadcastDB();
            ipsBroadcastDB.Delete();
        }
    }
}
