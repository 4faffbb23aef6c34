/*
 * Lets container setup start the remote-settings job by forwarding the call to the container's
 * TasksService.
 */
namespace dalvaLin.Agent.SDK.Modules.RemoteSettings
{
    internal static class RemoteSettingsExtension
    {
        internal static void UseRemoteSettingsTask(this SDKContainer container)
        {
            container.TasksService.UseRemoteSettingsTask();
        }
    }
}
