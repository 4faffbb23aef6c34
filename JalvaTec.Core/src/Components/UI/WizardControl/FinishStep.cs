using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Core.Components.UI.WizardControl
{
    /// <summary>
    /// Last page, laid out like the welcome page: a banner on the left, texts to its right.
    /// </summary>
    [ToolboxItem(false)]
    public class FinishStep : WizardStep
    {
        public FinishStep()
        {
            BackColor = Color.White;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (BindingImage != null)
            {
                e.Graphics.DrawImage(BindingImage, new Rectangle(0, 0, StartStep.BANNER_WIDTH, Height));
            }
            if (Title.Length > 0 || Subtitle.Length > 0)
            {
                DrawTexts(e.Graphics, new Rectangle(StartStep.BANNER_WIDTH + 8, 12, Width - StartStep.BANNER_WIDTH - 16, Height - 24), 12f);
            }
        }
    }
}
