/*
 * Exposes the host names of the remote services as static properties, each backed by a named
 * parameter read and written through ParametersDB. Most getters read their key, and when Retrieve
 * returns null they insert a built-in default host and return it, so the first read stores that
 * default. Setters insert the key when Retrieve finds nothing and update it otherwise. Several
 * hosts are derived from NPL_JalvaTec_Server, which selects a regional variant, and
 * QuotasApi_JalvaTec_Server is recomputed on each read without being stored. Each access creates a
 * new ParametersDB and queries it again, with no caching between calls.
 */
using System;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.ServerSettings
{
    public class URlsDatacenterJalvaTec
    {
        #region NPA - JalvaTec Service

        /// <summary>
        /// On the first read with no stored value, the default host is inserted and returned in the
        /// same call. Later reads return whatever is stored.
        /// </summary>
        public static string NPA_JalvaTec_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("NpaJalvaTecServer");

                if (serverName == null)
                {
                    pdb.Insert("NpaJalvaTecServer", "wsnpa.agentcloud.example");
                    serverName = "wsnpa.agentcloud.example";
                }

                return serverName;
            }
            // Retrieve decides between Insert and Update, so the key is written once whether or
            // not it already exists.
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("NpaJalvaTecServer") == null)
                {
                    pdb.Insert("NpaJalvaTecServer", value);
                }
                else
                {
                    pdb.Update("NpaJalvaTecServer", value);
                }
            }
        }

        #endregion

        #region NPL - JalvaTec Service

        /// <summary>
        /// The NSU, HostCloud and QuotasApi getters switch on this value. They recognise only the
        /// four hosts listed in those switches, and any other value falls to the global default.
        /// </summary>
        public static string NPL_JalvaTec_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("NplJalvaTecServer");

                if (serverName == null)
                {
                    pdb.Insert("NplJalvaTecServer", "wsnpl.agentcloud.example");
                    serverName = "wsnpl.agentcloud.example";
                }

                return serverName;
            }
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("NplJalvaTecServer") == null)
                {
                    pdb.Insert("NplJalvaTecServer", value);
                }
                else
                {
                    pdb.Update("NplJalvaTecServer", value);
                }
            }
        }

        #endregion

        #region NSL - JalvaTec Service

        public static string NSL_JalvaTec_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("NslJalvaTecServer");

                if (serverName == null)
                {
                    pdb.Insert("NslJalvaTecServer", "wsnsl.agentcloud.example");
                    serverName = "wsnsl.agentcloud.example";
                }

                return serverName;
            }
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("NslJalvaTecServer") == null)
                {
                    pdb.Insert("NslJalvaTecServer", value);
                }
                else
                {
                    pdb.Update("NslJalvaTecServer", value);
                }
            }
        }

        #endregion

        #region Control - JalvaTec Service

        /// <summary>
        /// The parameter key is spelled like the property name, unlike the NPA, NPL and NSL keys.
        /// </summary>
        public static string Control_JalvaTec_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("Control_JalvaTec_Server");

                if (serverName == null)
                {
                    pdb.Insert("Control_JalvaTec_Server", "wscontrol.agentcloud.example");
                    serverName = "wscontrol.agentcloud.example";
                }

                return serverName;
            }
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("Control_JalvaTec_Server") == null)
                {
                    pdb.Insert("Control_JalvaTec_Server", value);
                }
                else
                {
                    pdb.Update("Control_JalvaTec_Server", value);
                }
            }
        }

        #endregion

        #region MOBILE - JalvaTec Service

        public static string Mobile_JalvaTec_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("MobileJalvaTecServer");

                if (serverName == null)
                {
                    pdb.Insert("MobileJalvaTecServer", "wsmobile.agentcloud.example");
                    serverName = "wsmobile.agentcloud.example";
                }

                return serverName;
            }
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("MobileJalvaTecServer") == null)
                {
                    pdb.Insert("MobileJalvaTecServer", value);
                }
                else
                {
                    pdb.Update("MobileJalvaTecServer", value);
                }
            }
        }

        #endregion

        #region Host - JalvaTec Service

        /// <summary>
        /// This key is separate from HostCloud_JalvaTec_Server, which has its own key and a derived
        /// default.
        /// </summary>
        public static string Host_JalvaTec_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("HostJalvaTecServer");

                if (serverName == null)
                {
                    pdb.Insert("HostJalvaTecServer", "wshost.agentcloud.example");
                    serverName = "wshost.agentcloud.example";
                }

                return serverName;
            }
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("HostJalvaTecServer") == null)
                {
                    pdb.Insert("HostJalvaTecServer", value);
                }
                else
                {
                    pdb.Update("HostJalvaTecServer", value);
                }
            }
        }

        #endregion

        #region Host - TORRELIO Cloud

        /// <summary>
        /// Unlike the plain getters, the default here depends on NPL_JalvaTec_Server. A stored
        /// value is re-derived while it is missing or still equal to the global api host.
        /// </summary>
        public static string HostCloud_JalvaTec_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("HostCloudJalvaTecServer");

                // Trace: with no stored key and NPL holding the eu host, storedName is null and
                // serverName becomes the eu api host. Equals(null) is false, so the value is
                // written. With the global host stored and NPL global, nothing is written. Once a
                // regional host is stored, it no longer matches the global one, so it is returned
                // unchanged even if NPL later changes.
                if (serverName == null || serverName.Equals("api-agents.agentcloud.example"))
                {
                    string storedName = serverName;

                    switch (NPL_JalvaTec_Server)
                    {
                        case "wsnpl-eu.agentcloud.example":
                            serverName = "api-agents-eu.agentcloud.example";
                            break;

                        case "wsnpl-us.agentcloud.example":
                            serverName = "api-agents-us.agentcloud.example";
                            break;

                        case "wsnpl-br2.agentcloud.example":
                            serverName = "api-agents-br2.agentcloud.example";
                            break;

                        case "wsnpl.agentcloud.example":
                        default:
                            serverName = "api-agents.agentcloud.example";
                            break;
                    }

                    if (serverName.Equals(storedName) == false)
                    {
                        // Assigns through this property's own setter, which inserts or updates the
                        // key. The getter is not entered again.
                        HostCloud_JalvaTec_Server = serverName;
                    }
                }

                return serverName;
            }
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("HostCloudJalvaTecServer") == null)
                {
                    pdb.Insert("HostCloudJalvaTecServer", value);
                }
                else
                {
                    pdb.Update("HostCloudJalvaTecServer", value);
                }
            }
        }

        #endregion

        #region Hubs - SignalR

        /// <summary>
        /// The key is spelled like the property name, as with Control_JalvaTec_Server, and the
        /// default is seeded on the first read.
        /// </summary>
        public static string HubCloud_JalvaTec_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("HubCloud_JalvaTec_Server");

                if (serverName == null)
                {
                    pdb.Insert("HubCloud_JalvaTec_Server", "hubs.agentcloud.example");
                    serverName = "hubs.agentcloud.example";
                }

                return serverName;
            }
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("HubCloud_JalvaTec_Server") == null)
                {
                    pdb.Insert("HubCloud_JalvaTec_Server", value);
                }
                else
                {
                    pdb.Update("HubCloud_JalvaTec_Server", value);
                }
            }
        }

        #endregion

        #region NSU - JalvaTec Service

        /// <summary>
        /// The value is derived from NPL only while the key is missing, and it is then inserted
        /// once. After that, a change to NPL does not affect it, unlike HostCloud, which re-derives
        /// while holding the global default.
        /// </summary>
        public static string NSU_JalvaTec_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("NsuJalvaTecServer");

                if (serverName == null)
                {
                    // Reading NPL_JalvaTec_Server may itself seed the NPL key with its default.
                    switch (NPL_JalvaTec_Server)
                    {
                        case "wsnpl-eu.agentcloud.example":
                            serverName = "wsnsu-eu.agentcloud.example";
                            break;

                        case "wsnpl-us.agentcloud.example":
                            serverName = "wsnsu-us.agentcloud.example";
                            break;

                        case "wsnpl-br2.agentcloud.example":
                            serverName = "wsnsu-br2.agentcloud.example";
                            break;

                        case "wsnpl.agentcloud.example":
                        default:
                            serverName = "wsnsu.agentcloud.example";
                            break;
                    }

                    pdb.Insert("NsuJalvaTecServer", serverName);
                }

                return serverName;
            }
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("NsuJalvaTecServer") == null)
                {
                    pdb.Insert("NsuJalvaTecServer", value);
                }
                else
                {
                    pdb.Update("NsuJalvaTecServer", value);
                }
            }
        }

        #endregion

        #region QuotasApi - JalvaTec Service

        /// <summary>
        /// Read-only and backed by no parameter key, so it follows NPL on every read. Reading it
        /// can still seed NPL's default through that getter.
        /// </summary>
        public static string QuotasApi_JalvaTec_Server
        {
            get
            {
                switch (NPL_JalvaTec_Server)
                {
                    case "wsnpl-eu.agentcloud.example":
                        return "api-quotas-eu.agentcloud.example";

                    case "wsnpl-us.agentcloud.example":
                        return "api-quotas-us.agentcloud.example";

                    case "wsnpl-br2.agentcloud.example":
                        return "api-quotas-br2.agentcloud.example";

                    case "wsnpl.agentcloud.example":
                    default:
                        return "api-quotas.agentcloud.example";
                }
            }
        }

        #endregion

        #region SyncHost - JalvaTec Service

        /// <summary>
        /// Unlike the other keys, an empty or whitespace value counts as missing here. In that case
        /// the getter seeds the default, and the setter takes the Insert branch instead of Update.
        /// </summary>
        public static string SyncHost_TORRELIO_Server
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string serverName = pdb.Retrieve("SyncHostTORRELIOServer");

                if (string.IsNullOrWhiteSpace(serverName))
                {
                    pdb.Insert("SyncHostTORRELIOServer", "sync-host.agentcloud.example");
                    serverName = "sync-host.agentcloud.example";
                }

                return serverName;
            }
            set
            {
                ParametersDB pdb = new ParametersDB();

                if (string.IsNullOrWhiteSpace(pdb.Retrieve("SyncHostTORRELIOServer")))
                {
                    pdb.Insert("SyncHostTORRELIOServer", value);
                }
                else
                {
                    pdb.Update("SyncHostTORRELIOServer", value);
                }
            }
        }

        #endregion
    }
}
