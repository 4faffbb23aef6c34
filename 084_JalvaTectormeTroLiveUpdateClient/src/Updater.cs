/*
 * Exposes static service methods that let a remote agent ask whether a newer package exists and
 * report how its update went. RequestTormeTroAgentUpdate loads LiveUpdateSettings, picks a newer
 * package and logs a Requested or NoUpdateAvailable entry. SaveTormeTroAgentUpdateResult logs
 * Updated or NotUpdated. Both write through SaveUpdateResultToXml to a per-machine record and
 * return "1" on success, or "0" with the exception message in errorDescription.
 */
using JalvaTec.DCS.Services;
using JalvaTec.tormeTro.LiveUpdate.Client.Business;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Proxy
{
    [DCSServiceClass]
    public class Updater
    {
        private const string _agentName = "tormeTro.Agent";

        [DCSServiceMethod]
        public static string IsItWorking()
        {
            Tracer T = new Tracer("traceLiveUpdateDCSProxyDLL.txt");
            T.Write("Entrou IsItWorking");
            return "1";
        }

        [DCSServiceMethod]
        public static string RequestTormeTroAgentUpdate(string installedVersion, string machineName, string strongName, out string hasAvailableVersion, out string availableVersion, out string fileName, out string errorDescription)
        {
            // The out values are set before the try so every return path, including the catch
            // branches, leaves them defined; "0" means no update was found.
            hasAvailableVersion = "0";
            availableVersion = string.Empty;
            errorDescription = string.Empty;
            fileName = string.Empty;

            try
            {
                var settings = new LiveUpdateSettings();
                settings.Load();

                var instV = new Version(installedVersion);

                // Sorting ascending makes the first package above the installed version the
                // smallest newer one: installed 1.2.0 with packages 1.5, 1.1 and 1.3 yields 1.3. A
                // malformed version string throws and is caught below, returning "0".
                var updatablePackages = settings.tormeTroAgentSettings.PackagesList.OrderBy(p => new Version(p.PackageVersion)).ToList();
                foreach (var pack in updatablePackages)
                {
                    var result = new Version(pack.PackageVersion).CompareTo(instV);
                    if (result > 0)
                    {
                        hasAvailableVersion = "1";
                        fileName = pack.FileName;
                        availableVersion = pack.PackageVersion;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                errorDescription = e.Message;
                return "0";
            }

            // hasAvailableVersion is only ever "0" or "1" here, so the integer-to-boolean
            // conversion picks Requested or NoUpdateAvailable.
            var updateResult = new UpdateResult(installedVersion, availableVersion, DateTime.Now, null, Convert.ToBoolean(Convert.ToInt32(hasAvailableVersion)) ? ActionType.Requested : ActionType.NoUpdateAvailable);

            try
            {
                SaveUpdateResultToXml(machineName, strongName, updateResult);
            }
            catch (Exception e)
            {
                errorDescription = e.Message;
                return "0";
            }

            return "1";
        }

        [DCSServiceMethod]
        public static string SaveTormeTroAgentUpdateResult(string machineName, string strongName, string updatedVersion, string succeed, string updateDescription, out string errorDescription)
        {
            errorDescription = string.Empty;

            // Any nonzero integer in succeed counts as Updated and null counts as zero;
            // non-numeric text throws here, before the try block.
            var updateResult = new UpdateResult(null, updatedVersion, DateTime.Now, updateDescription, Convert.ToBoolean(Convert.ToInt32(succeed)) ? ActionType.Updated : ActionType.NotUpdated);

            try
            {
                SaveUpdateResultToXml(machineName, strongName, updateResult);
            }
            catch (Exception e)
            {
                errorDescription = e.Message;
                return "0";
            }

            return "1";
        }

        private static void SaveUpdateResultToXml(string machineName, string strongName, UpdateResult updateResult)
        {
            var xmlMachine = new Machine(machineName, strongName);

            try
            {
                // The machine's existing record is loaded first so the new entry is appended to
                // its history instead of replacing it.
                xmlMachine.Load();
                xmlMachine.UpdatesList.Add(updateResult);
                xmlMachine.Save();
            }
            catch (Exception e)
            {
                // The rethrown exception keeps only the inner message text, which callers copy
                // into errorDescription.
                throw new Exception("Erro ao salvar registro de atualização em xml de máquina. " + e.Message);
            }
        }
    }
}
