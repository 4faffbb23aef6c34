/*
 * Names the two transports GetCallHelper can choose between: a DCS channel or a Nancy HTTP route.
 */
namespace tormeTro.Host.Tools.TroubleshootTool
{
    public enum CallProviderType
    {
        DCS = 0,
        Nancy
    }
}
