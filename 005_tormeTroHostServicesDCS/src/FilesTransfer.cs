/*
 * Reports, as the string "true" or "false", whether a named file exists inside a directory that
 * the machine registry maps to the given box name.
 */
using JalvaTec.DCS.Services;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security;
using Microsoft.Win32;

namespace tormeTro.Host.ServicesDCS
{
    [DCSServiceClass]
    public class FilesTransfer
    {
        [DCSServiceMethod]
        public static string CommitFile(string _fileName, string _fileBox)
        {

            // A missing key gives null and a missing value gives "", so both become an empty path
            // and the method answers "false".
            string dir = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\JalvaTec\DCSServer\FileBoxes", _fileBox, "") ?? "";
            if (dir.Length > 0)
            {
                string f = dir + "\\" + _fileName;
                if (File.Exists(f))
                    return "true";
            }
            return "false";
        }
    }
}
