/*
 * Builds XML fragments as plain strings for quota objects and recurrence settings, without an XML
 * writer or document. BuilElement turns a name and a text value into one element. Each of the
 * other builders stacks such elements, one per line, between hand-written opening and closing tags
 * in a fixed order. Text values are escaped, but element names are inserted as given, so callers
 * pass literal tag names. Page counts and expiry dates use the invariant culture, so their text
 * does not vary with the machine's locale.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Security;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2.ObjectsQuota;

namespace JalvaTec.tormeTro.Common.Metadata.QuotasData2
{
    public class XMLMananger
    {
        #region BuildElements

        /// <summary>
        /// Wraps the value in &lt;name&gt;…&lt;/name&gt; after SecurityElement.Escape replaces the
        /// five XML special characters with entities, so BuilElement("Code", "A&amp;B") gives
        /// &lt;Code&gt;A&amp;amp;B&lt;/Code&gt;. A null value throws at value.Length.
        /// </summary>
        internal static string BuilElement(string name, string value)
        {
            StringBuilder xmlAccountQuota = new StringBuilder();

            // An empty value yields a self-closing tag such as <Code />, which an XML reader
            // treats the same as an empty element.
            if (value.Length > 0)
                xmlAccountQuota.Append("<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">");
            else
                xmlAccountQuota.Append("<" + name + " />");

            return xmlAccountQuota.ToString();
        }

        public static string BuilElementRecurrenceProperties(RecurrenceProperties recurrenceProperties)
        {
            StringBuilder xmlRecurrenceProperties = new StringBuilder();

            // This element is written before and outside the RecurrenceProperties wrapper, and its
            // value is always True. The result is therefore two sibling elements, which need a
            // parent element around them.
            xmlRecurrenceProperties.AppendLine(BuilElement("RecurrenceEnabled", (true).ToString()));
            xmlRecurrenceProperties.AppendLine("<RecurrenceProperties>");
            xmlRecurrenceProperties.AppendLine(BuilElement("RefreshIntervalQuantity", recurrenceProperties.RefreshIntervalQuantity.ToString()));
            xmlRecurrenceProperties.AppendLine(BuilElement("RefreshIntervalUnity", recurrenceProperties.RefreshIntervalUnity.ToString()));
            // The value is passed as is rather than through ToString, so a null value throws in
            // BuilElement instead of writing an empty element.
            xmlRecurrenceProperties.AppendLine(BuilElement("WhenRecurrenceHappens", recurrenceProperties.WhenRecurrenceHappens));
            xmlRecurrenceProperties.AppendLine(BuilElement("AttempsRecurrenceHappens", recurrenceProperties.AttempsRecurrenceHappens.ToString()));
            xmlRecurrenceProperties.AppendLine(BuilElement("IsOverrideValue", recurrenceProperties.IsOverrideValue.ToString()));
            xmlRecurrenceProperties.AppendLine("</RecurrenceProperties>");

            return xmlRecurrenceProperties.ToString();
        }

        internal static String BuilElementUser(UserQuota userQuota)
        {
            StringBuilder xmlUserQuota = new StringBuilder();

            // AppendLine ends each line with Environment.NewLine, so line breaks follow the
            // platform; they fall only between elements, never inside a value.
            xmlUserQuota.AppendLine("<User>");

            // The full logon, with its domain and backslash, is written as one value. A UserQuota
            // still holding the constructor's null logon throws here.
            xmlUserQuota.AppendLine(BuilElement("Logon", userQuota.Logon));

            xmlUserQuota.AppendLine(BuilElement("IsUnlimited", userQuota.IsUnlimited.ToString()));
            xmlUserQuota.AppendLine(BuilElement("IsPrivateQuota", userQuota.IsPrivateQuota.ToString()));
            xmlUserQuota.AppendLine(BuilElement("IsExpireQuota", userQuota.IsExpireQuota.ToString()));

            // The element is named DateExpirate while the property is DateExpire. The user, group
            // and account builders all use the DateExpirate name, so a reader must look for
            // DateExpirate.
            xmlUserQuota.AppendLine(BuilElement("DateExpirate", userQuota.DateExpire.ToString(CultureInfo.InvariantCulture)));

            xmlUserQuota.AppendLine(BuilElement("PagesBoth", userQuota.PagesBoth.ToString(CultureInfo.InvariantCulture)));
            xmlUserQuota.AppendLine(BuilElement("PagesMono", userQuota.PagesMono.ToString(CultureInfo.InvariantCulture)));
            xmlUserQuota.AppendLine(BuilElement("PagesColor", userQuota.PagesColor.ToString(CultureInfo.InvariantCulture)));
            xmlUserQuota.AppendLine(BuilElement("PagesValue", userQuota.PagesValue.ToString(CultureInfo.InvariantCulture)));

            xmlUserQuota.AppendLine("</User>");

            return xmlUserQuota.ToString();
        }

        internal static String BuilElementGroup(UserGroupQuota userGroupQuota)
        {
            StringBuilder xmlGroupQuota = new StringBuilder();

            xmlGroupQuota.AppendLine("<UsersGroup>");

            // Unlike a user, a group's domain and name go into two separate elements, so both must
            // be non-null strings.
            xmlGroupQuota.AppendLine(BuilElement("Domain", userGroupQuota.Domain));
            xmlGroupQuota.AppendLine(BuilElement("UserGroupName", userGroupQuota.Name));

            xmlGroupQuota.AppendLine(BuilElement("IsUnlimited", userGroupQuota.IsUnlimited.ToString()));
            xmlGroupQuota.AppendLine(BuilElement("IsPrivateQuota", userGroupQuota.IsPrivateQuota.ToString()));
            xmlGroupQuota.AppendLine(BuilElement("IsExpireQuota", userGroupQuota.IsExpireQuota.ToString()));

            xmlGroupQuota.AppendLine(BuilElement("DateExpirate", userGroupQuota.DateExpire.ToString(CultureInfo.InvariantCulture)));

            xmlGroupQuota.AppendLine(BuilElement("PagesBoth", userGroupQuota.PagesBoth.ToString(CultureInfo.InvariantCulture)));
            xmlGroupQuota.AppendLine(BuilElement("PagesMono", userGroupQuota.PagesMono.ToString(CultureInfo.InvariantCulture)));
            xmlGroupQuota.AppendLine(BuilElement("PagesColor", userGroupQuota.PagesColor.ToString(CultureInfo.InvariantCulture)));
            xmlGroupQuota.AppendLine(BuilElement("PagesValue", userGroupQuota.PagesValue.ToString(CultureInfo.InvariantCulture)));

            xmlGroupQuota.AppendLine("</UsersGroup>");

            return xmlGroupQuota.ToString();
        }

        /// <summary>
        /// The account name is written under AccountName, as Save writes it and ReadAccounts reads
        /// it, and each account is wrapped in Accounts.
        /// </summary>
        internal static String BuilElementAccount(AccountQuota accountQuota)
        {
            StringBuilder xmlAccountQuota = new StringBuilder();

            xmlAccountQuota.AppendLine("<Accounts>");

            // Identity comes first, then the three flags, the expiry date and the four page
            // counts. This is the same order the user and group builders follow.
            xmlAccountQuota.AppendLine(BuilElement("Code", accountQuota.Code));
            xmlAccountQuota.AppendLine(BuilElement("AccountName", accountQuota.Name));

            xmlAccountQuota.AppendLine(BuilElement("IsUnlimited", accountQuota.IsUnlimited.ToString()));
            xmlAccountQuota.AppendLine(BuilElement("IsPrivateQuota", accountQuota.IsPrivateQuota.ToString()));
            xmlAccountQuota.AppendLine(BuilElement("IsExpireQuota", accountQuota.IsExpireQuota.ToString()));

            xmlAccountQuota.AppendLine(BuilElement("DateExpirate", accountQuota.DateExpire.ToString(CultureInfo.InvariantCulture)));

            xmlAccountQuota.AppendLine(BuilElement("PagesBoth", accountQuota.PagesBoth.ToString(CultureInfo.InvariantCulture)));
            xmlAccountQuota.AppendLine(BuilElement("PagesMono", accountQuota.PagesMono.ToString(CultureInfo.InvariantCulture)));
            xmlAccountQuota.AppendLine(BuilElement("PagesColor", accountQuota.PagesColor.ToString(CultureInfo.InvariantCulture)));
            xmlAccountQuota.AppendLine(BuilElement("PagesValue", accountQuota.PagesValue.ToString(CultureInfo.InvariantCulture)));

            xmlAccountQuota.AppendLine("</Accounts>");

            return xmlAccountQuota.ToString();
        }

        #endregion
    }
}
