/*
 * Builds XML text for credentials as plain strings: BuilElement renders one named element with an
 * escaped value, and BuildXMLCredentials loops over the credentials, wrapping nine such elements
 * per credential in a Credential element and concatenating the results in enumeration order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

namespace JalvaTec.tormeTro.Common.Metadata.CredentialsImporter
{
    internal class XMLManager
    {              
        internal static string BuilElement(string name, string value, bool indent)
        {
            StringBuilder sb = new StringBuilder();

            //Qualquer resultado?
            if (value.Length > 0)
            {
                // Only the value is escaped, e.g. "a&b" becomes "<X>a&amp;b</X>"; the name goes in
                // as given.
                sb.Append("<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">");
            }
            else
            {
                sb.Append("<" + name + " />");
            }

            //Formatação
            if (indent)
            {
                sb.Append('\n');
                sb.Append('\r');
            }

            return sb.ToString();
        }

        internal static string BuildXMLCredentials(IEnumerable<Credential> credentialsList)
        {
            StringBuilder sb = new StringBuilder();

            foreach (Credential credential in credentialsList)
            {
                sb.Append("<Credential>");
                // Every child passes indent false, so each credential comes out on one line.
                sb.Append(XMLManager.BuilElement("UserLogin", credential.UserLogin, false));
                sb.Append(XMLManager.BuilElement("UserFullName", credential.UserFullName, false));
                sb.Append(XMLManager.BuilElement("UserEmail", credential.UserEmail, false));
                sb.Append(XMLManager.BuilElement("CodePin", credential.CodePin, false));
                sb.Append(XMLManager.BuilElement("CodePinSecurity", credential.CodePinSecurity, false));
                sb.Append(XMLManager.BuilElement("PhysicalAccess", credential.PhysicalAccess, false));
                sb.Append(XMLManager.BuilElement("PhysicalAccessType", credential.PhysicalAccessType.ToString(), false));
                // The element name says ExpiredDay while its source is the expiration date.
                sb.Append(XMLManager.BuilElement("PhysicalAccessExpiredDay", LogsManager.GetStringDate(credential.PhysicalAccessExpirationDate), false));
                sb.Append(XMLManager.BuilElement("Password", credential.Password, false));
                sb.Append("</Credential>");
            }

            return sb.ToString();
        }
    }
}
