/*
 * Holds a single boolean operation result.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class OperationResultModel
    {
        public bool Result { get; set; }
    }
}
