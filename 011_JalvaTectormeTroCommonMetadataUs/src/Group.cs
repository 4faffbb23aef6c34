/*
 * Pairs a group name with its Domain for JSON exchange under the keys grpName and domain; the
 * class is also marked for runtime serialization.
 */
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Common.Metadata.UsersSync
{
    [System.Serializable]
    public class Group
    {
        #region Attributes

        private string _groupName;
        private Domain _domain;
        #endregion

        #region Properties

        [JsonProperty("grpName")]
        public string GroupName 
        { 
          get{ return _groupName; }
          set{ _groupName = value; }    
        }

        [JsonProperty("domain")]
        public Domain Domain
        {
            get { return _domain; }
            set { _domain = value; }

        }
        #endregion

        #region Constructors

        public Group()
        {
            _groupName = string.Empty;
            // Starts with an empty Domain, so Domain.DomainName can be read without a null check
            // unless the setter later assigns null.
            _domain = new Domain();
        }

        #endregion

    }
}
