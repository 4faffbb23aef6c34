/*
 * Searches one IPv4 range for printers. The walk queues one ping-then-SNMP check per address on a
 * SmartThreadPool limited to the given concurrency. Each check raises FoundHostEvent, on a pool
 * thread, for every community under which the host answers a GetNext inside the tree starting at
 * "1.3.6.1.2.1.43". Start runs the whole walk on the calling thread. Cancel, called from another
 * thread, takes the same lock the walk takes per address and clears the pool, which stops the
 * walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amib.Threading;
using System.Threading;
using System.Diagnostics;
using JalvaTec.Core.Net;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business
{
    internal class RangeIPSearch
    {
        private IPRange _iPRange;
        private SmartThreadPool _smartThreadPool;
        private readonly object _smartThreadPoolLock = new object();
        private int _concurrency;
        /// <summary>
        /// Results of queued checks; the walk prunes finished ones only while memory is high, and
        /// waits on all of them at the end.
        /// </summary>
        private List<IWaitableResult> _resultsList;

        private bool _isRunning;
        private string[] _communities;

        public RangeIPSearch(IPRange iPRange, string[] communities, int concurrency)
        {
            _concurrency = concurrency;
            _communities = communities;
            _iPRange = iPRange;
        }
 
        public delegate void FindHost(string ip, string snmpCommunity);
        public event FindHost FoundHostEvent;

        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
        }

        public void Start()
        {
            // Set to false here and to true by Execute, so IsRunning is true only while the walk
            // runs.
            _isRunning = false;

            _smartThreadPool = new SmartThreadPool();
            _smartThreadPool.Concurrency = _concurrency;

            _resultsList = new List<IWaitableResult>();
            Execute();
        }

        public void Cancel()
        {
            if (_isRunning)
            {
                // Taken so the pool is not cleared while the walk is queuing an address; the walk
                // then sees a null pool and breaks.
                lock (_smartThreadPoolLock)
                {
                    if (_smartThreadPool != null)
                    {
                        _smartThreadPool.Shutdown();
                        
                        if (_smartThreadPool != null)
                        {
                            _smartThreadPool.Dispose();
                        }
                        
                        _smartThreadPool = null;
                        GC.Collect();
                    }
                }
            }
            _isRunning = false;
        }

        /// <summary>
        /// Walks from InitialIP and stops once FinalIP itself has been queued (at once when InitialIP
        /// equals FinalIP); an InitialIP that lies past FinalIP never stops the walk.
        /// </summary>
        private void Execute()
        {
            string ip = _iPRange.InitialIP;
            // The working set at the start is the baseline for throttling: addresses are queued
            // only while the process has grown by less than 64,000,000 bytes.
            long workingSet = Process.GetCurrentProcess().WorkingSet64;
            _isRunning = true;

            do
            {
                lock (_smartThreadPoolLock)
                {
                    if (!_isRunning || _smartThreadPool == null)
                    {
                        break;
                    }

                    if (Process.GetCurrentProcess().WorkingSet64 < (workingSet + 64000000))
                    {
                        IWorkItemResult wItemRes = _smartThreadPool.QueueWorkItem(new Action<string>(VerifyHostIsAlive), ip);
                        _resultsList.Add(wItemRes);
                        ip = ServerDiscoveryUtils.GetNextIp(ip);
                    }
                    else
                    {
                        // Over the limit, the walk pauses 100 ms, drops completed results from the
                        // list and forces a collection before trying the same address again; ip
                        // does not advance on this branch.
                        Thread.CurrentThread.Join(100);
                        for (int i = 0; i < _resultsList.Count; i++)
                        {
                            if (!_isRunning || _smartThreadPool == null)
                            {
                                break;
                            }

                            if (_resultsList[i].GetWorkItemResult().IsCompleted)
                            {
                                _resultsList.Remove(_resultsList[i].GetWorkItemResult());
                                i--;
                            }
                        }
                        GC.Collect();
                    }
                }

                
            } while (ip != ServerDiscoveryUtils.GetNextIp(_iPRange.FinalIP) && _smartThreadPool != null);

            // Waits for the checks still in the list, so Start returns only after them.
            SmartThreadPool.WaitAll(_resultsList.ToArray());
            // Cancel may already have shut the pool down and cleared it.
            lock (_smartThreadPoolLock)
            {
                if (_smartThreadPool != null) _smartThreadPool.Shutdown();
                _smartThreadPool = null;
            }
            _isRunning = false;
        }

        /// <summary>
        /// Hosts that do not answer ping are never queried over SNMP.
        /// </summary>
        private void VerifyHostIsAlive(string ip)
        {
            if (NetworkTools.DoPing(ip))
            {
                VerifyHostIsPrinter(ip);
            }
        }

        private void VerifyHostIsPrinter(string ip)
        {
            foreach (string community in _communities)
            {
                string oid = ".1.3.6.1.2.1.43";
                string startOidRead = "1.3.6.1.2.1.43";
                bool findSnmpHost = false;

                try
                {
                    // The oid is passed by ref and comes back as the OID that followed; the host
                    // counts as found only if that OID still contains the starting prefix, which
                    // is written without the leading dot.
                    if (SnmpManager.GetNextResponse(ref oid, ip, community) != null
                        && oid.Contains(startOidRead))
                    {
                        findSnmpHost = true;
                    }
                }
                catch
                {
                    // ignora mensagens mal formadas
                    continue;
                }

                // Raised once per answering community, so a host reachable with two communities is
                // reported twice.
                if (findSnmpHost)
                    FoundHostEvent(ip, community);
            }
        }
    }
}
