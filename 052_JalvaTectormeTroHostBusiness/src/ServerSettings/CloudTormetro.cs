/*
 * Reads and writes the cloud server settings as named string rows in the parameters table,
 * creating a fresh ParametersDB on each get and set. When a row is missing, string getters fall
 * back to an empty string and bool getters to true, and most of them insert that default so later
 * reads find a row. When their rows are absent, EnterpriseNameCloud and EnterpriseKeyCloud copy
 * values from the older EnterpriseName, EnterpriseKey, DatacenterType and OthertormeTroServer rows
 * through the private Old properties. Setters insert when Retrieve returns null and update
 * otherwise.
 */
using System;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.ServerSettings
{
    public class CloudTormetro
    {
        public static string EnterpriseNameCloud
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string enterpriseNameCloud = pdb.Retrieve("EnterpriseNameCloud");
                // A missing row starts a migration from the older EnterpriseName row. If that row
                // is also missing or empty, nothing is written and "" is returned, so the
                // migration is tried again on every later read.
                if (enterpriseNameCloud == null)
                {
                    if (EnterpriseNameOld == "")
                        return "";

                    // Once this row is inserted, later reads return the stored value and the
                    // copying below does not run again.
                    pdb.Insert("EnterpriseNameCloud", EnterpriseNameOld);

                    // This step writes IsDatacenterJalvaTecCloud and OtherAddressCloud even when
                    // those keys already exist, overwriting them with the older values.
                    IsDatacenterJalvaTecCloud = IsJalvaTecDataCenterOld;

                    // Goes through the OtherAddressCloud setter, which inserts or updates. Reading
                    // OthertormeTroServerOld also creates an empty OthertormeTroServer row if that
                    // row was missing.
                    OtherAddressCloud = OthertormeTroServerOld;

                    return EnterpriseNameOld;
                }
                else
                    return enterpriseNameCloud;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                // A null from Retrieve means the row is absent, so Insert runs. Any stored value,
                // even an empty one, leads to Update.
                if (pdb.Retrieve("EnterpriseNameCloud") == null)
                    pdb.Insert("EnterpriseNameCloud", value);
                else
                    pdb.Update("EnterpriseNameCloud", value);
            }
        }

        public static string EnterpriseKeyCloud
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string enterpriseKeyCloud = pdb.Retrieve("EnterpriseKeyCloud");
                if (enterpriseKeyCloud == null)
                {
                    // Same migration as EnterpriseNameCloud but from the EnterpriseKey row, and no
                    // other setting is touched.
                    if (EnterpriseKeyOld == "")
                        return "";

                    pdb.Insert("EnterpriseKeyCloud", EnterpriseKeyOld);

                    return EnterpriseKeyOld;
                }
                else
                    return enterpriseKeyCloud;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("EnterpriseKeyCloud") == null)
                    pdb.Insert("EnterpriseKeyCloud", value);
                else
                    pdb.Update("EnterpriseKeyCloud", value);
            }
        }

        public static string OtherAddressCloud
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string otherAddressCloud = pdb.Retrieve("OtherAddressCloud");
                if (otherAddressCloud == null)
                {
                    // A missing address is stored as "" so that later reads find a row holding no
                    // address.
                    pdb.Insert("OtherAddressCloud", "");
                    return "";
                }
                else
                    return otherAddressCloud;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("OtherAddressCloud") == null)
                    pdb.Insert("OtherAddressCloud", value);
                else
                    pdb.Update("OtherAddressCloud", value);
            }
        }

        public static bool IsDatacenterJalvaTecCloud
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string isDatacenterJalvaTecCloud = pdb.Retrieve("IsDatacenterJalvaTecCloud");
                // Null and empty both count as unset and default to true. Any other text must
                // parse with Convert.ToBoolean, so a value such as "1" throws FormatException.
                if (String.IsNullOrEmpty(isDatacenterJalvaTecCloud))
                {
                    pdb.Insert("IsDatacenterJalvaTecCloud", "True");
                    return true;
                }

                return Convert.ToBoolean(isDatacenterJalvaTecCloud);
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                // Stores bool.ToString(), which is "True" or "False", the form Convert.ToBoolean
                // in the getter reads back.
                if (pdb.Retrieve("IsDatacenterJalvaTecCloud") == null)
                    pdb.Insert("IsDatacenterJalvaTecCloud", value.ToString());
                else
                    pdb.Update("IsDatacenterJalvaTecCloud", value.ToString());
            }
        }

        public static bool IsUseHTTPSCloud
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string isUseHTTPSCloud = pdb.Retrieve("IsUseHTTPSCloud");
                if (String.IsNullOrEmpty(isUseHTTPSCloud))
                {
                    pdb.Insert("IsUseHTTPSCloud", "True");
                    return true;
                }

                return Convert.ToBoolean(isUseHTTPSCloud);
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("IsUseHTTPSCloud") == null)
                    pdb.Insert("IsUseHTTPSCloud", value.ToString());
                else
                    pdb.Update("IsUseHTTPSCloud", value.ToString());
            }
        }


        /// <summary>
        /// A read-only source for the key migration that never writes. Only a null row is mapped to
        /// "".
        /// </summary>
        static string EnterpriseKeyOld
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string versionNumber = pdb.Retrieve("EnterpriseKey");
                if (versionNumber == null)
                    return "";
                else
                    return versionNumber;
            }
        }

        static string EnterpriseNameOld
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string versionNumber = pdb.Retrieve("EnterpriseName");
                if (String.IsNullOrEmpty(versionNumber))
                    return "";
                else
                    return versionNumber;
            }
        }

        static bool IsJalvaTecDataCenterOld
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                // Reads the older DatacenterType row: missing or empty gives true, "1" gives true,
                // and any other value gives false.
                string isJalvaTecDataCenter = pdb.Retrieve("DatacenterType");
                if (String.IsNullOrEmpty(isJalvaTecDataCenter))
                    return true;
                else
                {
                    if (isJalvaTecDataCenter == "1")
                        return true;
                    else
                        return false;
                }
            }
        }

        static string OthertormeTroServerOld
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string othertormeTroServer = pdb.Retrieve("OthertormeTroServer");
                // Unlike the other Old getters, this one writes: a missing OthertormeTroServer row
                // is created empty.
                if (othertormeTroServer == null)
                {
                    pdb.Insert("OthertormeTroServer", "");
                    return "";
                }
                else
                    return othertormeTroServer;
            }
        }
    }
}
