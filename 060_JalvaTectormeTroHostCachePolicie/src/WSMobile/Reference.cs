/*
 * Declares handler delegates for the completion events of the asynchronous web service calls
 * GetInfo, GetQuotasHistory and IsItWorking. Each handler receives the sender and the matching
 * CompletedEventArgs type for that call.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.WSMobile
{

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute(
        "System.Web.Services", "4.8.3752.0"
    )]
    public delegate void GetInfoCompletedEventHandler(object sender, GetInfoCompletedEventArgs e);
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute(
        "System.Web.Services", "4.8.3752.0"
    )]
    public delegate void GetQuotasHistoryCompletedEventHandler(object sender, GetQuotasHistoryCompletedEventArgs e);
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute(
        "System.Web.Services", "4.8.3752.0"
    )]
    public delegate void IsItWorkingCompletedEventHandler(object sender, IsItWorkingCompletedEventArgs e);
}
