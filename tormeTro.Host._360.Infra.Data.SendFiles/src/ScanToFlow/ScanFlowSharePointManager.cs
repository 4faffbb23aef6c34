/*
 * Puts a scanned file into a SharePoint document library with two REST calls on one HttpClient.
 * The digest call has to come first, because the add call carries its value in the X-RequestDigest
 * header. EscapePath percent-encodes the folder path one segment at a time. The calls block on
 * .Result, so a failed request surfaces wrapped in an AggregateException.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow
{
    /// <summary>
    /// Uploads through the SharePoint REST API of the site, logged in with the destination's
    /// account: a form digest from _api/contextinfo, then Files/add on the folder
    /// docLibrary/destinationPath of the site.
    /// </summary>
    public class ScanFlowSharePointManager : IScanFlowSharePointManager
    {
        public void Upload(FileInfo fileInfo, ScanFlowSharePointSettings scanFlowSharePointSettings, String siteFullAddress, String docLibrary, String destinationPath, bool overwrite = true)
        {
            var site = siteFullAddress.TrimEnd('/');
            var folder = new Uri(site).AbsolutePath.TrimEnd('/') + "/" + docLibrary.Trim('/');
            if (!string.IsNullOrWhiteSpace(destinationPath))
                folder += "/" + destinationPath.Trim('/');

            var handler = new HttpClientHandler { Credentials = new NetworkCredential(scanFlowSharePointSettings.Login, scanFlowSharePointSettings.DecryptedPassword) };
            using (var client = new HttpClient(handler))
            {
                // The verbose OData format wraps the reply in "d", which is the root the digest
                // token path below expects.
                client.DefaultRequestHeaders.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/json;odata=verbose"));

                var contextInfo = client.PostAsync(site + "/_api/contextinfo", new StringContent(string.Empty)).Result;
                contextInfo.EnsureSuccessStatusCode();
                var digest = (string)JObject.Parse(contextInfo.Content.ReadAsStringAsync().Result).SelectToken("d.GetContextWebInformation.FormDigestValue");

                // Single quotes are doubled because both values sit inside OData string literals.
                // The values are percent-encoded afterwards.
                var address = string.Format("{0}/_api/web/GetFolderByServerRelativeUrl('{1}')/Files/add(url='{2}',overwrite={3})",
                    site, EscapePath(folder.Replace("'", "''")), Uri.EscapeDataString(fileInfo.Name.Replace("'", "''")), overwrite ? "true" : "false");
                // The whole file is read into memory as the request body.
                var content = new ByteArrayContent(File.ReadAllBytes(fileInfo.FullName));
                content.Headers.Add("X-RequestDigest", digest);
                client.PostAsync(address, content).Result.EnsureSuccessStatusCode();
            }
        }

        private static string EscapePath(string path)
        {
            // Splitting on '/' keeps the separators literal while each segment is encoded. For
            // example, "/sites/a b" gives "/sites/a%20b".
            return string.Join("/", path.Split('/').Select(Uri.EscapeDataString));
        }
    }
}
