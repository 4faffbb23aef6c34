/*
 * Keeps events that could not be sent as one JSON file each in an events subfolder of the given
 * directory. WriteBufferFile adds a file, ReadBufferFiles returns the parsed events keyed by full
 * path, and RemoveBufferFiles deletes the paths the caller passes back after a successful resend.
 */
using dalvaLin.Agent.SDK.Common;
using dalvaLin.Agent.SDK.Modules.Event.Api.Options;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace dalvaLin.Agent.SDK.Modules.Event.Buffer;

/// <summary>
/// Service to write and read events waiting to be send in text files
/// </summary>
internal class EventBufferService
{
    private readonly string _pathDirectory;
    public EventBufferService(string pathDirectory)
    {
        // All reads, writes and deletes use this subfolder, not the directory passed in.
        _pathDirectory = Path.Combine(pathDirectory, "events");
    }
    public void WriteBufferFile(AgentSendEventOptions eventSend)
    {
        if (!Directory.Exists(_pathDirectory))
        {
            Directory.CreateDirectory(_pathDirectory);
        }

        // Each event goes into its own file, named after the UTC time to the millisecond followed
        // by a unique suffix, so writes within the same millisecond get distinct names.
        File.WriteAllText(CreateFileName(_pathDirectory), JsonConvert.SerializeObject(eventSend));
    }

    public Dictionary<string, AgentSendEventOptions> ReadBufferFiles()
    {
        Dictionary<string, AgentSendEventOptions> eventsFileNames = new Dictionary<string, AgentSendEventOptions>();

        if (Directory.Exists(_pathDirectory))
        {
            // Only .txt files are picked up, matching the extension CreateFileName gives.
            var filesPaths = Directory.GetFiles(_pathDirectory, "*.txt");

            foreach (var filePath in filesPaths)
            {
                AgentSendEventOptions eventData;
                try
                {
                    var fileData = File.ReadAllText(filePath);
                    eventData = Newtonsoft.Json.JsonConvert.DeserializeObject<AgentSendEventOptions>(fileData);
                }
                catch (IOException)
                {
                    // A file that cannot be read or parsed is skipped and left on disk, so it is
                    // tried again on every later read.
                    continue;
                }
                catch (JsonException)
                {
                    continue;
                }
                if (eventData != null)
                {
                    eventsFileNames.Add(filePath, eventData);
                }
            }
        }

        // Returns null instead of an empty dictionary, so callers must check for null.
        return eventsFileNames.Count > 0 ? eventsFileNames : null;
    }
    public void RemoveBufferFiles(List<string> filesNames)
    {
         if (Directory.Exists(_pathDirectory))
        {
            foreach (var filePath in filesNames)
            { 
                // Each entry is expected to be a full path as returned in the ReadBufferFiles
                // keys.
                File.Delete(filePath);    
            }           
        }
    }
    private string CreateFileName(string pathDirectory)
    {
        return pathDirectory + $"/{DateTime.UtcNow.ToString("yyyyMMddTHH-mm-ss-fff")}-{Guid.NewGuid().ToString("N")}.txt";
    }
}
