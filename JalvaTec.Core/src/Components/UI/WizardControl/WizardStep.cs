using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Core.Components.UI.WizardControl
{
    /// <summary>
    /// One page of a <see cref="WizardControl"/>: a panel that holds the page's controls and draws
    /// its title, subtitle and image.
    /// </summary>
    [ToolboxItem(false)]
    public class WizardStep : Panel
    {
        private string _title = string.Empty;
        private string _subtitle = string.Empty;
        private Image _bindingImage;

        public WizardStep()
        {
            Dock = DockStyle.Fill;
            BackColor = SystemColors.Control;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string Title
        {
            get { return _title; }
            set { _title = value ?? string.Empty; Invalidate(); }
        }

        public string Subtitle
        {
            get { return _subtitle; }
            set { _subtitle = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>
        /// Picture of the page: the side banner of the start and finish pages, the header picture
        /// of intermediate pages.
        /// </summary>
        public Image BindingImage
        {
            get { return _bindingImage; }
            set { _bindingImage = value; Invalidate(); }
        }

        protected void DrawTexts(Graphics graphics, Rectangle bounds, float titleSize)
        {
            using (Font titleFont = new Font(Font.FontFamily, titleSize, FontStyle.Bold))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                SizeF titleArea = graphics.MeasureString(Title.Trim('\r', '\n'), titleFont, bounds.Width);
                graphics.DrawString(Title.Trim('\r', '\n'), titleFont, brush, bounds);
                Rectangle subtitleBounds = new Rectangle(bounds.X + 8, bounds.Y + (int)titleArea.Height + 4, bounds.Width - 8, bounds.Height - (int)titleArea.Height - 4);
                graphics.DrawString(Subtitle.Trim('\r', '\n'), Font, brush, subtitleBounds);
            }
        }
    }
}
