using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tools.Tests
{
    /// <summary>
    /// Reaches a tool form's designer controls and handlers (private, as the designer makes them)
    /// and pumps its messages while work it started on other threads comes back.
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

        public static void PumpUntil(Func<bool> done, int seconds = 30)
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
