/*
 * Models an error reply named Access_Error; errorId defaults to 0 and the description to an empty
 * string.
 */
namespace tormeTro.Host.Tools.TroubleshootTool.HostModule.Models
{
    public class AccessError
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public int errorId { get; set; }
        public string errorDescription { get; set; }

        public AccessError()
        {
            objectName = "Access_Error";
            version = "1.0.0";
            errorDescription = "";
        }
    }
}
