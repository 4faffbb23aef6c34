using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Administration.ContractManager
{
    public partial class FrmMain
    {
        /// <summary>
        /// Mono turns a dialog's owner's Enabled off in Form.ShowDialog and back on in the dialog's
        /// Form.OnFormClosed, around every dialog and message box; .NET does not. Passed on, that
        /// would run FrmMain_EnabledChanged after every question: the file would be reloaded and the
        /// grids rebuilt before the answer is acted on (losing the selected printers), and with no
        /// company registered the "no registered companies" message would open again each time it
        /// is closed. Such changes reach every other listener, but not FrmMain_EnabledChanged.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!IsSetAroundDialog())
            {
                base.OnEnabledChanged(e);
                return;
            }

            this.EnabledChanged -= this.FrmMain_EnabledChanged;
            try
            {
                base.OnEnabledChanged(e);
            }
            finally
            {
                this.EnabledChanged += this.FrmMain_EnabledChanged;
            }
        }

        private static bool IsSetAroundDialog()
        {
            // Skipping this method, 0 is OnEnabledChanged, 1 the Enabled setter, 2 its caller.
            StackFrame[] frames = new StackTrace(1, false).GetFrames();
            if (frames == null || frames.Length < 3)
                return false;
            MethodBase setter = frames[1].GetMethod();
            MethodBase caller = frames[2].GetMethod();
            return setter != null && setter.Name == "set_Enabled" &&
                   caller != null && caller.DeclaringType == typeof(Form) &&
                   (caller.Name == "ShowDialog" || caller.Name == "OnFormClosed");
        }
    }
}
