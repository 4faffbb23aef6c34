namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers
{
    /// <summary>
    /// The name the web parsers use for HtmlHelper.
    /// </summary>
    public class HtmlParser : HtmlHelper
    {
        public HtmlParser()
        {
        }

        public HtmlParser(string html, bool clear = true)
            : base(html, clear)
        {
        }
    }
}
