/*
 * Picks the statistics class to use for a printer by its reported model. GetSharpInstance makes a
 * tracer tied to the device's address and loads the model name onto the device. It then lowercases
 * that model and matches it against a fixed table of model labels, building the matching subclass
 * with the same device. Any model not in the table gets SharpDefaultEngine, so a non-null model
 * always yields an instance. The two list-loading overrides only pass through to Statistic,
 * leaving each model subclass to supply its own counters and supplies.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
	using JalvaTec.tormeTro.Host.Business;
	using JalvaTec.tormeTro.Host.Business.SNMP;
	using JalvaTec.tormeTro.Host.Business.Tracer;
	using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels;
	using JalvaTec.Core.Net.Protocols.SNMP.Message.Request;
	using JalvaTec.Core.Net.Protocols.SNMP.Message;
	using JalvaTec.Core.Net.Protocols.SNMP.Objects;
	using JalvaTec.Core.Net.Protocols.SNMP.Message.Response;
	
	/// <summary>
	/// Abstract base shared by the per-model classes built in GetSharpInstance; none of them is
	/// made except through that switch, and each one receives the same PrinterDevice that was
	/// passed in.
	/// </summary>
	public abstract class SharpStatistics:Statistic
	{
		/// <summary>
		/// Static, so one tracer is shared by every call and instance; each call to
		/// GetSharpInstance replaces it, and after that it labels output with the address of the
		/// most recent device.
		/// </summary>
		private static TraceHelper _trace;
		
      #region public
      
      
        #region internal
         
         /// <summary>
         /// Returns a new subclass instance for the device's model, built after the model name has
         /// been loaded. The device must not be null, since its AddressName is read first, and its
         /// Model must not be null once LoadModelName returns, or ToLower throws.
         /// </summary>
         internal static SharpStatistics GetSharpInstance(PrinterDevice printerDevice)
        {
            // Set before any other step so that the writes below, in the switch and the default
            // branch, all carry this device's address.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            
            // Passed by ref, so the call may replace the device reference itself. Everything after
            // it, including the device given to the chosen constructor, uses whatever reference
            // and Model that call leaves behind.
            LoadModelName(ref printerDevice);
            
            
            // Starts as null, but every path through the switch assigns it, because the default
            // branch catches all unmatched models.
            SharpStatistics BrotherStatistic = null;
            

            // Logs the raw model before it is lowercased, so the trace shows the exact text that
            // was matched.
            _trace.Write("Sharp Model :" + printerDevice.Model);

            // Every label below is lowercase, so lowercasing makes the match ignore case: an
            // upper-case model string lowercases to its label. The string is not trimmed, so a
            // model with extra spaces matches no label and falls to the default branch.
            switch (printerDevice.Model.ToLower())
            {
                // Stacked labels share one class, so these models are read the same way; changing
                // that class changes all of them.
                case "mx-2700n":
                case "mx-4500n":
                case "mx-2300n":
                    BrotherStatistic = new MX2700(printerDevice);
                    break;

                case "mx-5111n":
                    BrotherStatistic = new MX5111n(printerDevice);
                     break;
                    
                case "ar-m318":
                    BrotherStatistic = new M318(printerDevice);
                    break;
                    
                case "mx-m450n":
                case "mx-m363u":
                    
                    BrotherStatistic = new M450N(printerDevice);
                    break;
                    
                case "mx-m700n":
                    BrotherStatistic = new M700N(printerDevice);
                    break;
                case "mx-m363n":
                    BrotherStatistic = new MXM363N(printerDevice);
                    break;
                    
                    
                case "ar-m207":
                case "ar-m237":
                case "mx-m200d":
                    BrotherStatistic = new M207(printerDevice);
                    break;
                
                case "mx-2610n":
                    BrotherStatistic = new MX2610(printerDevice);
                    break;
                
                
                // This label builds the same class as the one above, so both models share one way
                // of reading the device.
                case "mx-c401":
                    BrotherStatistic = new MX2610(printerDevice);
                    break;
                    
                    
                case "mx-2010u":
                    BrotherStatistic = new MX2010U(printerDevice);
                    break;
                    
                    
                case "mx-3100n":
                    BrotherStatistic = new MX3100N(printerDevice);
                    break;
                
                     // This branch alone writes an extra trace line before building its instance;
                     // no other matched branch writes anything.
                     case "mx-c382sc":
                     	_trace.Write("Sharp C382sc :" + printerDevice.Model);
                    BrotherStatistic = new MXC382SC(printerDevice);
                    break;
                    
                    case "mx-4110n":
                    BrotherStatistic = new MX4110N(printerDevice);
                    break;
                    
                 case "mx-c300w":
                	BrotherStatistic = new MXC300W(printerDevice);
                        break;
                    
                    case "mx-3501n":
                    BrotherStatistic = new MX3501N(printerDevice);
                    break;
                    
                case "mx-3610n":
                    BrotherStatistic = new MX3610N(printerDevice);
                    break;
                case "mx-m310n":
                    BrotherStatistic = new MXM310N(printerDevice);
                    break;
                case "mx-m503n":
                    BrotherStatistic = new MXM503N(printerDevice);
                    break;
                case "mx-m623n":
                    BrotherStatistic = new MXM623N(printerDevice);
                    break;
                case "mx-m753n":
                    BrotherStatistic = new MXM753N(printerDevice);
                    break;
                case "mx-2614n":
                    BrotherStatistic = new MX2614N(printerDevice);
                    break;
                case "mx-4100n":
                    BrotherStatistic = new MX4100N(printerDevice);
                    break;
                case "mx-m354n":
                    BrotherStatistic = new MXM354N(printerDevice);
                    break;
                case "mx-m350n":
                    BrotherStatistic = new MXM350N(printerDevice);
                    break;
                case "ar-m258":
                    BrotherStatistic = new ARM258(printerDevice);
                    break;
                case "ar-m355n":
                    BrotherStatistic = new ARM355N(printerDevice);
                    break;
                case "mx-m314n":
                    BrotherStatistic = new MXM314N(printerDevice);
                    break;
                case "mx-2640n":
                    BrotherStatistic = new MX2640N(printerDevice);
                    break;
                case "mx-c250":
                    BrotherStatistic = new MXC250(printerDevice);
                    break;
                case "mx-m453n":
                    BrotherStatistic = new MXM453N(printerDevice);
                    break;
                case "mx-c301w":
                	BrotherStatistic = new MXC301W(printerDevice);
                        break;
                case "mx-c301":
                	BrotherStatistic = new MXC301(printerDevice);
                        break;
                case "mx-2600n":
                    BrotherStatistic = new MX2600(printerDevice);
                    break;
                case "mx-c381":
                    BrotherStatistic = new MXC381(printerDevice);
                    break;
                case "mx-3110n":
                    BrotherStatistic = new MX3110N(printerDevice);
                    break;
                case "mx-c300p":
                    BrotherStatistic = new MXC300P(printerDevice);
                    break;
                case "mx-b382":
                    BrotherStatistic = new MXB382(printerDevice);
                    break;
                case "mx-b382sc":
                    BrotherStatistic = new MXB382SC(printerDevice);
                    break;
                case "mx-3640n":
                    BrotherStatistic = new MX3640N(printerDevice);
                    break;
                case "mx-2310u":
                    BrotherStatistic = new MX2310U(printerDevice);
                    break;
                case "mx-3070n":
                    BrotherStatistic = new MX3070N(printerDevice);
                    break;
                case "mx-3570n":
                    BrotherStatistic = new MX3570N(printerDevice);
                    break;
                case "mx-4140n":
                    BrotherStatistic = new MX4140N(printerDevice);
                    break;
                case "mx-4070n":
                    BrotherStatistic = new MX4170N(printerDevice);
                    break;
                case "mx-5140n":
                case "mx-5141n":
                    BrotherStatistic = new MX5140N(printerDevice);
                    break;
                case "mx-2616n":
                    BrotherStatistic = new MX2616N(printerDevice);
                    break;
                case "mx-2615n":
                    BrotherStatistic = new MX2615N(printerDevice);
                    break;
                case "mx-m365n":
                    BrotherStatistic = new MXM365N(printerDevice);
                    break;
                case "mx-3050n":
                    BrotherStatistic = new MX3050N(printerDevice);
                    break;
                case "bp-30c25":
                    BrotherStatistic = new BP30C25(printerDevice);
                    break;
                case "mx-m905":
                    BrotherStatistic = new MXM905(printerDevice);
                    break;
                case "mx-5071":
                    BrotherStatistic = new MX5071(printerDevice);
                    break;
                case "mx-3071":
                    BrotherStatistic = new MX3071(printerDevice);
                    break;
                case "mx-m4051":
                    BrotherStatistic = new MXM4051(printerDevice);
                    break;
                case "mx-c607p":
                    BrotherStatistic = new MXC607P(printerDevice);
                    break;
                case "mx-6051":
                    BrotherStatistic = new MX6051(printerDevice);
                    break;
                case "mx-b456w":
                    BrotherStatistic = new MXB456W(printerDevice);
                    break;
                case "mx-b356w":
                    BrotherStatistic = new MXB356W(printerDevice);
                    break;
                    
                // Reached for any model not listed, including an empty string. It still returns a
                // usable instance, so callers never get null from this method.
                default:
                    _trace.Write("Sharp Default :" + printerDevice.Model);
                    BrotherStatistic = new SharpModels.SharpDefaultEngine(printerDevice);
                    break;
            }

            // The instance is handed back without further setup; its counters and supplies are
            // loaded later through the overrides below.
            return BrotherStatistic;
        }
         #endregion
         
         
         
         #endregion
      
      /// <summary>
      /// Only calls Statistic's version, so this class adds nothing to counter loading. It stays
      /// overridable, so a model subclass can replace it with its own counter list.
      /// </summary>
      public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        /// <summary>
        /// Only calls Statistic's version, so supply loading is unchanged at this level. A model
        /// subclass may override it again to read its own supplies.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
	}
}
