namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.UI { public class FileImporterWizard : System.Windows.Forms.Form {} public class AdImporterWizard : System.Windows.Forms.Form {} }
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.SelectableAccountsImporter.UI { public class SelectableAccountsImportWizard : System.Windows.Forms.Form {} }
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync.UI { public class BaseWizardForm : System.Windows.Forms.Form {} }
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter { public class IntermediateStep2 {} public class IntermediateStep3 {} public class IntermediateStep4 {} }
