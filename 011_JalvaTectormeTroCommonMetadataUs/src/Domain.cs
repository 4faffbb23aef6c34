/*
 * Holds a domain name that JSON serialization writes and reads under the key domainName; a new
 * instance starts with an empty name rather than null.
 */
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Common.Metadata.UsersSync
{
    public class Domain
    {
        #region Attributes

        private string _domainName; 

        #endregion

        #region Properties

        [JsonProperty("domainName")]
        public string DomainName 
        { 
          get{ return _domainName; }
          set{ _domainName = value; }    
        }

        #endregion

        #region Constructors

        public Domain()
        {
            _domainName = string.Empty;
        }

        #endregion

    }
}
