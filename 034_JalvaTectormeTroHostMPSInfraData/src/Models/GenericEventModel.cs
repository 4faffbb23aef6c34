/*
 * One generic event, given as an ID and a description.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class GenericEventModel
    {
        public int GenericEventID { get; set; }
        public string GenericEventDescription { get; set; }
    }
}
