/*
 * Disabled flag for a host, with the date it was disabled.
 */
using System;
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class HostDeactivatedModel
    {
        public Boolean IsDisabled { get; set; }
        public DateTime DisabledDate { get; set; }
    }
}
