using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter
{
    /// <summary>
    /// Third step of the accounts import: whether the accounts are nested by their codes, and how
    /// a code shows its levels: by fixed positions ("Break", e.g. 01002 for 01 then 002) or
    /// separated by a character ("Caracter", e.g. 01.002).
    /// </summary>
    public class IntermediateStep3
    {
        private readonly IntermediateStep2 _intermediateStep2;
        private string _msgError;

        public IntermediateStep3(IntermediateStep2 intermediateStep2)
        {
            _intermediateStep2 = intermediateStep2;
            CodeType = string.Empty;
        }

        public string MsgError
        {
            get { return _msgError; }
        }

        public bool DefinyHierarchy { get; private set; }

        /// <summary>
        /// "Break" or "Caracter".
        /// </summary>
        public string CodeType { get; private set; }

        /// <summary>
        /// Nesting by code needs the code column.
        /// </summary>
        public bool ValidateStep(bool definyHierarchy, string codeType)
        {
            DefinyHierarchy = definyHierarchy;
            CodeType = codeType;
            if (definyHierarchy && _intermediateStep2.PosCode < 0)
            {
                _msgError = ResourceHelper.GetString("ToDefineHierarchyChooseCodeColumn");
                return false;
            }
            return true;
        }
    }
}
