/*
 * Holds a single error message string.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class ErrorResultModel
    {
        public string Message { get; set; }
    }
}
