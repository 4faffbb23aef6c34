/*
 * Chooses how HP counters are collected for a device and merges the results into one list.
 * GetHPRule classifies the model string as "FS" or "XML", and LoadCountersList runs the matching
 * loaders. When no A4Units counter has been found, it falls back to other loaders or to a
 * per-paper tally from HpPapersList. After each batch of loaders, the code reads
 * _printerDevice.CountersList, merges its contents into a local list and clears it, so the device
 * list acts as a shared scratch buffer that must be emptied between stages. Finally, overlapping
 * counter types are pruned and the merged list is written back to the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.Common;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPDefaultModel : HPStatistics
    {
        public HPDefaultModel(Host.Business.PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {

            base.LoadSuppliesList();
        }

        /// <summary>
        /// The stages run in a fixed order: rule-specific loaders, the FS fallback to the XML
        /// loaders, the A4 fallbacks, the accent-counter rule, then pruning. Later stages test what
        /// earlier ones collected, so reordering them changes which sources run.
        /// </summary>
        public override void LoadCountersList()
        {
            // mainList accumulates counters across all stages; the device list holds only the
            // current stage's output until the final copy at the end.
            List<Host.Business.Counters.Counter> mainList = new List<Host.Business.Counters.Counter>();

            // Starting with an empty buffer ensures the first merge sees only counters produced
            // during this call.
            _printerDevice.CountersList = new List<Host.Business.Counters.Counter>();

            string hpRule = GetHPRule(_printerDevice.Model);
            if (hpRule != null)
            {

                switch (hpRule)
                {
                    case "FS":
                        // Both FS loaders write to the same buffer, so their counters are merged
                        // together and the buffer is cleared before the next stage reads it.
                        new HPFutureSmartDefault(_printerDevice).LoadCountersList();
                        new HPScan(_printerDevice).LoadCountersList();
                        addCountertsToMainList(mainList);
                        _printerDevice.CountersList.Clear();
                        break;
                    case "XML":
                        // Any exception from building or running the XML loaders is swallowed,
                        // including a failure while HPDefaultXMLModel's constructor fetches its
                        // document. The clear after the catch discards counters loaded before the
                        // failure instead of merging them.
                        try
                        {
                            new HPDefaultXMLModel(_printerDevice).LoadCountersList();
                            new HPScanXml(_printerDevice).LoadCountersList();
                            addCountertsToMainList(mainList);
                        }
                        catch (System.Exception)
                        {
                        }
                        _printerDevice.CountersList.Clear();
                        break;
                    default:
                        break;
                }
            }

            //extra rule
            if (hpRule.Equals("FS") && !ChekA4Units(mainList))
            {
             
                // This runs only for FS models that produced no A4Units counter: the XML loaders
                // are tried as a second source, with the same swallow-then-clear handling as the
                // XML case.
                try
                {
                    new HPDefaultXMLModel(_printerDevice).LoadCountersList();
                    new HPScanXml(_printerDevice).LoadCountersList();
                    addCountertsToMainList(mainList);
                }
                catch (System.Exception)
                {
                }

                _printerDevice.CountersList.Clear();
            }

            // When there is still no A4Units counter, HPNewA4Units is tried first. The paper tally
            // is built only if the list then holds neither an EngineCylces nor a Default counter.
            if (!ChekA4Units(mainList))
            {
                //new units for models old models
                new HPNewA4Units(_printerDevice).LoadCountersList();
                addCountertsToMainList(mainList);

                _printerDevice.CountersList.Clear();


                // CheckTotal looks for a Default counter, so the paper tally runs only when
                // neither a Default nor an EngineCylces counter exists.
                if (!ChekEngineCycles(mainList) && !CheckTotal(mainList))
                {
                    HpPapersList pl = new HpPapersList();
                    List<HpPaper> paperList = pl.GetPaperList(_printerDevice);

                    GetCounters(paperList);
                    addCountertsToMainList(mainList);

                    _printerDevice.CountersList.Clear();
                }
            }

            // The accent-counter rule runs for every model, whatever the earlier stages found.
            new HPFourthAccentCountersRule(_printerDevice).LoadCountersList();
            addCountertsToMainList(mainList);
            _printerDevice.CountersList.Clear();

            // The snapshot copy lets the loops below remove items from mainList while iterating;
            // removing from the list being enumerated would throw InvalidOperationException.
            List<Host.Business.Counters.Counter> cpCounters = new List<Host.Business.Counters.Counter>(mainList);
            // A Default counter supersedes EngineCylces, Print, Copy and Fax. Example: with
            // Default, EngineCylces and Print collected, only Default survives this loop, so the
            // EngineCylces check below then finds nothing.
            if (CheckTotal(mainList))
            {
                foreach (Host.Business.Counters.Counter x in cpCounters)
                {
                    if (x.Type == Host.Business.Counters.CounterType.EngineCylces || x.Type == Host.Business.Counters.CounterType.Print || x.Type == Host.Business.Counters.CounterType.Copy || x.Type == Host.Business.Counters.CounterType.Fax)
                    {
                        mainList.Remove(x);
                    }
                }
            }

            // Because the loop above removes EngineCylces whenever Default exists, this branch
            // applies only when there is no Default; EngineCylces then supersedes Print, Copy and
            // Fax.
            if (ChekEngineCycles(mainList))
            {
                foreach (Host.Business.Counters.Counter x in cpCounters)
                {
                    if (x.Type == Host.Business.Counters.CounterType.Print || x.Type == Host.Business.Counters.CounterType.Copy || x.Type == Host.Business.Counters.CounterType.Fax)
                    {
                        mainList.Remove(x);
                    }
                }
            }

            // The buffer was cleared after the last stage, so after this loop the device holds
            // exactly the pruned merged list.
            foreach (Host.Business.Counters.Counter x in mainList)
            {
                _printerDevice.CountersList.Add(x);
            }

        }
        /// <summary>
        /// Returns true when any counter has type Default; it does not sum anything.
        /// </summary>
        private bool CheckTotal(List<Host.Business.Counters.Counter> mainList)
        {
            foreach (Host.Business.Counters.Counter x in mainList)
            {
                if (x.Type == Host.Business.Counters.CounterType.Default)
                    return true;
            }
            return false;
        }

        private bool ChekEngineCycles(List<Host.Business.Counters.Counter> mainList)
        {
            foreach (Host.Business.Counters.Counter x in mainList)
            {
                if (x.Type == Host.Business.Counters.CounterType.EngineCylces)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one counter per CounterType member, summing paper entries whose PaperType equals
        /// the member name exactly (case-sensitive). Every type is added, even those with no
        /// matching entries. Example: two Print entries, one with Color "Color" and Value "10" and
        /// one with Color "Mono" and Value "5", give Color 10, Mono 5 and Total 15.
        /// </summary>
        private void GetCounters(List<HpPaper> papers)
        {

            foreach (object paper in Enum.GetValues(typeof(Host.Business.Counters.CounterType)))
            {
                List<HpPaper> lPapers = papers.FindAll(delegate (HpPaper x) { return x.PaperType == paper.ToString(); });
                // Enum.Parse on the member's own name returns that same value, so this is
                // effectively a typed cast of paper.
                Host.Business.Counters.Counter counter = new Host.Business.Counters.Counter((Host.Business.Counters.CounterType)Enum.Parse(typeof(Host.Business.Counters.CounterType), paper.ToString()));

                foreach (HpPaper p in lPapers)
                {

                    int value = 0;
                    // A Value that fails to parse counts as 0 instead of throwing.
                    int.TryParse(p.Value, out value);

                    // Entries whose MediaType is "dimplex" (any case) are left out of all three
                    // sums; any Color other than "color" counts as mono.
                    if (!p.MediaType.ToLower().Equals("dimplex"))
                    {
                        if (p.Color.ToLower().Equals("color"))
                            counter.Color += value;
                        else
                            counter.Mono += value;
                        counter.Total += value;
                    }



                }

                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        private bool ChekA4Units(List<Host.Business.Counters.Counter> mainList)
        {
            foreach (Host.Business.Counters.Counter x in mainList)
            {
                if (x.Type == Host.Business.Counters.CounterType.A4Units)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Merges the buffer into mainList, skipping anything mainList.Contains already reports, so
        /// merging the same objects twice does not duplicate them.
        /// </summary>
        private void addCountertsToMainList(List<Host.Business.Counters.Counter> mainList)
        {
            foreach (Host.Business.Counters.Counter cp in _printerDevice.CountersList)
            {
                if (!mainList.Contains(cp))
                {
                    mainList.Add(cp);
                }
            }
        }

        /// <summary>
        /// Name keywords are checked first, then the letter-pattern checks, and anything unmatched
        /// defaults to "FS". "pro" also matches "professional" and any other word containing it.
        /// Example: "laserjet e123" has no keyword, and CheckLasE returns true, so the result is
        /// "FS".
        /// </summary>
        private string GetHPRule(string model)
        {
            if (model.ToLower().Contains("enterprise") || model.ToLower().Contains("managed"))
            {
                return "FS";
            }
            if (model.ToLower().Contains("professional") || model.ToLower().Contains("pro"))
            {
                return "XML";
            }

            if (CheckLasE(model))
                return "FS";
            else
            if (CheckLasP(model))
                return "XML";
            else
                return "FS";
        }

        /// <summary>
        /// Returns true when the last 'e' left after RemoveCommunWords is directly followed by a
        /// letter or digit. Example: "laserjet e123" becomes " e123", and its 'e' is followed by
        /// '1', so the result is true. An 'e' at the very end makes model[index + 1] throw
        /// IndexOutOfRangeException, which the catch turns into false.
        /// </summary>
        private bool CheckLasE(string model)
        {
            model = RemoveCommunWords(model);

            //ChekE
            int index = model.ToLower().LastIndexOf('e');
            if (index > -1)
            {
                try
                {
                    if (char.IsLetterOrDigit(model[index + 1]))
                    {
                        return true;
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Strips family words from a lowercased copy, so their letters cannot satisfy the 'e' and
        /// 'p' checks; the returned string is always lowercase.
        /// </summary>
        private string RemoveCommunWords(string model)
        {
            model = model.ToLower().Replace("mfp", "");
            model = model.ToLower().Replace("laserjet", "");
            model = model.ToLower().Replace("inkjet", "");
            model = model.ToLower().Replace("designjet", "");
            model = model.ToLower().Replace("designjet", "");
            model = model.ToLower().Replace("deskjet", "");
            model = model.ToLower().Replace("officejet", "");
            model = model.ToLower().Replace("pagewide", "");
            model = model.ToLower().Replace("photosmart", "");
            return model;
        }

        /// <summary>
        /// Uses the same test as CheckLasE, but for 'p'. An "hp" whose 'p' is followed by a space
        /// does not match on its own. Example: "officejet p123" becomes " p123", giving true.
        /// </summary>
        private bool CheckLasP(string model)
        {
            model = RemoveCommunWords(model);
            int index = model.ToLower().LastIndexOf('p');
            if (index > -1)
            {
                try
                {
                    if (char.IsLetterOrDigit(model[index + 1]))
                    {
                        return true;
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            return false;
        }
    }
}
