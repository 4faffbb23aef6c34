using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Core.Components.UI.WizardControl
{
    /// <summary>
    /// Welcome page: the binding image fills a banner on the left, the title and subtitle stand to
    /// its right.
    /// </summary>
    [ToolboxItem(false)]
    public class StartStep : WizardStep
    {
        internal const int BANNER_WIDTH = 164;

        private Image _icon;

        public StartStep()
        {
            BackColor = Color.White;
        }

        /// <summary>
        /// Small picture drawn at the top right corner of the page.
        /// </summary>
        public Image Icon
        {
            get { return _icon; }
            set { _icon = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (BindingImage != null)
            {
                e.Graphics.DrawImage(BindingImage, new Rectangle(0, 0, BANNER_WIDTH, Height));
            }
            if (Icon != null)
            {
                e.Graphics.DrawImage(Icon, new Rectangle(Width - Icon.Width - 8, 8, Icon.Width, Icon.Height));
            }
            DrawTexts(e.Graphics, new Rectangle(BANNER_WIDTH + 8, 12, Width - BANNER_WIDTH - 16, Height - 24), 12f);
        }
    }
}
