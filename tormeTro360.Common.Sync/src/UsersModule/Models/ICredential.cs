using System.Collections.Generic;

namespace tormeTro360.Common.Sync.Domain.UsersModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface ICredential
    {
        string Password { get; set; }
        string PinCode { get; set; }
        string SecurePinCode { get; set; }
        IEnumerable<string> PhysicalIdentifiers { get; set; }
    }
}
