/*
 * Reports the SDK version and starts, stops or restarts the service hosting the agent. Each
 * control method picks the Windows path when EnviromentSettings.Instance is the Windows helper and
 * treats anything else as Linux. Windows runs CMD with NET STOP/START and the quoted service name.
 * Linux runs bash with sudo systemctl. Restart and Stop return a BusinessException on every path,
 * whose message is the wait failure or the command's standard error, possibly empty. Start returns
 * a Result that succeeds only when the wait completes and the exit code is zero.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;
using dalvaLin.Agent.SDK.Common.Exceptions;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Setup;

namespace dalvaLin.Agent.SDK.Modules.Agent.Services
{
    internal static class SDKService
    {
        /// <summary>
        /// Rejects a double quote, a percent sign, CR and LF. In the CMD command line a quote would
        /// end the quoted name, and a percent sign starts variable expansion.
        /// </summary>
        private static readonly Regex UnsafeWindowsServiceNameCharacters = new Regex("[\"%\\r\\n]");
        private static readonly Regex LinuxServiceNamePattern = new Regex(@"^[A-Za-z0-9_.@:\-]+$");

        /// <summary>
        /// Reads the product version from the version resource of the assembly this code runs in,
        /// not from the host application.
        /// </summary>
        public static string GetVersion()
        {
            var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return versionInfo.ProductVersion;
        }

        /// <summary>
        /// The service name is used only on Windows. On Linux the systemd unit is found from the
        /// current process id.
        /// </summary>
        public static BusinessException Restart(string serviceName)
        {
            AgentSDK.Log.Information("Initializing attempt to restart service {serviceName}", serviceName);
            if (!(EnviromentSettings.Instance is EnviromentSettingsHelper.WindowsEnviromentSettingsHelper))
            {
                return RestartLinux();
            }
            return RestartWindows(serviceName);
        }

        private static BusinessException RestartWindows(string serviceName)
        {
            // A null name skips the character check.
            if (serviceName != null && UnsafeWindowsServiceNameCharacters.IsMatch(serviceName))
            {
                return new RestartUnhandledException("Invalid service name.");
            }

            // A single & in CMD runs NET START after NET STOP whatever the stop's result, so both
            // steps run in one process.
            var startInfo = new ProcessStartInfo
            {
                FileName = "CMD",
                Arguments = $"/C NET STOP \"{serviceName}\" & NET START \"{serviceName}\"",
                RedirectStandardError = true,
                UseShellExecute = false
            };
            using var restartProcess = Process.Start(startInfo);
            // Wrapping the wait lets a failure reach the message instead of propagating. Standard
            // error is read only after the wait, so it holds the whole output.
            var resultWaitingProcess = Result.Run(() => restartProcess.WaitForExit());
            return new RestartUnhandledException(resultWaitingProcess.IsFailure
                ? resultWaitingProcess.Failure.Message
                : restartProcess.StandardError.ReadToEnd());
        }

        private static BusinessException RestartLinux()
        {
            // A process id of 0 means the id could not be found, and no command is run.
            var processId = EnviromentSettings.Instance.GetProcessId();
            if (processId != 0)
            {
                // "ps -o unit= PID" prints the systemd unit owning this process with no header
                // line, so systemctl restarts the unit that contains the agent.
                var startInfo = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    Arguments = $"-c \" sudo systemctl restart $(ps -o unit= {processId}) \"",
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using var restartProcess = Process.Start(startInfo);
                var resultWaitingProcess = Result.Run(() => 
                    restartProcess.WaitForExit());
                return new RestartUnhandledException(resultWaitingProcess.IsFailure
                    ? resultWaitingProcess.Failure.Message
                    : restartProcess.StandardError.ReadToEnd());
            }

            return new RestartUnhandledException("Failed to retrieve the current " +
                                                 "process ID to restart the agent.");
        }
        
        /// <summary>
        /// Same platform choice and return rule as Restart, but only stops the service.
        /// </summary>
        public static BusinessException Stop(string serviceName)
        {
            AgentSDK.Log.Information("Initializing attempt to stop service {serviceName}", serviceName);
            if (!(EnviromentSettings.Instance is EnviromentSettingsHelper.WindowsEnviromentSettingsHelper))
            {
                return StopLinux();
            }
            return StopWindows(serviceName);
        }

        private static BusinessException StopWindows(string serviceName)
        {
            if (serviceName != null && UnsafeWindowsServiceNameCharacters.IsMatch(serviceName))
            {
                return new StopUnhandledException("Invalid service name.");
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = "CMD",
                Arguments = $"/C NET STOP \"{serviceName}\"",
                RedirectStandardError = true,
                UseShellExecute = false
            };
            using var stopProcess = Process.Start(startInfo);
            var  resultWaitingProcess = Result.Run(() => stopProcess.WaitForExit());
            return new StopUnhandledException(resultWaitingProcess.IsFailure
                ? resultWaitingProcess.Failure.Message
                : stopProcess.StandardError.ReadToEnd());
        }

        private static BusinessException StopLinux()
        {
            // As in RestartLinux, a process id of 0 ends in the failure message without running
            // anything.
            var processId = EnviromentSettings.Instance.GetProcessId();
            if (processId != 0)
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    Arguments = $"-c \" sudo systemctl stop $(ps -o unit= {processId}) \"",
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using var stopProcess = Process.Start(startInfo);
                var resultWaitingProcess = Result.Run(() => stopProcess.WaitForExit());
                return new StopUnhandledException(resultWaitingProcess.IsFailure
                    ? resultWaitingProcess.Failure.Message
                    : stopProcess.StandardError.ReadToEnd());
            }

            return new StopUnhandledException("Failed to retrieve the current " +
                                              "process ID to stop the agent.");
        }

        /// <summary>
        /// Unlike Restart and Stop, the name is required on both platforms. A null or whitespace
        /// name fails here before any platform check.
        /// </summary>
        public static Result<BusinessException, Unit> Start(string serviceName)
        {
            AgentSDK.Log.Information("Initializing attempt to start service {serviceName}", serviceName);
            if (string.IsNullOrWhiteSpace(serviceName))
            {
                AgentSDK.Log.Error("Failed to start service, service name is null or empty");
                return new StartUnhandledException("Failed to start service, service name is null or empty");
            }

            if (!(EnviromentSettings.Instance is EnviromentSettingsHelper.WindowsEnviromentSettingsHelper))
            {
                return StartLinux(serviceName);
            }
            return StartWindows(serviceName);
        }

        private static Result<BusinessException, Unit> StartWindows(string serviceName)
        {
            if (serviceName != null && UnsafeWindowsServiceNameCharacters.IsMatch(serviceName))
            {
                return new StartUnhandledException("Invalid service name.");
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = "CMD",
                Arguments = $"/C NET START \"{serviceName}\"",
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var startProcess = Process.Start(startInfo);
            var resultWaitingProcess = Result.Run(() => startProcess.WaitForExit());
            // Success means the wait completed and the command exited with code zero; otherwise
            // the wait failure or standard error is returned.
            if (resultWaitingProcess.IsFailure || startProcess.ExitCode != 0)
            {
                return new StartUnhandledException(resultWaitingProcess.IsFailure
                    ? resultWaitingProcess.Failure.Message
                    : startProcess.StandardError.ReadToEnd());
            }
            return Unit.Successful;
        }

        private static Result<BusinessException, Unit> StartLinux(string serviceName)
        {
            // The name is joined unquoted into the bash -c string, so only the Linux pattern's
            // characters get through. The ?? makes a null name fail the match instead of throwing.
            if (!LinuxServiceNamePattern.IsMatch(serviceName ?? string.Empty))
            {
                return new StartUnhandledException("Invalid service name.");
            }

            var startInfo = new ProcessStartInfo
            {
                FileName = "/bin/bash",
                Arguments = "-c \" sudo systemctl start " + serviceName + " \"",
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var startProcess = Process.Start(startInfo);
            var resultWaitingProcess = Result.Run(() => startProcess.WaitForExit());
            // Same success rule as the Windows start: the wait must complete and the exit code
            // must be zero.
            if (resultWaitingProcess.IsFailure || startProcess.ExitCode != 0)
            {
                return new StartUnhandledException(resultWaitingProcess.IsFailure
                    ? resultWaitingProcess.Failure.Message
                    : startProcess.StandardError.ReadToEnd());
            }

            return Unit.Successful;
        }
    }
}
