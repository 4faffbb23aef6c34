/*
 * Splits a pipe-delimited reply. If the first field reads true, the third field is split on ';'
 * into a string list. Otherwise that field is logged as an error and an exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers
{
    public class ChangesParser : IParse
    {
        public object Parse(string stringToParse)
        {
            List<string> _list = null;

            var data = stringToParse.Split('|');

            if (System.Convert.ToBoolean(data[0].Trim()))
            {
                _list = new List<string>(data[2].Split(';'));
                // Drops the last piece, so "a;b;" splits to a, b and an empty string, leaving a
                // and b.
                _list.RemoveAt(_list.Count - 1);
            }
            else
            {
                var message = data[2];
                EventLog.WriteEntry("JalvaTec tormeTro Cache", message, System.Diagnostics.EventLogEntryType.Error);
                throw new InvalidEnterpriseKeyException();
            }

            return _list;
        }
    }
}
