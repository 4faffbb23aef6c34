/*
 * Stores settings objects as JSON files in a settings folder under the SDK work folder, with one
 * fixed file name for each supported type. Every read, write and existence check first maps the
 * type to its path, creating the folder if needed, and any other type yields a
 * FileNotFoundException failure.
 */
using Newtonsoft.Json;
using dalvaLin.Agent.SDK.Common.Exceptions;
using dalvaLin.Agent.SDK.Modules.Agent;
using dalvaLin.Agent.SDK.Modules.RemoteSettings;
using dalvaLin.Agent.SDK.Setup;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;
using System.IO;
using System.Linq;
using Unit = dalvaLin.DesignPatterns.Results.Unit;

namespace dalvaLin.Agent.SDK.Services
{
    internal class SettingsFileService
    {
        public virtual Result<BusinessException, bool> VerifyExistsFile<TSource>()
        {
            var filePath = GetOptionsFilePath<TSource>();
            if (filePath.IsFailure)
            {
                return filePath.Failure;
            }

            return File.Exists(filePath.Success);
        }

        public virtual Result<BusinessException, TSource> ReadFromFile<TSource>()
        {
            var filePath = GetOptionsFilePath<TSource>();
            if (filePath.IsFailure)
            {
                return filePath.Failure;
            }

            var file = filePath.Success;
            if (!File.Exists(file))
            {
                // A missing file is not a failure. The result succeeds with default(TSource),
                // which is null for these classes, so callers must handle a null Success.
                return default(TSource);
            }

            var options = File.ReadAllText(file);
            return JsonConvert.DeserializeObject<TSource>(options);
        }

        public Result<BusinessException, Unit> CreateOrUpdateFile<TSource>(TSource options)
        {
            var filePath = GetOptionsFilePath<TSource>();
            if (filePath.IsFailure)
            {
                return filePath.Failure;
            }

            // WriteAllText replaces the whole file, so each save overwrites the previous settings
            // completely.
            File.WriteAllText(filePath.Success, JsonConvert.SerializeObject(options));
            return Unit.Successful;
        }

        public void DeleteSettingsFiles()
        {
            // Removes every file in the settings folder, including both settings files. A missing
            // folder is a no-op.
            var directoryPath = Path.Combine(AgentSDK.Configuration.WorkFolder, "settings");

            if (!Directory.Exists(directoryPath))
            {
                return;
            }

            var files = Directory.GetFiles(directoryPath);
            files.ToList()
                .ForEach(File.Delete);
        }

        private Result<BusinessException, string> GetOptionsFilePath<TSource>()
        {
            // The folder is created here, so writes never fail because the directory is missing.
            var folderPath = Path.Combine(AgentSDK.Configuration.WorkFolder, "settings");
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            var filePath = folderPath;
            if (typeof(TSource) == typeof(SDKRemoteSettings))
            {
                // File names carry no extension, and only these two types have a mapping.
                filePath =  Path.Combine(filePath, "sdk-remote-settings");
            }
            else if (typeof(TSource) == typeof(SDKAgentAuthSettings))
            {
                filePath = Path.Combine(filePath, "sdk-auth-settings");
            }
            else
            {
                // The cast makes the Result conversion treat the exception as the failure side.
                return (BusinessException)new FileNotFoundException<TSource>();
            }

            return filePath;
        }
    }
}
