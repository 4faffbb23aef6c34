/*
 * Turns a serialized session reply into a ReleaserSession by reading four boolean flags and
 * counting the entries of three collections. JObject.Parse throws on malformed JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace tormeTro.Host.Tools.TroubleshootTool.ReleaserModule
{
    public class ReleaserSessionBuilder
    {
        public static ReleaserSession BuildReleaserSession(string sessionSerialized)
        {
            ReleaserSession releaserSession = new ReleaserSession();
            JObject jParser = JObject.Parse(sessionSerialized);

            // All four flag keys must be present: GetValue returns null for a missing key, and
            // ToString then throws. Convert.ToBoolean accepts "True" or "true".
            releaserSession.PrivateDocumentsEnabled = Convert.ToBoolean(jParser.GetValue("StoragePrivateEnabled").ToString());
            releaserSession.PublicDocumentsEnabled = Convert.ToBoolean(jParser.GetValue("StoragePublicEnabled").ToString());
            releaserSession.SharedDocumentsEnabled = Convert.ToBoolean(jParser.GetValue("SharedUsersEnabled").ToString());
            releaserSession.DelegatedDocumentsEnabled = Convert.ToBoolean(jParser.GetValue("DelegatedUsersEnabled").ToString());

            // When private storage is disabled the private list is not read, and its count stays
            // 0.
            if (releaserSession.PrivateDocumentsEnabled)
            {
                releaserSession.PrivateDocumentsCount = GetPropertyCount(jParser, "PrivateDocuments");
            }
            releaserSession.PrintersCount = GetPropertyCount(jParser, "Printers");
            // The pending count is read from the key "PendentDocuments".
            releaserSession.PendingDocumentsCount = GetPropertyCount(jParser, "PendentDocuments");

            return releaserSession;
        }

        /// <summary>
        /// Counts the children of the token: ["a","b"] gives 2, and an object counts its
        /// properties. A missing key, an empty array or a plain value gives 0.
        /// </summary>
        private static int GetPropertyCount(JObject jParser, string propertyName)
        {
            JToken propertyValue;
            int totalCount = 0;

            if (jParser.TryGetValue(propertyName, out propertyValue))
            {
                if (propertyValue.HasValues)
                {
                    foreach (var item in propertyValue)
                    {
                        totalCount++;
                    }
                }
            }
            return totalCount;
        }
    }
}
