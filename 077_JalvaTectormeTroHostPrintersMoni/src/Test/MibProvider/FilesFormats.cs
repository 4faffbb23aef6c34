/*
 * Names two dump layouts and defines ISnmpHelper, the query surface that Utilg implements over a
 * dump.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider.FilesFormat;
using JalvaTec.tormeTro.Host.PrintersMonitor.Communication;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider
{
    enum FilesFormats
    {
        ProbeFormat,
        UtilgFormat
    }


    public interface ISnmpHelper
    {
        object GetBulkResponse(string[] oids, int maxRepetitions);

        object GetResponse(string oid);
        /// <summary>
        /// The ref OID is replaced by the next OID found, so repeated calls walk forward through
        /// the dump.
        /// </summary>
        object GetNextResponse(ref string oid);

        int GetResponseInt32(string oid);
        int GetResponseInt32(string oid, int returnDefaultValue);
        int GetNextResponseInt32(ref string oid);
        object GetResponseArray(string oid);
    }

}
