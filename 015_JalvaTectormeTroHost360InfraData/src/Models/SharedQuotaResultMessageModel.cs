/*
 * Result of a shared quota call, with Success held as text.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    public class SharedQuotaResultMessageModel
    {
        public string Success { get; set; }

        public string Message { get; set; }
    }
}
