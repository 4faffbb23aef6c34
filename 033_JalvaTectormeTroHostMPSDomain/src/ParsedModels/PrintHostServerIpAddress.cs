/*
 * An IP address and its mask, both kept as strings with no format check.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels
{
    public class PrintHostServerIpAddress
    {
        #region Public Properties

        public string IpAddress { get; set; }

        public string IpAddressMask { get; set; }

        #endregion
    }
}
