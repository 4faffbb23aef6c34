/*
 * Reads numeric counters from a printer's HTML status page and merges them into a list of Counter
 * objects by type, while the load overrides defer entirely to LexmarkStatistics. GetWhere finds a
 * section subtitle, then the table cell after a counter label, and returns that cell's text.
 * GetCounterInHtmlWhere parses that text and either adds it to the first counter of the same type
 * or appends a new one. Any lookup or parse failure yields an empty string or leaves the list
 * unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Console;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DevicesStatistics;
using System;
using System.Collections.Generic;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Classe LexmarkDefaultModel.
    /// </summary>
    public class LexmarkDefaultModel : LexmarkStatistics
    {

        #region Construtores
        /// <summary>
        /// Construtor padrão.
        /// </summary>
        /// <param name="printerDevice"></param>
        public LexmarkDefaultModel(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Carrega os dados dos contadores.
        /// </summary>
        public override void LoadCountersList()
        {
            // Counter loading is unchanged from the base class; this override adds no
            // model-specific parsing.
            base.LoadCountersList();            
        }

        /// <summary>
        /// Carrega os dados dos insumos.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();            
        }

        #region   Contadores

        /// <summary>
        ///  Contadores
        /// </summary>
        /// <param name="html"></param>
        /// <param name="subtitle"></param>
        /// <param name="counter"></param>
        /// <returns></returns>
        public static string GetWhere(string html, string subtitle, string counter)
        {
            try
            {
                // Both searches run on the lowercased HTML, so subtitle and counter must be passed
                // in lowercase to match; a missing subtitle gives -1, which makes the next IndexOf
                // throw and the method return empty.
                int pos = html.ToLower().IndexOf(subtitle);
                string counterAux = counter + "</p></td><td><p>";
                pos = html.ToLower().IndexOf(counterAux, pos);

                // Takes a fixed 64-character window after the label cell; if fewer characters
                // remain, Substring throws and the catch returns empty.
                string home1 = html.ToLower().Substring(pos + counterAux.Length, 64);

                // Keeps the text up to the closing paragraph tag and drops spaces, so "1
                // 234</p>..." becomes "1234"; if no tag falls inside the window, Remove(-1) throws
                // and the method returns empty.
                return home1.Remove(home1.IndexOf("</p")).Replace(" ", string.Empty);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        ///  Contadores
        /// </summary>
        /// <param name="html"></param>
        /// <param name="subtitle"></param>
        /// <param name="counter"></param>
        /// <param name="type"></param>
        /// <param name="color"></param>
        /// <param name="mono"></param>
        /// <param name="countersList"></param>
        public static void GetCounterInHtmlWhere(string html, string subtitle, string counter, CounterType type, bool color, bool mono, List<Counter> countersList)
        {
            string count = GetWhere(html, subtitle, counter);
            if (!string.IsNullOrEmpty(count))
            {
                try
                {
                    Counter counterAux = null;
                    // Non-numeric text or a value beyond int range throws here, the empty catch
                    // swallows it, and the list stays as it was.
                    int counterValue = Convert.ToInt32(count);

                    for (int i = 0; i < countersList.Count; i++)
                    {
                        if (countersList[i].Type == type)
                        {
                            counterAux = countersList[i];

                            if (mono)
                                counterAux.Mono += counterValue;
                            if (color)
                                counterAux.Color += counterValue;
                            // For mono or color values, Total grows by the amount added to Mono
                            // and Color. For example, Mono 10 plus 5 gives Mono 15
                            // and Total +5.
                            if (!color && !mono)
                                counterAux.Total += counterValue;
                            else
                                counterAux.Total += (mono ? counterValue : 0) + (color ? counterValue : 0);

                            // Only the first counter with a matching type is updated, even if
                            // later entries share that type.
                            return;
                        }
                    }

                    counterAux = new Counter(type);

                    if (mono)
                        counterAux.Mono = counterValue;
                    if (color)
                        counterAux.Color = counterValue;
                    if (!color && !mono)
                        counterAux.Total = counterValue;
                    else
                        counterAux.Total = counterAux.Mono + counterAux.Color;

                    // A new entry is added only when its total is positive, so a zero reading
                    // creates nothing, while an existing entry simply gains zero.
                    if (counterAux.Total > 0)
                        countersList.Add(counterAux);
                }
                catch 
                { 
                }
            }
        }

        #endregion Contadores

        #endregion Métodos

    }
}
