/*
 * Reads and writes two parallel groups of hybrid server settings, one keyed with a 360 suffix and
 * one with an MPS suffix. Each group holds an enterprise name, an enterprise key, an other address
 * and an HTTPS flag, and the 360 group adds a flag for using the enterprise key. Every property
 * opens its own ParametersDB and works on one named row, so the class keeps no state. Getters
 * create a missing row on first read with a default, "" for strings and "True" for flags, and
 * return that default. Setters insert when no row exists and update otherwise, and there is no
 * migration from older rows here.
 */
using System;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.ServerSettings
{
    public static class HybridTormetro
    {
        public static string EnterpriseName360
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string JalvaTec360EnterpriseName = pdb.Retrieve("EnterpriseName360");
                // For strings only null counts as missing. A stored empty value is returned as it
                // is, with no write.
                if (JalvaTec360EnterpriseName == null)
                {
                    pdb.Insert("EnterpriseName360", "");
                    return "";
                }
                else
                    return JalvaTec360EnterpriseName;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                // Calling Retrieve before writing decides between Insert and Update, so the setter
                // works whether or not any getter has run first.
                if (pdb.Retrieve("EnterpriseName360") == null)
                    pdb.Insert("EnterpriseName360", value);
                else
                    pdb.Update("EnterpriseName360", value);
            }
        }

        public static string EnterpriseKey360
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string JalvaTec360EnterpriseKey = pdb.Retrieve("EnterpriseKey360");
                if (JalvaTec360EnterpriseKey == null)
                {
                    pdb.Insert("EnterpriseKey360", "");
                    return "";
                }
                else
                    return JalvaTec360EnterpriseKey;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("EnterpriseKey360") == null)
                    pdb.Insert("EnterpriseKey360", value);
                else
                    pdb.Update("EnterpriseKey360", value);
            }
        }

        public static string OtherAddress360
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string otherAddress = pdb.Retrieve("OtherAddress360");
                // Same create-on-first-read rule as the name and key, so the address row exists
                // after any read.
                if (otherAddress == null)
                {
                    pdb.Insert("OtherAddress360", "");
                    return "";
                }
                else
                    return otherAddress;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("OtherAddress360") == null)
                    pdb.Insert("OtherAddress360", value);
                else
                    pdb.Update("OtherAddress360", value);
            }
        }

        public static bool IsUseHTTPS360
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string isUseHTTPS360 = pdb.Retrieve("IsUseHTTPS360");
                // For flags, null and empty both lead to the default "True". Any other stored text
                // goes through Convert.ToBoolean, which accepts only true or false in any letter
                // case, with surrounding whitespace allowed, and throws FormatException otherwise.
                if (String.IsNullOrEmpty(isUseHTTPS360))
                {
                    pdb.Insert("IsUseHTTPS360", "True");
                    return true;
                }

                return Convert.ToBoolean(isUseHTTPS360);
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                // bool.ToString() writes "True" or "False", the form the getter parses back.
                if (pdb.Retrieve("IsUseHTTPS360") == null)
                    pdb.Insert("IsUseHTTPS360", value.ToString());
                else
                    pdb.Update("IsUseHTTPS360", value.ToString());
            }
        }

        public static bool IsUseEnterpriseKeyFor360
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                // Defaults to true when the row is missing or empty. The value lives in its own
                // row, separate from the 360 and MPS HTTPS flags.
                string isDatacenterJalvaTecMPS = pdb.Retrieve("IsUseEnterpriseKeyFor360");
                if (String.IsNullOrEmpty(isDatacenterJalvaTecMPS))
                {
                    pdb.Insert("IsUseEnterpriseKeyFor360", "True");
                    return true;
                }

                return Convert.ToBoolean(isDatacenterJalvaTecMPS);
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("IsUseEnterpriseKeyFor360") == null)
                    pdb.Insert("IsUseEnterpriseKeyFor360", value.ToString());
                else
                    pdb.Update("IsUseEnterpriseKeyFor360", value.ToString());
            }
        }

        /// <summary>
        /// The MPS settings mirror the 360 ones but use their own rows, so changing one group never
        /// changes the other.
        /// </summary>
        public static string EnterpriseNameMPS
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string JalvaTec360EnterpriseName = pdb.Retrieve("EnterpriseNameMPS");
                if (JalvaTec360EnterpriseName == null)
                {
                    pdb.Insert("EnterpriseNameMPS", "");
                    return "";
                }
                else
                    return JalvaTec360EnterpriseName;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("EnterpriseNameMPS") == null)
                    pdb.Insert("EnterpriseNameMPS", value);
                else
                    pdb.Update("EnterpriseNameMPS", value);
            }
        }

        public static string EnterpriseKeyMPS
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string JalvaTec360EnterpriseKey = pdb.Retrieve("EnterpriseKeyMPS");
                if (JalvaTec360EnterpriseKey == null)
                {
                    pdb.Insert("EnterpriseKeyMPS", "");
                    return "";
                }
                else
                    return JalvaTec360EnterpriseKey;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("EnterpriseKeyMPS") == null)
                    pdb.Insert("EnterpriseKeyMPS", value);
                else
                    pdb.Update("EnterpriseKeyMPS", value);
            }
        }

        public static string OtherAddressMPS
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string JalvaTec360OtherAddress = pdb.Retrieve("OtherAddressMPS");
                if (JalvaTec360OtherAddress == null)
                {
                    pdb.Insert("OtherAddressMPS", "");
                    return "";
                }
                else
                    return JalvaTec360OtherAddress;
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("OtherAddressMPS") == null)
                    pdb.Insert("OtherAddressMPS", value);
                else
                    pdb.Update("OtherAddressMPS", value);
            }
        }

        public static bool IsDatacenterJalvaTecMPS
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string isDatacenterJalvaTecMPS = pdb.Retrieve("IsDatacenterJalvaTecMPS");
                // Same true default as the cloud datacenter flag, but kept in its own
                // IsDatacenterJalvaTecMPS row.
                if (String.IsNullOrEmpty(isDatacenterJalvaTecMPS))
                {
                    pdb.Insert("IsDatacenterJalvaTecMPS", "True");
                    return true;
                }

                return Convert.ToBoolean(isDatacenterJalvaTecMPS);
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                if (pdb.Retrieve("IsDatacenterJalvaTecMPS") == null)
                    pdb.Insert("IsDatacenterJalvaTecMPS", value.ToString());
                else
                    pdb.Update("IsDatacenterJalvaTecMPS", value.ToString());
            }
        }

        public static bool IsUseHTTPSMPS
        {
            get
            {
                ParametersDB pdb = new ParametersDB();

                string IsUseHTTPSMPS = pdb.Retrieve("IsUseHTTPSMPS");
                if (String.IsNullOrEmpty(IsUseHTTPSMPS))
                {
                    pdb.Insert("IsUseHTTPSMPS", "True");
                    return true;
                }

                return Convert.ToBoolean(IsUseHTTPSMPS);
            }

            set
            {
                ParametersDB pdb = new ParametersDB();

                // Writes the flag text to the MPS HTTPS row only; the IsUseHTTPS360 row is not
                // touched.
                if (pdb.Retrieve("IsUseHTTPSMPS") == null)
                    pdb.Insert("IsUseHTTPSMPS", value.ToString());
                else
                    pdb.Update("IsUseHTTPSMPS", value.ToString());
            }
        }
    }
}
