/*
 * Returns the third field of a pipe-delimited reply as an int when the first field reads true. A
 * false flag gives 0 rather than an error.
 */
using System;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers
{
    public class DataResponseParser : IParse
    {
        public object Parse(string stringToParse)
        {
            int result = 0;

            var data = stringToParse.Split('|');

            if (System.Convert.ToBoolean(data[0].Trim()))
            {
                result = System.Convert.ToInt32(data[2]);
            }

            return result;
        }
    }
}
