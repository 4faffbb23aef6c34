/*
 * Fetches the portal's print applications through the injected API client and converts each
 * returned model into a domain PrintApplication, together with its identification criteria. The
 * public GetPrintApplications makes the single remote call and loops over the report's
 * ChangedItems. The private overload maps one application. GetIdentificationCriterias maps its
 * criteria, and GetPrintApplicationIdentificationCriteriaType converts each criterion's type from
 * the shared sync enum to the domain enum. The only state the methods share is the API client and
 * logger set in the constructor, so calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.JobsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.JobsModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro360.Common.Sync.Domain.JobsModule.Models;
using IPrintApplication = tormeTro360.Common.Sync.Domain.JobsModule.Models.IPrintApplication;
using IPrintApplicationIdentificationCriteria = tormeTro360.Common.Sync.Domain.JobsModule.Models.IPrintApplicationIdentificationCriteria;
using PrintApplication = JalvaTec.tormeTro.Host._360.Domain.JobsModule.PrintApplication;
using PrintApplicationIdentificationCriteria = JalvaTec.tormeTro.Host._360.Domain.JobsModule.PrintApplicationIdentificationCriteria;
using PrintApplicationIdentificationCriteriaTypes = tormeTro360.Common.Sync.Domain.JobsModule.Models.PrintApplicationIdentificationCriteriaTypes;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class PrintApplicationsApiService : IPrintApplicationsApiService
    {
        private readonly PrintApplicationsApi _printApplicationsApi;
        private readonly Logger _logger;

        public PrintApplicationsApiService(PrintApplicationsApi printApplicationsApi)
        {
            _printApplicationsApi = printApplicationsApi;
            // The logger comes from the LOCALSYNC category, so all messages from this service go
            // to the same log as the other sync API services.
            _logger = Logger.GetLogger(LogType.LOCALSYNC);
        }

        public List<PrintApplication> GetPrintApplications(string identityToken)
        {
            _logger.Debug("Buscando aplicativos de impressão no portal 360.");

            // Only ChangedItems of the returned report is read here. Anything else the report
            // carries is not used by this method.
            ServerChangesReportModel<PrintApplicationModel> serverChangesReportModel =
                _printApplicationsApi.GetPrintApplications(identityToken);

            // This uses the LINQ Count() extension, which works on any enumerable ChangedItems,
            // not only a list.
            _logger.DebugFormat("Número de aplicativos de impressão encontrados no servidor: {0}.", serverChangesReportModel.ChangedItems.Count());

            List<PrintApplication> printApplications = new List<PrintApplication>();

            // Each item is taken as the shared IPrintApplication interface. The call below
            // therefore binds to the private overload that takes that interface, not recursively
            // to this string-taking method.
            foreach (IPrintApplication printApplicationModel in serverChangesReportModel.ChangedItems)
            {
                // The result list keeps the server's order, one domain object per changed item. An
                // exception while mapping any item stops the whole call.
                printApplications.Add(GetPrintApplications(printApplicationModel));

                _logger.Debug("Parse do aplicativo de impressão realizado com sucesso.");
            }

            return printApplications;
        }

        private PrintApplication GetPrintApplications(IPrintApplication printApplicationModel)
        {
            _logger.DebugFormat("Fazendo parse do aplicativo de impressão ({0}).", printApplicationModel.Name);

            _logger.DebugFormat("PrintApplication PrimaryKeyDC: {0}.", printApplicationModel.ID);

            // The criteria are mapped eagerly here, so a bad criterion type fails the mapping of
            // the whole application.
            PrintApplication printApplication = new PrintApplication
            {
                Name = printApplicationModel.Name,
                PrimaryKeyDC = printApplicationModel.ID,
                IdentificationCriterias = GetIdentificationCriterias(printApplicationModel.IdentificationCriterias)
            };

            return printApplication;
        }

        private List<PrintApplicationIdentificationCriteria> GetIdentificationCriterias(
            IEnumerable<IPrintApplicationIdentificationCriteria> identificationCriteriaModels)
        {
            _logger.Debug("Fazendo parse de identification criterias.");

            List<PrintApplicationIdentificationCriteria> parsedIdentificationCriteriaCollection = new List<PrintApplicationIdentificationCriteria>();

            // If identificationCriteriaModels is null, the foreach throws a
            // NullReferenceException. An empty sequence yields an empty list.
            foreach (IPrintApplicationIdentificationCriteria printApplicationIdentificationCriteriaModel in identificationCriteriaModels)
            {
                _logger.DebugFormat("PrintApplicationIdentificationCriteria Text {0}.", printApplicationIdentificationCriteriaModel.Text);
                _logger.DebugFormat("PrintApplicationIdentificationCriteria RemoveTextFromJobTitle {0}.", printApplicationIdentificationCriteriaModel.RemoveTextFromJobTitle);

                // Text and RemoveTextFromJobTitle are copied unchanged; only Type goes through a
                // conversion.
                parsedIdentificationCriteriaCollection.Add(new PrintApplicationIdentificationCriteria
                {
                    Type = GetPrintApplicationIdentificationCriteriaType(printApplicationIdentificationCriteriaModel.Type),
                    Text = printApplicationIdentificationCriteriaModel.Text,
                    RemoveTextFromJobTitle = printApplicationIdentificationCriteriaModel.RemoveTextFromJobTitle
                });
            }

            _logger.Debug("Parse de identification criterias realizado com sucesso.");

            return parsedIdentificationCriteriaCollection;
        }

        private Domain.JobsModule.PrintApplicationIdentificationCriteriaTypes GetPrintApplicationIdentificationCriteriaType(
            PrintApplicationIdentificationCriteriaTypes printApplicationIdentificationCriteriaType)
        {
            _logger.DebugFormat("PrintApplicationIdentificationCriteria Type {0}.", (int) printApplicationIdentificationCriteriaType);

            // A value passes if it has any one of the three flags set, and a combination of flags
            // passes too. The whole numeric value, including any other bits, is then carried
            // across unchanged.
            if (printApplicationIdentificationCriteriaType.HasFlag(PrintApplicationIdentificationCriteriaTypes.BY_TEXT) ||
                printApplicationIdentificationCriteriaType.HasFlag(PrintApplicationIdentificationCriteriaTypes.CHECK_BEGINNING_OF_TEXT) ||
                printApplicationIdentificationCriteriaType.HasFlag(PrintApplicationIdentificationCriteriaTypes.CHECK_ENDING_OF_TEXT))
            {
                // For an int-backed enum, GetHashCode returns the underlying number, so the domain
                // enum receives the same numeric value. The conversion therefore works by number,
                // not by name.
                return (Domain.JobsModule.PrintApplicationIdentificationCriteriaTypes)printApplicationIdentificationCriteriaType.GetHashCode();
            }

            // The exception reports the parameter name, the offending numeric value and the source
            // enum type. It propagates up through GetPrintApplications, so one unrecognized type
            // aborts the whole fetch.
            throw new System.ComponentModel.InvalidEnumArgumentException("printApplicationIdentificationCriteriaType",
                (int) printApplicationIdentificationCriteriaType,
                typeof(PrintApplicationIdentificationCriteriaTypes));
        }
    }
}
