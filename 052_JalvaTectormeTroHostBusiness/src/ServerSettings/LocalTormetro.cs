/*
 * Holds the local server settings, an address and an HTTPS flag, each as one named row read and
 * written through a new ParametersDB on every access. A missing address row is created as "" on
 * first read. Setters insert or update according to whether Retrieve finds a row.
 */
using System;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.ServerSettings
{
    public static class LocalTormetro
    {
        public static string ServerAddress
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string tormeTroServerAddress = pdb.Retrieve("LocalTormeTroServerAddress");
                // Only null means missing. A stored empty address is returned with no write.
                if (tormeTroServerAddress == null)
                {
                    pdb.Insert("LocalTormeTroServerAddress", "");
                    return "";
                }
                else
                    return tormeTroServerAddress;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("LocalTormeTroServerAddress") == null)
                    pdb.Insert("LocalTormeTroServerAddress", value);
                else
                    pdb.Update("LocalTormeTroServerAddress", value);
            }
        }

        public static bool UseHTTPS
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string isUseHTTPSTormeTroLocal = pdb.Retrieve("UseHTTPSTormeTroLocal");
                // On first read this writes "False" and returns false, so the first read and every
                // later read give the same result. The empty-value case also calls Insert for an
                // existing key.
                if (String.IsNullOrEmpty(isUseHTTPSTormeTroLocal))
                {
                    pdb.Insert("UseHTTPSTormeTroLocal", "False");
                    return false;
                }

                // Unlike the cloud and hybrid HTTPS flags, this one defaults to false. Stored text
                // other than true or false makes Convert.ToBoolean throw FormatException.
                return Convert.ToBoolean(isUseHTTPSTormeTroLocal);
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                // Writes "True" or "False" through bool.ToString(), the form the getter parses
                // back.
                if (pdb.Retrieve("UseHTTPSTormeTroLocal") == null)
                    pdb.Insert("UseHTTPSTormeTroLocal", value.ToString());
                else
                    pdb.Update("UseHTTPSTormeTroLocal", value.ToString());
            }
        }
    }
}
