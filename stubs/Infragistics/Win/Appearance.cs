// Stand-in for Infragistics WinForms (Infragistics.Win): Appearance and FontData, the look of a tool,
// cell, node or explorer-bar item. The controls of this stand-in draw with the standard WinForms
// controls and use Image, BackColor, ForeColor and FontData.Bold; the other properties the designer
// code sets are kept but change nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Colours, image and font of an element.
    /// </summary>
    public class Appearance
    {
        private object _image;
        private object _imageBackground;
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private readonly FontData _fontData;

        public Appearance()
        {
            _fontData = new FontData(this);
        }

        public Appearance(string key)
            : this()
        {
            Key = key;
        }

        /// <summary>Raised when a property that the controls draw with changes.</summary>
        internal event EventHandler Changed;

        internal void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public string Key { get; set; }

        /// <summary>An Image, or an int index into the owning control's image list.</summary>
        public object Image
        {
            get { return _image; }
            set
            {
                _image = value;
                OnChanged();
            }
        }

        /// <summary>An image drawn as the element's background.</summary>
        public object ImageBackground
        {
            get { return _imageBackground; }
            set
            {
                _imageBackground = value;
                OnChanged();
            }
        }

        public Color BackColor
        {
            get { return _backColor; }
            set
            {
                _backColor = value;
                OnChanged();
            }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set
            {
                _foreColor = value;
                OnChanged();
            }
        }

        public FontData FontData
        {
            get { return _fontData; }
        }

        public Color BackColor2 { get; set; }

        public Color BorderColor { get; set; }

        public GradientStyle BackGradientStyle { get; set; }

        public GradientAlignment BackGradientAlignment { get; set; }

        public Cursor Cursor { get; set; }

        public TextTrimming TextTrimming { get; set; }

        public Alpha ThemedElementAlpha { get; set; }

        public HAlign TextHAlign { get; set; }

        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
        }

        public HAlign ImageHAlign { get; set; }

        /// <summary>The image as an Image, looked up in <paramref name="images"/> when it is an index.</summary>
        internal Image GetImage(ImageList images)
        {
            Image image = _image as Image;
            if (image != null)
                return image;
            if (_image is int && images != null && (int)_image >= 0 && (int)_image < images.Images.Count)
                return images.Images[(int)_image];
            return null;
        }
    }

    /// <summary>
    /// Font settings of an Appearance.
    /// </summary>
    public class FontData
    {
        private readonly Appearance _owner;
        private DefaultableBoolean _bold;

        internal FontData(Appearance owner)
        {
            _owner = owner;
        }

        public DefaultableBoolean Bold
        {
            get { return _bold; }
            set
            {
                _bold = value;
                _owner.OnChanged();
            }
        }

        /// <summary><paramref name="font"/> made bold or regular as Bold says.</summary>
        internal Font Apply(Font font)
        {
            if (font == null || _bold == DefaultableBoolean.Default)
                return font;
            FontStyle style = _bold == DefaultableBoolean.True ? font.Style | FontStyle.Bold : font.Style & ~FontStyle.Bold;
            return style == font.Style ? font : new Font(font, style);
        }
    }
}
