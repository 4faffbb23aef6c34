/*
 * One event discard rule, held as a single string.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class EventDiscartRulesCommand
    {
        public string DiscartRule { get; set; }
    }
}
