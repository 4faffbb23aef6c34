using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Asks for the contact written to the printer (sysContact).
    /// </summary>
    public class FormSetContactName : FormSetMibValue
    {
        public FormSetContactName(string contactName)
            : base(ResourceHelper.GetString("GPVContactName"), contactName)
        {
            Name = "FormSetContactName";
        }
    }
}
