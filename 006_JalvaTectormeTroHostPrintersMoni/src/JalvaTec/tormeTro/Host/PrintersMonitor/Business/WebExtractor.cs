/*
 * Builds page counters for a printer from its status web page, with an SNMP fallback for the total
 * print count. GetCounters downloads the provider's link, and for each configured ModelWebCounter
 * it finds or creates the one Counter of that type. It reads the value to the right of the
 * counter's text, optionally after a walk, adds it to Mono, Color or both, and recomputes every
 * total as Mono plus Color. GetCountersList wraps this, drops counters whose total is not positive
 * and adds an SNMP-based PrintsTotal counter when none remains.
 */
using System;
using System.Collections.Generic;
using System.Net;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    public class WebExtractor : LexmarkStatistics
    {
        /// <summary>
        /// Device passed to the SNMP query in the fallback and checked there for color.
        /// </summary>
        readonly PrinterDevice printerDevice;

        public IModelWebProvider ModelWebProvider { get; set; }

        public WebExtractor(PrinterDevice sender, IModelWebProvider model)
        {
            ModelWebProvider = model;
            this.printerDevice = sender;
        }

        /// <summary>
        /// Returns null when the download fails; several ModelWebCounters with the same CounterType
        /// add into a single Counter.
        /// </summary>
        public List<Counter> GetCounters(IModelWebProvider model)
        {

            var counterlist = new List<Counter>();
            var link = model.Link;
            var content = new HtmlHelper();

            if (content.Download(link, true,new Cookie[]{HtmlHelper.CreateLangCookie(DeviceStatistics.Manufacturers.LexmarkModels.LexmarkLangbar.English)}))
            {
                foreach (var modelWebCounter in model.ModelWebCounters)
                {
                    string pointer = modelWebCounter.AtRightOf;
                    // CreateWalker trims pointer to the text before the first ';', and the walk
                    // built from the remaining parts places the search for that text.
                    IStringWalker walker = CreateWalker(ref pointer);
                    
                    Counter c=null;
                    
                    foreach (var counter in counterlist)
                    {
                        if (counter.Type.Equals(modelWebCounter.CounterType))
                        {
                            c = counter;
                            break;
                        }
                    }
                    
                    if (c==null)
                    {
                        c = new Counter(modelWebCounter.CounterType);
                        counterlist.Add(c);
                    }

                    if (walker != null)
                    {
                        if (content.GetValueAtRigthOf(pointer, walker, modelWebCounter.PreProcessMessage))
                        {
                            if (modelWebCounter.Mono)
                                c.Mono += content.ValueBuffer;

                            if (modelWebCounter.Color)
                                c.Color += content.ValueBuffer;
                        }
                        else
                            c.Total = -1;

                    }
                    else
                    {
                        if (content.GetValueAtRigthOf(pointer))
                        {
                            if (modelWebCounter.Mono)
                                c.Mono += content.ValueBuffer;

                            if (modelWebCounter.Color)
                                c.Color += content.ValueBuffer;
                        }
                        else
                        {
                            c.Total = -1;
                        }
                    }
                }
            }
            else
            {
                return null;
            }

            PosProcessTotal(counterlist);

            return counterlist;
        }

        /// <summary>
        /// Overwrites Total of every counter with Mono + Color, replacing any value set while
        /// reading.
        /// </summary>
        private void PosProcessTotal(List<Counter> list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                var c = list[i];
               c.Total = c.Mono + c.Color;
            }
        }

        /// <summary>
        /// Removes each item for which verifier returns true; walking from the end keeps RemoveAt
        /// from shifting items not yet checked.
        /// </summary>
        public void ApplyFilter(List<Counter> list, Func<Counter, bool> verifier)
        {
            for(int i=list.Count-1;i>=0;--i)
            {
                if (verifier(list[i]))
                    list.RemoveAt(i);
            }
        }

        /// <summary>
        /// Example: "a;b c;d" leaves reference as "a" and returns a Walk over "bc" and "d": the
        /// parts after the first are shifted left, the freed last slot and empty parts are skipped,
        /// and spaces are removed and text lowercased. Without ';' it returns null and leaves
        /// reference unchanged. A trailing ';' with nothing after it leaves no points, and the Walk
        /// constructor then throws.
        /// </summary>
        public static IStringWalker CreateWalker(ref  string reference)
        {
            if (reference.Contains(";"))
            {
                var walker = new List<string>();

                string[] points = reference.Split(';');

                for (int i = 1; i < points.Length; ++i)
                    points[i - 1] = points[i];
                points[points.Length - 1] = null;
                
                foreach (var point in points)
                    if (!string.IsNullOrEmpty(point))
                        walker.Add(point.Replace(" ", string.Empty).ToLower());

                reference = reference.Remove(reference.IndexOf(";"));

                return new Walk(walker.ToArray());
            }

            return null;
        }

        public List<Counter> GetCountersList()
        {

            if (ModelWebProvider != null)
            {

                // GetCounters returns null when the download fails; an empty list is used then,
                // so the SNMP fallback still applies.
                List<Counter> counters = GetCounters(ModelWebProvider) ?? new List<Counter>();
                //filtrar
                ApplyFilter(counters, (c) => c.Total <= 0);

                bool containsCounter = false;
                for (int i = 0; i < counters.Count; ++i)
                {
                    if (counters[i].Type == CounterType.PrintsTotal)
                    {
                        containsCounter = true;
                        break;
                    }
                }
                
                if (!containsCounter)
                {
                    var counter = new Counter(CounterType.PrintsTotal);
                    // The SNMP reply uses the inherited OIDGeneral and goes through
                    // Convert.ToInt32; for a device that is not color the whole total also counts
                    // as mono, and the counter is put first only when the total is positive.
                    counter.Total = Convert.ToInt32(SnmpHelper.GetResponse(OIDGeneral, printerDevice));

                    if (!printerDevice.IsColor)
                    {
                        counter.Mono = counter.Total;
                    }

                    if (counter.Total > 0)
                        counters.Insert(0, counter);
                }

                return counters;
            }

            throw new InvalidOperationException("set ModelWebProvider before use this method");
        }


    }
}
