using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Core.Components.UI.WizardControl
{
    /// <summary>
    /// Inner page: a white header band with the title, subtitle and the binding image on its
    /// right; the page's controls fill the rest.
    /// </summary>
    [ToolboxItem(false)]
    public class IntermediateStep : WizardStep
    {
        private const int HEADER_HEIGHT = 64;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(Brushes.White, 0, 0, Width, HEADER_HEIGHT);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, HEADER_HEIGHT, Width, HEADER_HEIGHT);
            int textWidth = Width - 24;
            if (BindingImage != null)
            {
                int size = HEADER_HEIGHT - 8;
                e.Graphics.DrawImage(BindingImage, new Rectangle(Width - size - 4, 4, size, size));
                textWidth -= size + 4;
            }
            DrawTexts(e.Graphics, new Rectangle(16, 8, textWidth, HEADER_HEIGHT - 12), 8.25f);
        }
    }
}
