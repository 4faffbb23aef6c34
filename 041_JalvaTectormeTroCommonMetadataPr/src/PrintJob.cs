/*
 * Turns one delimited print-log line into a print job record, then checks that record against
 * known printers and users. The parsing constructor picks the field count and separator from the
 * log version and fills a PrintJobData. Along the way it clamps out-of-range paper sizes and date
 * parts, and GetPrintQualityValue rounds the raw quality to a standard resolution. VerifyJobData
 * must run afterwards to move the status off pjNotVerified; it applies page, printer, user and
 * bureau checks in a fixed order and stores the matched Printer and User. Extended fields sit in a
 * lazily created DataEx list, which GetDataExValue searches by trimmed name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Base print job detail class.
    /// </summary>
    public class PrintJob
    {
        string _errorResourceString;
        /// <summary>
        /// Stays null until the DataEx getter first runs, which creates an empty list.
        /// </summary>
        List<DataExField> _dataEx;

        PrintJobData _data;
        PrintJobStatus _status;

        /// <summary>
        /// Neither constructor fills this or _colorLevels; they stay null until set through their
        /// properties.
        /// </summary>
        SuppliesUsed _suppliesUsed;
        ColorLevels _colorLevels;

        /// <summary>
        /// Filled by the list lookups in VerifyJobData. The printer can be set even when the user
        /// lookup then fails.
        /// </summary>
        User _user;
        Printer _printer;

        /// <summary>
        /// Neither constructor assigns this, so it stays 0 until set through ApplicationID.
        /// </summary>
        int _applicationID;
        string _sapSpoolID;
        int _printJobID;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintJob"/> class.
        /// </summary>
        public PrintJob()
        {
            _printJobID = 0;
            _sapSpoolID = string.Empty;
            _status = PrintJobStatus.pjNotVerified;
            _errorResourceString = string.Empty;
            _dataEx = null;

            // The bureau and auditing strings start empty rather than null, so VerifyJobData can
            // read BureauID.Length without a null check.
            _data = new PrintJobData();
            _data.BureauCost = string.Empty;
            _data.BureauID = string.Empty;
            _data.JobAuditingID = string.Empty;
            _data.MachineCreator = string.Empty;

            _suppliesUsed = null;
            _colorLevels = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintJob"/> class.
        /// </summary>
        /// <param name="originalLine">The original line.</param>
        public PrintJob(string originalLine, int version)
        {
            _printJobID = 0;
            _sapSpoolID = string.Empty;
            _status = PrintJobStatus.pjNotVerified;
            _errorResourceString = string.Empty;
            _dataEx = null;

            _data = new PrintJobData();
            _data.BureauCost = string.Empty;
            _data.BureauID = string.Empty;
            _data.JobAuditingID = string.Empty;
            _data.MachineCreator = string.Empty;

            _suppliesUsed = null;
            _colorLevels = null;

            // Version 7 lines carry 15 fields and later versions carry 24. The limit makes the
            // last piece keep any further separators, so a title such as "a,b" stays whole.
            int numberSplits = (version == 7) ? 15 : 24;
            char[] splittingChars = new char[1];
            // Only version 9 uses '¬'; versions 7 and 8, and any other number, split on commas.
            splittingChars[0] = (version == 9) ? '¬' : ',';

            // A line with fewer pieces than the indexes read below makes those reads throw
            // IndexOutOfRangeException out of the constructor.
            string[] splittedLine = originalLine.Split(splittingChars, numberSplits);

            try
            {
                // A missing, non-numeric or over-255 origin falls back to DirectPrinting instead
                // of throwing; the other numeric fields have no such guard and throw
                // FormatException or OverflowException.
                _data.OriginID = (JobOriginsTypes)Convert.ToByte(splittedLine[0]);
            }
            catch
            {
                _data.OriginID = JobOriginsTypes.DirectPrinting;
            }
            _data.TypeID = (JobTypes)Convert.ToByte(splittedLine[1]);
            // Any text other than exactly "0" counts as duplex, including "" or "no".
            _data.Duplex = (splittedLine[2] == "0") ? false : true;
            _data.QualityID = GetPrintQualityValue(Convert.ToInt32(splittedLine[3]));
            _data.PrinterID = Convert.ToInt32(splittedLine[4]);
            _data.PaperSizeID = Convert.ToInt32(splittedLine[5]);
            // Only 0 to 118, 256, 500 and 501 are kept. For example, 300 and -1 both become 0,
            // while 256 stays 256.
            if ((_data.PaperSizeID > 118 || _data.PaperSizeID < 0) && (_data.PaperSizeID != 256 && _data.PaperSizeID != 500) && (_data.PaperSizeID != 501))
                _data.PaperSizeID = 0;

            _data.AccountID = Convert.ToInt32(splittedLine[6]);

            //catch overflow exception and special inputs
            try
            {
                // A negative or over-UInt32 count throws here and marks the job pjError, but
                // parsing goes on. If PagesMono fails, PagesColor is not assigned either.
                // VerifyJobData sets the status in every branch, so it replaces this value when
                // called afterwards.
                _data.PagesMono = Convert.ToUInt32(splittedLine[7]);
                _data.PagesColor = Convert.ToUInt32(splittedLine[8]);
            }
            catch
            {
                _status = PrintJobStatus.pjError;
                _errorResourceString = "ERROR_MAXPAGESNUMBEREXCEDED";
            }

            // The invariant culture fixes '.' as the decimal point whatever the machine locale, so
            // "0.25" reads as a quarter.
            _data.CoveragePagesMono = Convert.ToDouble(splittedLine[9], CultureInfo.InvariantCulture);
            _data.CoveragePagesColor = Convert.ToDouble(splittedLine[10], CultureInfo.InvariantCulture);
            _data.SpoolSize = Convert.ToInt32(splittedLine[11]);
            // The separator is '-' only when a '-' appears after the first character; otherwise it
            // is '/'. Parts are read as year, month, day.
            splittingChars[0] = (splittedLine[12].IndexOf("-") > 0) ? '-' : '/';
            // "/mm" is removed and dots become slashes. For example, "2021.03.05" has no '-', so
            // it is split on '/' into 2021, 03, 05.
            string[] dateSplitted = splittedLine[12].Replace("/mm", "").Replace(".", "/").Split(splittingChars);
            // Dots are accepted as time separators, so "14.07.09" becomes 14, 07, 09.
            string[] timeSplitted = splittedLine[13].Replace(".", ":").Split(":".ToCharArray());

            // An impossible month, day, hour, minute or second is replaced with that part of the
            // current local clock. For example, month "13" becomes the current month.
            if ((Convert.ToInt32(dateSplitted[1]) > 12) || (Convert.ToInt32(dateSplitted[1]) <= 0))
                dateSplitted[1] = System.DateTime.Now.ToString("MM");

            // The day is only bounded to 1–31 regardless of month. A date such as 2021-02-30
            // passes this check and makes the DateTime constructor below throw.
            if ((Convert.ToInt32(dateSplitted[2]) > 31) || (Convert.ToInt32(dateSplitted[2]) <= 0))
                dateSplitted[2] = System.DateTime.Now.ToString("dd");

            if ((Convert.ToInt32(timeSplitted[0]) > 23) || (Convert.ToInt32(timeSplitted[0]) < 0))
                timeSplitted[0] = System.DateTime.Now.ToString("HH");

            if ((Convert.ToInt32(timeSplitted[1]) > 59) || (Convert.ToInt32(timeSplitted[1]) < 0))
                timeSplitted[1] = System.DateTime.Now.ToString("mm");

            if ((Convert.ToInt32(timeSplitted[2]) > 59) || (Convert.ToInt32(timeSplitted[2]) < 0))
                timeSplitted[2] = System.DateTime.Now.ToString("ss");

            // The year is not range-checked, so a year outside 1–9999 also throws here.
            _data.DatePrinted = new DateTime(Convert.ToInt32(dateSplitted[0]),
                Convert.ToInt32(dateSplitted[1]),
                Convert.ToInt32(dateSplitted[2]),
                Convert.ToInt32(timeSplitted[0]),
                Convert.ToInt32(timeSplitted[1]),
                Convert.ToInt32(timeSplitted[2]));

            // In version 7 the title is field 14 and nothing after the time is read besides it.
            if (version == 7)
            {
                if (splittedLine[14].Trim() == "")
                    _data.Title = "No Title";
                else
                    _data.Title = splittedLine[14].Replace("'", "").Replace(",", ".");
            }

            // Versions 8 and 9 add cancel, block, bureau, quota, project, auditing and creator
            // fields before the title. For any other version neither block runs, and Title is
            // never assigned.
            if (version == 8 || version == 9)
            {
                _data.CanceledID = Convert.ToInt32(splittedLine[14]);
                _data.Blocked = (BlockedTypes)Convert.ToByte(splittedLine[15]);
                // Any nonzero byte gives true. A value above 255 throws.
                _data.LastPageColor = Convert.ToBoolean(Convert.ToByte(splittedLine[16]));
                _data.BureauID = splittedLine[17];
                _data.BureauCost = splittedLine[18];
                _data.QuotaDebitID = Convert.ToInt64(splittedLine[19]);
                _data.ProjectID = Convert.ToInt32(splittedLine[20]);
                _data.JobAuditingID = splittedLine[21];
                _data.MachineCreator = splittedLine[22];

                // A blank title becomes "No Title". Otherwise apostrophes are removed and commas
                // become dots; for example, "Q3, team's" becomes "Q3. teams".
                if (splittedLine[23].Trim() == "")
                    _data.Title = "No Title";
                else
                    _data.Title = splittedLine[23].Replace("'", "").Replace(",", ".");
            }
        }

        /// <summary>
        /// Gets or sets the error resource string.
        /// </summary>
        /// <value>The error resource string.</value>
        public string ErrorResourceString
        {
            get { return _errorResourceString; }
            set { _errorResourceString = value; }
        }

        /// <summary>
        /// Gets or sets the data ex.
        /// </summary>
        /// <value>The data ex.</value>
        public List<DataExField> DataEx
        {
            get
            {
                // Creating the list on demand means callers, including GetDataExValue, never get
                // null back, even after DataEx was set to null.
                if (_dataEx == null)
                {
                    _dataEx = new List<DataExField>();
                }
                return _dataEx;
            }
            set { _dataEx = value; }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public PrintJobData Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public PrintJobStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Gets or sets the supplies used.
        /// </summary>
        /// <value>The supplies used.</value>
        public SuppliesUsed SuppliesUsed
        {
            get { return _suppliesUsed; }
            set { _suppliesUsed = value; }
        }

        /// <summary>
        /// Gets or sets the color levels used for normal and full color.
        /// </summary>
        /// <value>The color levels used.</value>
        public ColorLevels ColorLevels
        {
            get { return _colorLevels; }
            set { _colorLevels = value; }
        }

        public User User
        {
            get { return _user; }
            set { _user = value; }
        }
        
        public Printer Printer
        {
            get { return _printer; }
            set { _printer = value; }
        }

        /// <summary>
        /// Gets or sets the application ID.
        /// </summary>
        /// <value>The application ID.</value>
        public int ApplicationID
        {
            get { return _applicationID; }
            set { _applicationID = value; }
        }

        /// <summary>
        /// Gets or sets the SAP spool ID.
        /// </summary>
        /// <value>The SAP spool ID.</value>
        public string SAPSpoolID
        {
            get { return _sapSpoolID; }
            set { _sapSpoolID = value; }
        }

        /// <summary>
        /// Gets or sets the print job ID. (Not read from log. Filled-in on its insertion in database.)
        /// </summary>
        /// <value>The print job ID.</value>
        public int PrintJobID
        {
            get { return _printJobID; }
            set { _printJobID = value; }
        }

        /// <summary>
        /// Gets the print quality value (nearest standard resolution).
        /// </summary>
        /// <param name="qualityID">The quality ID. (From log)</param>
        /// <returns>Nearest standard resolution.</returns>
        private int GetPrintQualityValue(int qualityID)
        {
            // 0 and values below -4 map to -1. Values -4 to -1 pass through unchanged. Positive
            // values snap to the nearer of the two standard resolutions around them, and anything
            // above 1200 becomes 1200.
            if (qualityID == 0)
                return -1;
            else if (qualityID < -4)
                return -1;
            else if (qualityID < 0)
                return qualityID;
            else if (qualityID > 0 && qualityID < 151)
                return 150;
            else if (qualityID < 201)
            {
                // A tie goes to the lower resolution. For example, 175 is 25 from both 150 and 200
                // and gives 150, while 176 gives 200. Likewise 250 gives 200 and 450 gives 300.
                if ((200 - qualityID) < (qualityID - 150))
                    return 200;
                else
                    return 150;
            }
            else if (qualityID < 301)
            {
                if ((300 - qualityID) < (qualityID - 200))
                    return 300;
                else
                    return 200;
            }
            else if (qualityID < 601)
            {
                if ((600 - qualityID) < (qualityID - 300))
                    return 600;
                else
                    return 300;
            }
            else if (qualityID < 901)
            {
                if ((900 - qualityID) < (qualityID - 600))
                    return 900;
                else
                    return 600;
            }
            else if (qualityID < 1201)
            {
                if ((1200 - qualityID) < (qualityID - 900))
                    return 1200;
                else
                    return 900;
            }
            else if (qualityID > 1200)
                return 1200;
            else
                return -1;
        }

        /// <summary>
        /// Verifies the print job data and acquires it's objects if success.
        /// </summary>
        /// <param name="printers">The printers.</param>
        /// <param name="users">The users.</param>
        public void VerifyJobData(List<Printer> printers, List<User> users)
        {
            // The checks run in order and the first failure wins. Only a job passing all of them
            // reaches pjOK.
            if (_data.PagesColor == 0 && _data.PagesMono == 0)
            {
                _status = PrintJobStatus.pjError;
                _errorResourceString = "ERROR_PAGESNUMBEREQUALSZERO";
            }
            else if (_data.PagesColor > 50000 || _data.PagesMono > 50000)
            {
                _status = PrintJobStatus.pjError;
                _errorResourceString = "ERROR_MAXPAGESNUMBEREXCEDED";
            }
            else
            {
                // The printer is matched by ID against the job's PrinterID, and the first match is
                // kept.
                _printer = printers.Find(delegate(Printer p) { return (p.ID == _data.PrinterID); });
                if (_printer == null)
                {
                    _status = PrintJobStatus.pjError;
                    _errorResourceString = "ERROR_COULDNOTFINDPRINTERID";
                }
                else
                {
                    // The user is matched by comparing UserID with the job's AccountID.
                    _user = users.Find(delegate(User u) { return (u.UserID == _data.AccountID); });
                    double bureauCost;
                    // An empty bureau cost is allowed. A non-empty one must parse as an
                    // invariant-culture number, which allows thousands separators and a sign. The
                    // parsed value is used only for this check.
                    if (_user == null)
                    {
                        _status = PrintJobStatus.pjError;
                        _errorResourceString = "ERROR_COULDNOTFINDUSERID";
                    }
                    else if (!string.IsNullOrEmpty(_data.BureauCost) && !double.TryParse(_data.BureauCost, NumberStyles.Number, CultureInfo.InvariantCulture, out bureauCost))
                    {
                        _status = PrintJobStatus.pjError;
                        _errorResourceString = "ERROR_BUREAUCOST";
                    }
                    else if (_data.BureauID.Length > 35)
                    {
                        _status = PrintJobStatus.pjError;
                        _errorResourceString = "ERROR_BUREAUID";
                    }
                    else
                    {
                        // Success also clears any error key left from parsing or an earlier
                        // verification.
                        _status = PrintJobStatus.pjOK;
                        _errorResourceString = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Get the value of a extended data.
        /// </summary>
        /// <param name="dataExName">Equal to One of the enumerated in DataExName class.The name of the dataEx.</param>
        /// <returns>empty string if none.</returns>
        public string GetDataExValue(string dataExName)
        {
            // Only the stored name is trimmed, not the argument, and the comparison is
            // case-sensitive. The first match is returned, and a missing name yields an empty
            // string.
            DataExField dataEx = DataEx.Find(delegate(DataExField de) { return (de.Name.Trim().Equals(dataExName)); });
            return (dataEx == null) ? String.Empty : dataEx.Value;
        }

    }
}
