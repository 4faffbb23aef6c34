using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Asks for the location written to the printer (sysLocation).
    /// </summary>
    public class FormSetLocation : FormSetMibValue
    {
        public FormSetLocation(string location)
            : base(ResourceHelper.GetString("Location"), location)
        {
            Name = "FormSetLocation";
        }
    }
}
