/*
 * Builds a plotter job record from one '¬'-separated log line, then checks that its printer and
 * account exist. The parsing constructor fills PrintJobPlotterData with printer, quality, paper
 * size, account, area, print date and title. It uses the same paper-size clamp, date repair and
 * quality rounding as PrintJob. VerifyJobPlotterData then sets the status to pjOK or pjError with
 * an error resource key. Unlike PrintJob, it only tests for existence and leaves Printer and User
 * unassigned, and DataEx stays null until set.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    public class PrintJobPlotter
    {
        /// <summary>
        /// Caps the split at 8 pieces so the title, the last field, keeps any '¬' it contains.
        /// </summary>
        const int NumberFieldsJobLine = 8;

        string _errorResourceString;
        /// <summary>
        /// Unlike PrintJob, the DataEx getter returns this as is, so it reads null until assigned.
        /// </summary>
        List<DataExField> _dataEx;

        PrintJobPlotterData _data;
        PrintJobStatus _status;

        /// <summary>
        /// No code in this class fills the supply list; it stays null until set through
        /// PlotterSuppliesUsed.
        /// </summary>
        List<PlotterSupply> _plotterSuppliesUsed;

        /// <summary>
        /// Only the property setters fill these; VerifyJobPlotterData does not.
        /// </summary>
        User _user;
        Printer _printer;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintJobPlotter"/> class.
        /// </summary>
        public PrintJobPlotter()
        {
            _status = PrintJobStatus.pjNotVerified;
            _errorResourceString = string.Empty;
            _dataEx = null;

            _data = new PrintJobPlotterData();
            _plotterSuppliesUsed = null;
        }

        public PrintJobPlotter(string originalLine)
        {
            _status = PrintJobStatus.pjNotVerified;
            _errorResourceString = string.Empty;
            _dataEx = null;

            _data = new PrintJobPlotterData();
            _plotterSuppliesUsed = null;

            // Missing fields make the indexed reads below throw IndexOutOfRangeException.
            // Non-numeric numeric fields throw FormatException; none of them is caught here.
            string[] splittedLine = originalLine.Split("¬".ToCharArray(), NumberFieldsJobLine);

            _data.PrinterID = Convert.ToInt32(splittedLine[0]);
            // The same rounding as in PrintJob applies; for example, 320 becomes 300.
            _data.QualityID = GetPrintQualityValue(Convert.ToInt32(splittedLine[1]));
            _data.PaperSizeID = Convert.ToInt32(splittedLine[2]);
            // Only 0 to 118, 256, 500 and 501 are kept; anything else becomes 0.
            if ((_data.PaperSizeID > 118 || _data.PaperSizeID < 0) && (_data.PaperSizeID != 256 && _data.PaperSizeID != 500) && (_data.PaperSizeID != 501))
                _data.PaperSizeID = 0;

            _data.AccountID = Convert.ToInt32(splittedLine[3]);
            // No culture is given, so the area is parsed with the current culture. "1.5" can
            // therefore read differently on a machine using a comma decimal separator.
            _data.Area = Convert.ToDouble(splittedLine[4]);
            // The separator is '-' only when it appears after the first character, else '/'.
            // Unlike PrintJob, dots are not converted, so "2021.03.05" is not split into parts.
            string dateSeparator = (splittedLine[5].IndexOf("-") > 0) ? "-" : "/";
            string[] dateSplitted = splittedLine[5].Replace("/mm", "").Split(dateSeparator.ToCharArray());
            // Only ':' separates time parts here, so "14.07.09" yields one part and the minute
            // read below throws.
            string[] timeSplitted = splittedLine[6].Split(":".ToCharArray());
            // Out-of-range month, day, hour, minute or second is swapped for the current clock's
            // value. For example, day "0" becomes today's day.
            if ((Convert.ToInt32(dateSplitted[1]) > 12) || (Convert.ToInt32(dateSplitted[1]) <= 0))
                dateSplitted[1] = System.DateTime.Now.ToString("MM");

            if ((Convert.ToInt32(dateSplitted[2]) > 31) || (Convert.ToInt32(dateSplitted[2]) <= 0))
                dateSplitted[2] = System.DateTime.Now.ToString("dd");

            if ((Convert.ToInt32(timeSplitted[0]) > 23) || (Convert.ToInt32(timeSplitted[0]) < 0))
                timeSplitted[0] = System.DateTime.Now.ToString("HH");

            if ((Convert.ToInt32(timeSplitted[1]) > 59) || (Convert.ToInt32(timeSplitted[1]) < 0))
                timeSplitted[1] = System.DateTime.Now.ToString("mm");

            if ((Convert.ToInt32(timeSplitted[2]) > 59) || (Convert.ToInt32(timeSplitted[2]) < 0))
                timeSplitted[2] = System.DateTime.Now.ToString("ss");

            // A day valid for 1–31 but not for the month, such as February 30, makes this
            // constructor throw.
            _data.DatePrinted = new DateTime(Convert.ToInt32(dateSplitted[0]),
                Convert.ToInt32(dateSplitted[1]),
                Convert.ToInt32(dateSplitted[2]),
                Convert.ToInt32(timeSplitted[0]),
                Convert.ToInt32(timeSplitted[1]),
                Convert.ToInt32(timeSplitted[2]));
            // A blank title becomes "No Title". Otherwise apostrophes are dropped and commas
            // become dots.
            if (string.IsNullOrEmpty(splittedLine[7].Trim()))
                _data.Title = "No Title";
            else
                _data.Title = splittedLine[7].Replace("'", "").Replace(",", ".");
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
            get { return _dataEx; }
            set { _dataEx = value; }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public PrintJobPlotterData Data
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
        public List<PlotterSupply> PlotterSuppliesUsed
        {
            get { return _plotterSuppliesUsed; }
            set { _plotterSuppliesUsed = value; }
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
        /// Verifies the print job data and acquires it's objects if success.
        /// </summary>
        /// <param name="printers">The printers.</param>
        /// <param name="users">The users.</param>
        public void VerifyJobPlotterData(List<Printer> printers, List<User> users)
        {
            // The printer is tested before the account, so a job failing both reports only the
            // printer error.
            if (!printers.Exists(delegate(Printer p) { return (p.ID == _data.PrinterID); }))
            {
                _status = PrintJobStatus.pjError;
                _errorResourceString = "ERROR_COULDNOTFINDPRINTERID";
            }
            else if (!users.Exists(delegate(User u) { return (u.AccountID == _data.AccountID); }))
            {
                // The account is matched on the user's AccountID, whereas PrintJob compares
                // against UserID.
                _status = PrintJobStatus.pjError;
                _errorResourceString = "ERROR_COULDNOTFINDUSERID";
            }
            else
            {
                // No page or area check is made, so any job with a known printer and account is
                // marked pjOK.
                _status = PrintJobStatus.pjOK;
                _errorResourceString = string.Empty;
            }
        }

        /// <summary>
        /// Gets the print quality value (nearest standard resolution).
        /// </summary>
        /// <param name="qualityID">The quality ID. (From log)</param>
        /// <returns>Nearest standard resolution.</returns>
        private int GetPrintQualityValue(int qualityID)
        {
            // Mirrors PrintJob: 0 or below -4 gives -1, -4 to -1 pass through, and positives snap
            // to the nearer standard resolution, capped at 1200.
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
                // Ties round down; for example, 175 gives 150, and 750 gives 600 in the branch
                // below.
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

    }
}
