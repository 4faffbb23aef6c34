// Stand-in for Microsoft.Web.Services2 (WSE 2.0): the SoapContext of a request or response, of
// which 044, 045, 054 and 064 use the DIME attachments.
using Microsoft.Web.Services2.Dime;

namespace Microsoft.Web.Services2
{
    /// <summary>
    /// What travels with one SOAP message besides its envelope.
    /// </summary>
    public class SoapContext
    {
        private readonly DimeAttachmentCollection _attachments = new DimeAttachmentCollection();

        internal SoapContext()
        {
        }

        /// <summary>The DIME attachments of the message.</summary>
        public DimeAttachmentCollection Attachments
        {
            get { return _attachments; }
        }
    }
}
