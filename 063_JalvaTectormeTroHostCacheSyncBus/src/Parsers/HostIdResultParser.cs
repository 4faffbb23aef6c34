/*
 * Returns the third field of a pipe-delimited reply as text when the first field reads true.
 * Otherwise it writes that field to the event log and throws InvalidEnterpriseKeyException with it
 * as the message.
 */
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers
{
    internal class HostIdResultParser : IParse
    {
        public object Parse(string stringToParse)
        {
            string result = string.Empty;

            var data = stringToParse.Split('|');

            if (System.Convert.ToBoolean(data[0].Trim()))
            {
                result = data[2];
            }
            else
            {
                var message = data[2];
                EventLog.WriteEntry("JalvaTec tormeTro Cache", message, System.Diagnostics.EventLogEntryType.Error);
                throw new InvalidEnterpriseKeyException(message);
            }

            return result;
        }
    }
}
