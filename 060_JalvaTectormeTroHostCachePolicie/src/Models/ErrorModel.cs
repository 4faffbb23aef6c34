/*
 * An error payload pairing an ErrorCodes value with a message and a numeric error id.
 */
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.Models
{
    public class ErrorModel
    {
        public ErrorCodes ErrorCode { get; set; }
        public string Message { get; set; }
        public Int32 ErrorId { get; set; }
    }
}
