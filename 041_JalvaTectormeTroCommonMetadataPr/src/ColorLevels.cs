namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Two colour levels for a job, one for middle-colour printing and one for full-colour
    /// printing. Both start at 0.
    /// </summary>
    public class ColorLevels
    {
        int _middleColor;
        int _fullColor;

        public ColorLevels()
        {
            _middleColor = 0;
            _fullColor = 0;
        }

        public ColorLevels(int middleColor, int fullColor)
        {
            _middleColor = middleColor;
            _fullColor = fullColor;
        }

        /// <summary>
        /// Gets or sets the color level for middle print.
        /// </summary>
        /// <value>Color level used.</value>
        public int MiddleColor
        {
            get { return _middleColor; }
            set { _middleColor = value; }
        }

        /// <summary>
        /// Gets or sets the color level for full print.
        /// </summary>
        /// <value>Color level used.</value>
        public int FullColor
        {
            get { return _fullColor; }
            set { _fullColor = value; }
        }
    }
}
