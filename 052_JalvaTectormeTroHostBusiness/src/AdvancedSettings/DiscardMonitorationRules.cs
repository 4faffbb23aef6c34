/*
 * Plain serializable data: a DiscardMonitorationRuleType with a list of printer entries, each
 * holding a manufacturer name, a model name and an AllModels flag.
 */
namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
	using System;
	using System.Collections.Generic;

	[Serializable]
	public class DiscardMonitorationPrinterRule
	{
		#region Properties

		public string ManufacturerName
		{
			get;
			set;
		}

		public bool AllModels
		{
			get;
			set;
		}

		public string ModelName
		{
			get;
			set;
		}

		#endregion
	}

	[Serializable]
	public class DiscardMonitorationRules
	{
		#region Properties

		public DiscardMonitorationRuleType DiscardMonitorationRuleType
		{
			get;
			set;
		}

		public List<DiscardMonitorationPrinterRule> DiscardMonitorationPrinterRules
		{
			get;
			set;
		}

		#endregion

		#region Constructors

		public DiscardMonitorationRules()
		{
			// A new instance starts with an empty list rather than null, so callers can add
			// entries directly.
			this.DiscardMonitorationPrinterRules = new List<DiscardMonitorationPrinterRule>();
		}

		#endregion
	}
}
