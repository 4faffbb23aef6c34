/*
 * Reads the enterprise quota settings from JSON into one QuotaInfo object. Unlike the list
 * parsers, ListObjects here holds a single object, not an array, and its fields are mapped
 * straight into the initializer. Any failure is logged to the event log and rethrown as a
 * JsonFormatException.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using Newtonsoft.Json.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class QuotaInfoJsonParser : IParse
    {
        /// <summary>
        /// Parses the quota settings of the enterprise (GetInformation): ObjectName
        /// "CacheQuotaInfo" and one settings object in ListObjects, named as the QuotaInfo
        /// columns. Flags are read as strings, so a missing one is false; the warning values are
        /// read with the invariant culture.
        /// </summary>
        public object Parse(string stringToParse)
        {
            JObject jsonObj = JObject.Parse(stringToParse);

            if ((string)jsonObj["ObjectName"] != "CacheQuotaInfo")
            {
                throw new JsonFormatException();
            }

            try
            {
                // If ListObjects is an array, indexing it by a field name throws, which the catch
                // turns into a format error.
                var item = jsonObj["ListObjects"];
                // QuotasState is read from the key QuotaState. Convert.ToBoolean accepts True or
                // False in any letter case, so a JSON true, cast to the string "True", reads as
                // true, while "1" throws. A missing WarningValue becomes "0", and "12.5" reads as
                // 12.5 even where the machine culture uses a decimal comma. Any int becomes a
                // QuotaObjectType, whether or not the enum names it.
                return new QuotaInfo
                {
                    QuotasState = (int)item["QuotaState"],
                    QuotasType = (int)item["QuotasType"],
                    SharedQuotas = Convert.ToBoolean((string)item["SharedQuotas"]),
                    WarningMessage = (string)item["WarningMessage"],
                    WarningValue = Convert.ToDecimal((string)item["WarningValue"] ?? "0", CultureInfo.InvariantCulture),
                    ColorWarningValue = Convert.ToDecimal((string)item["ColorWarningValue"] ?? "0", CultureInfo.InvariantCulture),
                    BlockMessage = (string)item["BlockMessage"],
                    WarnMessage = (string)item["WarnMessage"],
                    WarningEnabled = Convert.ToBoolean((string)item["WarningEnabled"]),
                    DefaultCorporativeQuota = (string)item["DefaultCorporativeQuota"],
                    DefaultPersonalQuota = (string)item["DefaultPersonalQuota"],
                    AllowAddPrepaidCard = Convert.ToBoolean((string)item["AllowAddPrepaidCard"]),
                    IsCorporativePrepaidCard = Convert.ToBoolean((string)item["IsCorporativePrepaidCard"]),
                    QuotaObjectType = (QuotaObjectTypes)(int)item["QuotaObjectType"]
                };
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync - QuotaInfoJsonParser: ", e.Message, EventLogEntryType.Error);
                throw new JsonFormatException("Format error", e);
            }
        }
    }
}
