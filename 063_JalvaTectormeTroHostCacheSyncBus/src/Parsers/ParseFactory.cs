/*
 * Maps a numeric cache id to the JSON parser for that cache. Callers such as UpdateCache can then
 * pick a parser by position without naming its class.
 */
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers
{
    public class ParseFactory
    {
        /// <summary>
        /// Returns a new parser on each call for ids 1 to 20. Any other id gives null, so calling
        /// Parse on the result throws NullReferenceException.
        /// </summary>
        public static IParse CreateParse(int id)
        {
            IParse parse = null;
            // The id is the same index UpdateCache counts while walking its change list and also
            // passes to GetData and UpdateDB.Updade. Reordering these cases changes which parser
            // reads which data.
            switch (id)
            {
                case 1:
                    // Id 1 is reached only by a forced sync, since UpdateCache starts counting at
                    // 1 when forcing and at 2 otherwise.
                    parse = new UserJsonParser();
                    break;
                case 2:
                    parse = new DomainJsonParser();
                    break;
                case 3:
                    // Id 3 yields AccountJsonParser, whose result is a one-element list of
                    // CostAccounts rather than the object itself.
                    parse = new AccountJsonParser();
                    break;
                case 4:
                    parse = new DomainGrupsJsonParser();
                    break;
                case 5:
                    parse = new PrinterDeviceJsonParser();
                    break;
                case 6:
                    parse = new PrinterQueueJsonParser();
                    break;
                case 7:
                    parse = new MachineJsonParser();
                    break;
                case 8:
                    parse = new PrinterDeviceGroupJsonParser();
                    break;
                case 9:
                    parse = new PrintersDevicesBillingRulesJsonParser();
                    break;
                case 10:
                    parse = new PrintApplicationsJsonParser();
                    break;
                case 11:
                    parse = new PrintQualitiesJsonParser();
                    break;
                case 12:
                    parse = new PolicyJsonParser();
                    break;
                case 13:
                    parse = new PoliciesFeaturesParametersJsonParser();
                    break;
                case 14:
                    parse = new PoliciesMembersJsonParser();
                    break;
                case 15:
                    parse = new PoliciesMessagesJsonParser();
                    break;
                case 16:
                    parse = new PolicyBehaviorParameterJsonParser();
                    break;
                case 17:
                    parse = new PoliciesParametersJsonParser();
                    break;
                case 18:
                    parse = new UserAliasesJsonParser();
                    break;
                case 19:
                    parse = new PrintersDevicesConsolidationJsonParser();
                    break;
                case 20:
                    parse = new DriversQualitiesJsonParser();
                    break;
            }
            return parse;
        }
    }
}
