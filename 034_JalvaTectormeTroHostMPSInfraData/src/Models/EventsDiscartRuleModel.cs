/*
 * One event discard rule, held as a string.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class EventsDiscartRuleModel
    {
        public string DiscartRule { get; set; }
    }
}
