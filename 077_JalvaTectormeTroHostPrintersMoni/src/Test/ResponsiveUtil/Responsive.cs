using System;
using System.Drawing;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.ResponsiveUtil
{
    /// <summary>
    /// Scales the test form's sizes down on a screen smaller than the one it was laid out for;
    /// on a screen that size or larger every size stays as designed.
    /// </summary>
    public class Responsive
    {
        /// <summary>
        /// The screen size the form was laid out for.
        /// </summary>
        private static readonly Size DesignScreen = new Size(1366, 768);

        private readonly Rectangle _screen;
        private double _widthFactor = 1;
        private double _heightFactor = 1;

        public Responsive(Rectangle screen)
        {
            _screen = screen;
        }

        /// <summary>
        /// Works out the width and height factors from the screen given to the constructor.
        /// </summary>
        public void SetMultiplicationFactor()
        {
            _widthFactor = Math.Min(1.0, (double)_screen.Width / DesignScreen.Width);
            _heightFactor = Math.Min(1.0, (double)_screen.Height / DesignScreen.Height);
        }

        /// <summary>
        /// The smaller of the two factors; 1 when nothing is scaled.
        /// </summary>
        public double GetMultiplicationFactor()
        {
            return Math.Min(_widthFactor, _heightFactor);
        }

        /// <summary>
        /// A designed size scaled by the factor of its axis, "Width" or "Height".
        /// </summary>
        public int GetMetrics(int value, string metric)
        {
            double factor = metric == "Width" ? _widthFactor : _heightFactor;
            return (int)(value * factor);
        }
    }
}
