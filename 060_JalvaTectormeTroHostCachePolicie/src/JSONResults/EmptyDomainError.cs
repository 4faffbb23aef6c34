/*
 * An error envelope for an empty domain; the constructor fixes name, version and errorId, and
 * leaves errorDescription empty for the caller.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults
{
    public class EmptyDomainError
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public Int32 errorId { get; set; }
        public string errorDescription { get; set; }

        public EmptyDomainError()
        {
            objectName = "EmptyDomainError";
            version = "1.0.0";
            errorId = 1102001;
            errorDescription = "";
        }
    }
}
