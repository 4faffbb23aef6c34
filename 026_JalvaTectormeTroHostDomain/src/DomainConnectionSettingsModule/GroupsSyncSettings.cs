/*
 * Holds a single switch for group synchronization, and ToString renders it as one status-log line
 * ending in CRLF.
 */
namespace JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule
{
    public class GroupsSyncSettings 
    {
        /// <summary>
        /// Sincronização de grupos habilitada.
        /// </summary>
        public bool Enabled { get; set; }

        public override string ToString()
        {
            return string.Format("GroupsSync Enabled: {0}\r\n", this.Enabled);
        }
    }
}
