/*
 * Holds one print job's accounting record as settable fields and flattens them into a single
 * '¬'-separated text line through PrintJobLine. Callers fill the properties in any order after the
 * parameterless constructor. The line getter reads the fields at the moment it is called and keeps
 * no state of its own, so it reflects whatever was last set. Fields left untouched go out as their
 * initial values, such as 0, empty strings or the enum members chosen below.
 */
using System;
using System.Globalization;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
	/// <summary>
	/// No setter validates or converts its value; any range or consistency rule between fields is
	/// left to the code that fills the record.
	/// </summary>
	public class PrintJobData
	{
		/// <summary>
		/// An unset OriginID is logged as the number of DirectPrinting, and an unset TypeID as the
		/// number of Print.
		/// </summary>
		private JobOriginsTypes _originID = JobOriginsTypes.DirectPrinting;
		private JobTypes _typeID = JobTypes.Print;
		private bool _duplex = false;
		private int _qualityID = 0;
		private int _printerID = 0;
		private int _paperSizeID = 0;
		private int _accountID = 0;
		/// <summary>
		/// Page counts are unsigned, so a job can never carry a negative count; assigning from a
		/// signed int needs an explicit cast by the caller.
		/// </summary>
		private UInt32 _pagesMono = 0;
		private UInt32 _pagesColor = 0;
		private double _coveragePagesMono = 0;
		private double _coveragePagesColor = 0;
		private int _spoolSize = 0;
		/// <summary>
		/// A new DateTime is DateTime.MinValue, so a job whose date is never set is logged as
		/// 0001/01/01 and 00:00:00.
		/// </summary>
		private DateTime _datePrinted = new DateTime();
		private string _title = string.Empty;

		private int _canceledID = 0;

		/// <summary>
		/// An unset Blocked flag is logged as the number of BlockedTypes.User.
		/// </summary>
		private BlockedTypes _blocked = BlockedTypes.User;
		private bool _lastPageColor = false;
		private string _bureauID = string.Empty;
		/// <summary>
		/// Kept as text rather than a number; PrintJobLine only swaps ',' for '.' and does not
		/// parse it, so any other content passes through unchanged.
		/// </summary>
		private string _bureauCost = string.Empty;

		/// <summary>
		/// QuotaDebitID is 64-bit while the other IDs are 32-bit int; its full value is written as
		/// decimal digits.
		/// </summary>
		private Int64 _quotaDebitID = 0; 
		
		private int _projectID = 0;
		private string _jobAuditingID = string.Empty;

		private string _machineCreator = string.Empty;

		#region construtors
		public PrintJobData()
		{}
		#endregion

		#region public properties
		public JobOriginsTypes OriginID
		{
			get{ return _originID;}
			set{ _originID = value; }
		}

		public JobTypes TypeID
		{
			get{ return _typeID;}
			set{ _typeID = value;}
		}

		public bool Duplex
		{
			get{ return _duplex;}
			set{_duplex = value; }
		}

		public int QualityID
		{
			get{ return _qualityID;}
			set{ _qualityID = value;}
		}

		public int PrinterID
		{
			get{ return _printerID;}
			set{_printerID = value; }
		}

		public int PaperSizeID
		{
			get{ return _paperSizeID;}
			set{ _paperSizeID = value;}
		}

		public int AccountID
		{
			get{ return _accountID;}
			set{ _accountID = value;}
		}

		public UInt32 PagesMono
		{
			get{ return _pagesMono;}
			set{ _pagesMono = value; }
		}

		public UInt32 PagesColor
		{
			get{ return _pagesColor;}
			set{ _pagesColor = value; }
		}

		public double CoveragePagesMono
		{
			get{ return _coveragePagesMono;}
			set{ _coveragePagesMono = value;}
		}

		public double CoveragePagesColor
		{
			get{ return _coveragePagesColor;}
			set{ _coveragePagesColor = value; }
		}

		public int SpoolSize
		{
			get{ return _spoolSize;}
			set{_spoolSize = value;}
		}

		public DateTime DatePrinted
		{
			get{ return _datePrinted;}
			set{ _datePrinted = value; }
		}

		public string Title
		{
			get{ return _title;}
			set{ _title = value;}
		}

		public int CanceledID
		{
			get{ return _canceledID;}
			set{ _canceledID = value; }
		}

		public BlockedTypes Blocked
		{
			get{ return _blocked;}
			set{ _blocked = value; }
		}

		public bool LastPageColor
		{
			get{ return _lastPageColor;}
			set{ _lastPageColor = value; } 
		}

		public string BureauID
		{
			get{ return _bureauID;}
			set{ _bureauID = value;}
		}

		public string BureauCost
		{
			get{ return _bureauCost;}
			set{ _bureauCost = value;}
		}
	
		public Int64 QuotaDebitID
		{ 
			get{ return _quotaDebitID;}
			set{ _quotaDebitID = value;}
		}

		public int ProjectID
		{
			get{ return _projectID;}
			set{ _projectID = value; } 
		}

		public string JobAuditingID
		{
			get{ return _jobAuditingID;}
			set{ _jobAuditingID = value; } 
		}

		public string MachineCreator
		{
			get{ return _machineCreator;}
			set{ _machineCreator = value; } 
		}

		/// <summary>
		/// The getter builds a new string on every read, so reading it again after changing a
		/// property gives a different line.
		/// </summary>
		public string PrintJobLine
		{
			get
			{
				// The line has twenty-four fields in a fixed order, joined by "¬" with no
				// escaping, with the title last. Enums go out through GetHashCode as numbers
				// rather than names, and booleans go out as 1 or 0. Invariant culture keeps '/'
				// and ':' literal in the date and time fields and '.' in the coverage doubles,
				// which PrintJob reads back with the invariant culture. A bureau cost of "1,25"
				// is logged as "1.25". BureauID and
				// BureauCost must not be null, because calling ToString or Replace on null throws.
				// Other null strings are concatenated as empty.
				string line = _originID.GetHashCode().ToString() + "¬" +
					_typeID.GetHashCode().ToString() + "¬" +
					(this.Duplex?"1":"0") + "¬" +
					_qualityID.ToString() + "¬" +
					_printerID.ToString() + "¬" +
					_paperSizeID.ToString() + "¬" +
					_accountID.ToString() + "¬" +
					_pagesMono.ToString() + "¬" +
					_pagesColor.ToString() + "¬" +
					_coveragePagesMono.ToString(CultureInfo.InvariantCulture) + "¬" + //Number
					_coveragePagesColor.ToString(CultureInfo.InvariantCulture) + "¬" +
					_spoolSize.ToString() + "¬" +
					_datePrinted.ToString("yyyy/MM/dd",CultureInfo.InvariantCulture)+ "¬" +
					_datePrinted.ToString("HH:mm:ss",CultureInfo.InvariantCulture)+ "¬" + 
					_canceledID.ToString() + "¬" +
					_blocked.GetHashCode().ToString() + "¬" + 
					(this.LastPageColor?"1":"0") + "¬" +
					_bureauID.ToString() + "¬" +
					_bureauCost.Replace(",",".").ToString() + "¬" + //Number
					_quotaDebitID.ToString() + "¬" + //Number
					_projectID.ToString() + "¬" + //Number
					_jobAuditingID + "¬" +
					_machineCreator + "¬" +
					_title;

			return line;
			}
		}
		#endregion
	}
}
