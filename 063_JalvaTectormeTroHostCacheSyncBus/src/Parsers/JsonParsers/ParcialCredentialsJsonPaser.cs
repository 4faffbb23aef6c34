/*
 * Turns a partial credentials JSON text into ParcialCredentials: the full credentials parser reads
 * the shared part, then the same text is parsed again for the removed accounts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using Newtonsoft.Json.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers
{
    public class ParcialCredentialsJsonPaser : IParse
    {
        /// <summary>
        /// Parses a partial credentials update (GetAccountsData_v520): the same document as the
        /// full credentials list, plus ListObjects.RemovedAccountsList with the AccountID of each
        /// user removed since the last sync. A missing removed list is an empty one.
        /// </summary>
        public object Parse(string stringToParse)
        {
            var credentials = (Credentials)new CredentialsJsonParser().Parse(stringToParse);

            // RemovedUsers starts empty, so a text without a removed list still gives an empty,
            // non-null list.
            var parcialCredentials = new ParcialCredentials
            {
                AllowedMultiPhysicalAccess = credentials.AllowedMultiPhysicalAccess,
                UsersCredentialses = credentials.UsersCredentialses,
                Domains = credentials.Domains,
                RemovedUsers = new List<UsersCredentials>()
            };

            try
            {
                // A missing ListObjects makes the second indexing throw, ending as
                // JsonFormatException; a removed list that is not an array is skipped.
                var removedAccounts = JObject.Parse(stringToParse)["ListObjects"]["RemovedAccountsList"] as JArray;
                if (removedAccounts != null)
                {
                    foreach (var account in removedAccounts)
                    {
                        // Only AccountID is kept, as UserID; a missing or non-integer value fails
                        // the whole parse.
                        parcialCredentials.RemovedUsers.Add(new UsersCredentials { UserID = (int)account["AccountID"] });
                    }
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("JalvaTec tormeTro Host Sync - ParcialCredentialsJsonPaser: ", e.Message, EventLogEntryType.Error);
                // Callers get every failure here as JsonFormatException, with the original as
                // inner exception.
                throw new JsonFormatException("Format error", e);
            }

            return parcialCredentials;
        }
    }
}
