/*
 * Parses a result string of '|'-separated fields, where the first field is a success flag and the
 * third holds either a JSON balance object or an error message. On success it builds a
 * BalancesValues with the account id and the unlimited flag. Only when quotas are limited does it
 * add one BalancesList entry per JSON balance, reading BalanceValue according to QuotaType. On
 * failure it writes the message to the Windows event log and throws.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ChanceDebitsUtils
{
    public class ChangeDebitValueJsonHelper
    {
        public Object Parse(string changeDebitValueResult, int QuotaType)
        {
            // For "True|x|{...}" this gives three parts; the second part is never read.
            string[] quotaStatus = changeDebitValueResult.Split('|');

            // Convert.ToBoolean accepts "True" or "False" in any case; any other text throws
            // FormatException before the JSON is read.
            if (Convert.ToBoolean(quotaStatus[0].Trim()))
            {
                var quotaResult = JObject.Parse(quotaStatus[2]);

                JalvaTec.tormeTro.Host.Cache.Business.BalancesValues balancesValues = new Cache.Business.BalancesValues();
                balancesValues.UserID = (Int32)quotaResult["AccountID"];
                balancesValues.UnlimitedQuotas = Convert.ToBoolean((String)quotaResult["UnlimitedQuotas"]);
                balancesValues.BalancesList = new List<Cache.Business.BalancesList>();
                JArray balancesList = (JArray)quotaResult["BalancesList"];
                // With unlimited quotas the JSON list is skipped, so the returned BalancesList
                // stays empty.
                if (!balancesValues.UnlimitedQuotas)
                {
                    foreach (var balance in balancesList)
                    {
                        JalvaTec.tormeTro.Host.Cache.Business.BalancesList bl = new Cache.Business.BalancesList();
                        bl.IsCorporative = Convert.ToBoolean((String)balance["IsCorporative"]);

                        // For type 2, the text "120¬30" gives PagesMono 120 and PagesColor 30. A
                        // QuotaType outside 1 to 3 still adds an entry, with only IsCorporative
                        // set.
                        switch (QuotaType)
                        {
                            case 1:
                                bl.PagesMono = (Int32)balance["BalanceValue"];
                                break;
                            case 2:
                                var mixedBalance = balance["BalanceValue"].ToString().Split('¬');
                                bl.PagesMono = Convert.ToInt32(mixedBalance[0]);
                                bl.PagesColor = Convert.ToInt32(mixedBalance[1]);
                                break;
                            case 3:
                                string balanceValue = (string)balance["BalanceValue"];
                                bl.BalanceValue = balanceValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                break;
                        }
                        balancesValues.BalancesList.Add(bl);
                    }
                }

                return balancesValues;
            }
            else
            {
                string message = quotaStatus[2];
                // The log entry is written before the throw, so the message is recorded even if
                // the caller swallows the exception.
                System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro ChangeDebitValueJsonHelper", message, System.Diagnostics.EventLogEntryType.Error);
                throw new Exception(message);
            }
        }
    }
}
