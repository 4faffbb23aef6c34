using System;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    public class ModelWebCounter
    {
        public CounterType CounterType { get; set; }
        public string AtRightOf { get; set; }
        public bool Mono { get; set; }
        public bool Color { get; set; }
        public Func<string, string> PreProcessMessage { get; set; }

        /// <summary>
        /// The key is lowercased and stripped of spaces so it matches the page text normalised the
        /// same way.
        /// </summary>
        public ModelWebCounter(string atrightOf, CounterType type, bool mono, bool color)
        {
            AtRightOf = atrightOf.ToLower().Replace(" ", string.Empty);
            CounterType = type;
            Color = color;
            Mono = mono;
        }

        /// <param name="preProcessMessage">Call this function when match basic message. For example: 01/08/2008
        /// If calls the WebNavigateExtract.GetValueAtRigthOf method and the result value is 01, this Funcation ".PreProcessMessage" will be called with string parameter: "01/08/2008" </param>
        public ModelWebCounter(string atrightOf, CounterType type, bool mono, bool color, Func<string, string> preProcessMessage)
        {
            AtRightOf = atrightOf.ToLower().Replace(" ", string.Empty);
            CounterType = type;
            Color = color;
            Mono = mono;

            PreProcessMessage = preProcessMessage;
        }
    }
}
