using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;

namespace JalvaTec.Core.Win32
{
    /// <summary>
    /// Localizes a form: applies the configured language to the current thread and reapplies the
    /// form's own localized resources, when it has any, for that language.
    /// </summary>
    public static class GlobalizationForms
    {
        public static void LocalizeResources(Control form)
        {
            GlobalizationSettings.InitializeCulture();

            ComponentResourceManager resources = new ComponentResourceManager(form.GetType());
            try
            {
                resources.ApplyResources(form, "$this");
            }
            catch (MissingManifestResourceException)
            {
                // The form has no resources of its own: the culture alone is set.
                return;
            }
            ApplyResources(resources, form.Controls);
        }

        private static void ApplyResources(ComponentResourceManager resources, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (!string.IsNullOrEmpty(control.Name))
                {
                    resources.ApplyResources(control, control.Name);
                }
                ApplyResources(resources, control.Controls);
            }
        }
    }
}
