/*
 * Exposes scan-flow triggers over HTTP. Each of the two POST routes runs one service operation and
 * answers 200, and a GET route reports whether the destination manager is executing.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using Nancy;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class ScanFlowModule : NancyModule
    {
        public ScanFlowModule(IScanFlowFilesService scanFlowFilesService, IScanFlowDestinationManager scanFlowDestinationManager)
                : base("/JalvaTec/tormeTro/Host/ScanFlow/")
        {
            Post("ClearObsoleteFiles", parameters =>
            {
                scanFlowFilesService.ClearObsoleteFilesFromFolder();
                return HttpStatusCode.OK;
            });

            Post("SendCommittedFiles", parameters =>
            {
                // The 200 is sent only after SendCommittedFiles returns. An exception from it
                // reaches Nancy instead.
                scanFlowDestinationManager.SendCommittedFiles();
                return HttpStatusCode.OK;
            });

            Get("IsExecuting", parameters =>
            {
				// The manager's value is returned unchanged, and Nancy builds the response from
				// it.
				return scanFlowDestinationManager.IsExecuting();
            });
		}
    }
}
