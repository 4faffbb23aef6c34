/*
 * Credential data implementing ICredential; UsersApi registers a converter for it, so a user's
 * interface-typed Credential deserializes into this class.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.UsersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models
{
    public class CredentialModel : ICredential
    {
        public CredentialModel()
        {
            // A new instance starts with an empty list rather than null.
            PhysicalIdentifiers = new List<string>();
        }

        public string Password { get; set; }
        public string PinCode { get; set; }
        public string SecurePinCode { get; set; }
        public IEnumerable<string> PhysicalIdentifiers { get; set; }
    }

}
