using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tools.Tests
{
    /// <summary>
    /// Reaches a tool form's designer controls and handlers (private, as the designer makes them),
    /// pumps its messages while work it started on other threads comes back, and answers the
    /// message boxes it shows.
    /// </summary>
    internal static class FormDriver
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        public static T Control<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, Private).GetValue(form);
        }

        public static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, Private).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Runs the handler; every message box it shows is closed and kept as "caption: text".
        /// </summary>
        public static List<string> ClickAndAnswer(Form form, string handler)
        {
            List<string> shown = new List<string>();
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                answer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f != form).ToArray())
                    {
                        shown.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", Private)?.GetValue(box));
                        box.Close();
                    }
                };
                answer.Start();
                Click(form, handler);
            }
            return shown;
        }

        public static void PumpUntil(Func<bool> done, int seconds = 60)
        {
            DateTime limit = DateTime.UtcNow.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.UtcNow > limit)
                    throw new TimeoutException("The form did not finish in " + seconds + " s.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
