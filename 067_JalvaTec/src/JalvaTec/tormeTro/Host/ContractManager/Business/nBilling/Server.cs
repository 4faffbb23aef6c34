/*
 * Describes one server entry from the endpoints file; its ID and EnterpriseName let
 * EndpointManager map imported printers to stored enterprises. New instances default to ID -1,
 * empty strings, IsDefault false and ReceiveAllPrintersData true. FolderName joins ServerName and
 * EnterpriseName with an underscore, so S1 and E1 give S1_E1.
 */
namespace JalvaTec.tormeTro.Host.ContractManager.Business.nBilling
{
    public class Server
    {
        public int ID { get; set; }
        public bool IsDefault { get; set; }
        public bool ReceiveAllPrintersData { get; set; }
        public string ServerName { get; set; }
        public string ServerAddress { get; set; }
        public string EnterpriseName { get; set; }
        public string EnterpriseKey { get; set; }

        public string FolderName
        {
            get { return ServerName + "_" + EnterpriseName; }
        }

        public Server()
        {
            this.ID = -1;
            this.IsDefault = false;
            this.ReceiveAllPrintersData = true;
            this.ServerName = string.Empty;
            this.ServerAddress = string.Empty;
            this.EnterpriseName = string.Empty;
            this.EnterpriseKey = string.Empty;
        }
    }
}
