/*
 * Holds a plotter job's printer, quality, paper size, account, area, time and title, and flattens
 * them into an eight-field '¬'-separated line with the title last. The line is built fresh on each
 * read of PrintJobPlotterLine.
 */
using System;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
	public class PrintJobPlotterData
	{
		private int _printerID = 0;
		private int _qualityID = 0;
		private int _paperSizeID = 0;
		private int _accountID = 0;
		private double _area = 0;
		private DateTime _datePrinted = new DateTime();
		private string _title = string.Empty;

		#region construtors
		public PrintJobPlotterData()
		{}
		#endregion

		#region public properties
		public int PrinterID
		{
			get{ return _printerID; }
			set{ _printerID = value; }
		}

		public int QualityID
		{
			get{ return _qualityID; }
			set{ _qualityID = value; }
		}

		public int PaperSizeID
		{
			get{ return _paperSizeID; }
			set{ _paperSizeID = value;}
		}

		public int AccountID
		{
			get{ return _accountID; }
			set{ _accountID = value;}
		}
		
		public double Area
		{
			get{ return _area; }
			set{ _area = value; }
		}

		public DateTime DatePrinted
		{
			get{ return _datePrinted; }
			set{ _datePrinted = value; }
		}

		public string Title
		{
			get{ return _title; }
			set{ _title = value; }
		}

		public string PrintJobPlotterLine
		{
			get
			{
				// No culture is passed here, so Area and the '/' and ':' separators follow the
				// current thread culture; under a culture using ',' as its decimal mark, an area
				// of 2.5 is written as "2,5".
				return _printerID.ToString() + "¬" +
					_qualityID.ToString() + "¬" +
					_paperSizeID.ToString() + "¬" +
					_accountID.ToString() + "¬" + 
					this.Area.ToString() + "¬" +
					_datePrinted.ToString("yyyy/MM/dd") + "¬" +
					_datePrinted.ToString("HH:mm:ss") + "¬" + 
					_title;
			}
		}
		#endregion
	}
}
