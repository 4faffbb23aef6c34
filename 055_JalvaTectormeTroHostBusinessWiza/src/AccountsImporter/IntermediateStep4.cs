using System.Linq;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter
{
    /// <summary>
    /// Fourth step of the accounts import: the mask of the codes, one group per level. With codes
    /// split by a character the mask uses that character (e.g. 99.999 with "."); with codes broken
    /// by position the mask marks its groups with dots and the character stays null.
    /// </summary>
    public class IntermediateStep4
    {
        private readonly IntermediateStep3 _intermediateStep3;
        private string _msgError;

        public IntermediateStep4(IntermediateStep3 intermediateStep3)
        {
            _intermediateStep3 = intermediateStep3;
            Mask = string.Empty;
            ArrMask = new string[0];
        }

        public string MsgError
        {
            get { return _msgError; }
        }

        public string Mask { get; private set; }

        /// <summary>
        /// The separator of the code levels; null when the codes are broken by position.
        /// </summary>
        public string Character { get; private set; }

        /// <summary>
        /// The groups of the mask, one per level; their lengths are the lengths of the levels.
        /// </summary>
        public string[] ArrMask { get; private set; }

        public bool ValidateStep(string mask, string character)
        {
            bool byCharacter = _intermediateStep3.CodeType.ToLower() == "caracter";
            if (byCharacter && (string.IsNullOrEmpty(character) || character.Length != 1))
            {
                _msgError = ResourceHelper.GetString("InformTheSeparatorCharacter");
                return false;
            }

            Character = byCharacter ? character : null;
            Mask = mask.Trim();
            ArrMask = Mask.Split((Character ?? ".").ToCharArray());
            if (Mask.Length == 0 || ArrMask.Any(level => level.Length == 0))
            {
                _msgError = ResourceHelper.GetString("InformAValidMask");
                return false;
            }
            return true;
        }
    }
}
