/*
 * One generic event, given as a numeric ID and its description.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class GenericEventsCommand
    {
        public int GenericEventID { get; set; }
        public string GenericEventDescription { get; set; }
    }
}
