/*
 * Shows a batch of Action objects as rows in a grid, with a header that counts results and shows
 * an overall status. LoadActions copies each Action into the rows of the Actions DataTable bound
 * to GridActions and numbers the actions by position. The two UpdateAction overloads then move one
 * action at a time from Waiting to Processing or Canceled, or from Processing to a result,
 * rewriting its row and counters before calling UpdateHeader. Each ActionImgIndex number chosen
 * there becomes an icon through UpdateGridImages once binding completes, and the Message link
 * opens a popup for failed or canceled rows. Row position, list position and Action.index are
 * assumed to match throughout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.Core.Components.UI.ActionControl
{
    public partial class ActionControl: System.Windows.Forms.UserControl
    {
        #region Custom Enumerators
        /// <summary>
        /// Overall header state: Processing until no action is waiting, then Error, Warning or
        /// Success.
        /// </summary>
        public enum GeneralStatusEnum { Processing, Success, Warning, Error }
        #endregion
        #region Variable Declarations
        /// <summary>
        /// Counters reset by LoadActions and changed only by UpdateAction; UpdateHeader reads the
        /// visible ones.
        /// </summary>
        private int _TotalActions       = 0;
        private int _TotalSuccesses     = 0;
        private int _TotalErrors        = 0;
        private int _TotalWarnings      = 0;
        /// <summary>
        /// Actions not yet in a final state; UpdateHeader leaves the header at Processing while
        /// this is above zero.
        /// </summary>
        private int _TotalWaiting       = 0;
        /// <summary>
        /// Only reset by LoadActions and never decreased, so it counts how many actions have
        /// entered Processing since the last load.
        /// </summary>
        private int _TotalProcessing    = 0;
        private int _TotalCanceled      = 0;

        /// <summary>
        /// Row that AutoScrollGrid selects and scrolls into view; set to the updated action's
        /// index.
        /// </summary>
        private int _selectedIndex      = 0;

        private bool _AutoScroll        = true;
        
        /// <summary>
        /// Written by the GeneralStatus setter and by UpdateHeader; the later call wins.
        /// </summary>
        private ActionControl.GeneralStatusEnum _GeneralStatus = GeneralStatusEnum.Processing;

        private string _SuccessDisplayText      = "Success";
        private string _WarningDisplayText      = "Warning";
        private string _ErrorDisplayText        = "Error";
        private string _ProcessingDisplayText   = "Processing";
        private string _CanceledDisplayText     = "Canceled";
        /// <summary>
        /// The same list object passed to LoadActions; UpdateAction changes its elements in place,
        /// and it stays null until the first load.
        /// </summary>
        private List<Action> _ActionsList;


        #endregion
        #region Public Properties

        /// <summary>
        /// The Success, Warning and Error setters also rewrite the header label at once, but rows
        /// already showing the old text keep it.
        /// </summary>
        public string SuccessDisplayText
        {
            get { return _SuccessDisplayText; }
            set { _SuccessDisplayText = value; lbHeaderSuccess.Text = value; }
        }

        public string WarningDisplayText
        {
            get { return _WarningDisplayText; }
            set { _WarningDisplayText = value; lbHeaderWarning.Text = value; }
        }

        public string ErrorDisplayText
        {
            get { return _ErrorDisplayText; }
            set { _ErrorDisplayText = value; lbHeaderError.Text = value; }
        }

        /// <summary>
        /// Unlike the texts above, no label changes on set; the new text shows the next time
        /// UpdateHeader or UpdateAction writes it.
        /// </summary>
        public string ProcessingDisplayText
        {
            get { return _ProcessingDisplayText; }
            set { _ProcessingDisplayText = value; }
        }

        /// <summary>
        /// Both this text and the column texts below are read from and written to the controls, so
        /// they need no backing field.
        /// </summary>
        public string DetailsDisplayText
        {
            get { return lbDetails.Text; }
            set { lbDetails.Text = value; }
        }

        /// <summary>
        /// Columns are found by their designer Name, so renaming cAction, cStatus or cMessage
        /// breaks these properties.
        /// </summary>
        public string ActionDisplayText
        {
            get { return GridActions.Columns["cAction"].HeaderText; }
            set { GridActions.Columns["cAction"].HeaderText = value; }
        }

        public string StatusDisplayText
        {
            get { return GridActions.Columns["cStatus"].HeaderText; }
            set { GridActions.Columns["cStatus"].HeaderText = value; }
        }

        public string MessageDisplayText
        {
            get { return GridActions.Columns["cMessage"].HeaderText; }
            set { GridActions.Columns["cMessage"].HeaderText = value; }
        }

        /// <summary>
        /// Used only when an action becomes Canceled and as the popup caption, so rows already
        /// canceled keep the old text.
        /// </summary>
        public string CanceledDisplayText
        {
            get { return _CanceledDisplayText; }
            set { _CanceledDisplayText = value; }
        }

        public List<Action> ActionsList
        {
            get { return _ActionsList; }
        }

        public int ActionColumnSize
        {
            get { return GridActions.Columns["cAction"].Width; }
            set { GridActions.Columns["cAction"].Width = value; }
        }

        public int StatusColumnSize
        {
            get { return GridActions.Columns["cStatus"].Width; }
            set { GridActions.Columns["cStatus"].Width = value; }
        }

        public int MessageColumnSize
        {
            get { return GridActions.Columns["cMessage"].Width; }
            set { GridActions.Columns["cMessage"].Width = value; }
        }

        public int TotalActions
        {
            get { return _TotalActions; }
        }

        public int TotalErrors
        {
            get { return _TotalErrors; }
        }

        public int TotalWarnings
        {
            get { return _TotalWarnings; }
        }

        public int TotalSuccesses
        {
            get { return _TotalSuccesses; }
        }

        /// <summary>
        /// Forces the header without touching any counter; the next UpdateAction call recomputes it
        /// through UpdateHeader and may overwrite it.
        /// </summary>
        public GeneralStatusEnum GeneralStatus
        {
            get { return _GeneralStatus; }
            set
            {
                // The Visible true-then-false pair leaves the header image hidden for every
                // finished state; only Processing leaves it shown.
                if (value == GeneralStatusEnum.Error) { lbHeaderStatus.Text = _ErrorDisplayText; imgHeader.Visible = true; imgHeader.Visible = false; imgHeader.Image = imgError.Image; _GeneralStatus = GeneralStatusEnum.Error; btnSaveLogToFile.Enabled = true; }
                if (value == GeneralStatusEnum.Warning) { lbHeaderStatus.Text = _WarningDisplayText; imgHeader.Visible = true; imgHeader.Visible = false; imgHeader.Image = imgWarning.Image; _GeneralStatus = GeneralStatusEnum.Warning; btnSaveLogToFile.Enabled = true; }
                if (value == GeneralStatusEnum.Success) { lbHeaderStatus.Text = _SuccessDisplayText; imgHeader.Visible = true; imgHeader.Visible = false; imgHeader.Image = imgSuccess.Image; _GeneralStatus = GeneralStatusEnum.Success; btnSaveLogToFile.Enabled = false; }
                if (value == GeneralStatusEnum.Processing) { lbHeaderStatus.Text = _ProcessingDisplayText; imgHeader.Visible = false; imgHeader.Visible = true; _GeneralStatus = GeneralStatusEnum.Processing; btnSaveLogToFile.Enabled = false; }
            }
        }

        /// <summary>
        /// When false, UpdateAction neither selects nor scrolls to the changed row.
        /// </summary>
        public bool GridAutoScroll
        {
            get { return _AutoScroll; }
            set { _AutoScroll = value; }
        }

        public int TotalProcessing
        {
            get { return _TotalProcessing; }
        }

        /// <summary>
        /// One text serves both the button caption and the save dialog title.
        /// </summary>
        public string SaveLogDisplayText
        {
            get { return btnSaveLogToFile.Text; }
            set { saveFileDialog1.Title = value; btnSaveLogToFile.Text = value; }
        }

        public bool ShowSaveLogButton
        {
            get { return btnSaveLogToFile.Visible; }
            set
            {
                // The grid grows by 24 pixels when the button is hidden and shrinks by 24 when
                // shown; this happens on every set, even when visibility already matches value.
                if (!value){GridActions.Height = GridActions.Height + 24;}else{GridActions.Height = GridActions.Height - 24;}
                btnSaveLogToFile.Visible = value;
            }
        }
        #endregion
        #region Constructors

        public ActionControl() {InitializeComponent();}

        #endregion
        #region Public Methods

        /// <summary>
        /// Every action is counted as waiting, whatever its status, so the header reads Processing
        /// until that many actions have been finished through UpdateAction. An empty list gives
        /// zero waiting, and UpdateHeader at once reports Success with all totals at 0.
        /// </summary>
        public List<Action> LoadActions(List<Action> actions)
        {
            _TotalActions       = 0;
            _TotalSuccesses     = 0;
            _TotalErrors        = 0;
            _TotalWarnings      = 0;
            _TotalWaiting       = 0;
            _TotalProcessing    = 0;
            _selectedIndex      = 0;
            _TotalCanceled      = 0;

            int eventCounter = 0;

            // The caller's list is kept, not copied, and the same reference is returned.
            _ActionsList = actions;

            // Clearing the bound table empties the grid before the new rows are added.
            dsActions.Tables["Actions"].Rows.Clear();

            foreach (Action p in _ActionsList)
            {
                DataRow row = dsActions.Tables["Actions"].NewRow();

                row["ActionName"]   = p.actionName;
                row["Action"]       = p.action;

                // Only Waiting actions get a status, message and icon index 3, the icon used for
                // waiting rows.
                if (p.actionStatus == Action.actionStatusEnum.Waiting)
                {
                    row["ActionStatus"]     = string.Empty;
                    row["ActionImgIndex"]   = 3;
                    row["ActionMessage"]    = string.Empty;
                }

                // The index written here lets the name-based UpdateAction find the row; it equals
                // the action's position in the list and in the table.
                p.index = eventCounter;
                eventCounter++;
                _TotalActions++;
                _TotalWaiting++;

                dsActions.Tables["Actions"].Rows.Add(row);
            }
            UpdateHeader();
            return _ActionsList;
        }

        /// <summary>
        /// Looks the action up by name, then applies the same state rules as the index overload.
        /// Returns false for a Waiting target, before any load, for an unknown name, for any state
        /// other than Processing or Waiting, or on any exception.
        /// </summary>
        public bool UpdateAction(string _ActionName, Action.actionStatusEnum _NewStatus, string _Message, string _FullMessage)
        {
            if (_NewStatus == Action.actionStatusEnum.Waiting)                              return false;
            if (_ActionsList == null)                                                       return false;

            int _Index = -1;

            // The first action with a matching name wins, so later duplicates of a name can never
            // be updated this way.
            foreach (Action _Action in _ActionsList)
            {
                if (_Action.actionName == _ActionName) { _Index = _Action.index; break; }
            }

            if (_Index == -1)                                                               return false;

            try
            {
                // From Processing, Success, Warning and Error set icons 0, 1 and 2; Success clears
                // the message while Warning and Error show it.
                if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Processing)
                {
                    DataRow row = dsActions.Tables["Actions"].NewRow();

                    _ActionsList[_Index].actionStatus       = _NewStatus;
                    _ActionsList[_Index].actionMessage      = _Message;
                    _ActionsList[_Index].actionFullMessage  = _FullMessage;

                    if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Success)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _SuccessDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 0;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = string.Empty;
                        _TotalSuccesses++;
                    }

                    if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Warning)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _WarningDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 1;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = _ActionsList[_Index].actionMessage;
                        _TotalWarnings++;
                    }

                    if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Error)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _ErrorDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 2;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = _ActionsList[_Index].actionMessage;
                        _TotalErrors++;
                    }

                    // Any status set from Processing counts as finished, even one outside Success,
                    // Warning and Error. Example with three loaded actions: after one reaches
                    // Success, waiting drops from 3 to 2.
                    _TotalWaiting--;
                    if (_AutoScroll) { _selectedIndex = _Index; AutoScrollGrid(); }
                    UpdateHeader();
                    return true;
                }

                // From Waiting, only Canceled and Processing rewrite the row; Canceled finishes
                // the action, while Processing leaves it counted as waiting.
                if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Waiting)
                {
                    _ActionsList[_Index].actionStatus       = _NewStatus;
                    _ActionsList[_Index].actionMessage      = _Message;
                    _ActionsList[_Index].actionFullMessage  = _FullMessage;

                    // Icon 5 marks a canceled row; the message stays visible so the link can open
                    // its details.
                    if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Canceled)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _CanceledDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 5;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = _ActionsList[_Index].actionMessage;
                        _TotalCanceled++;
                        _TotalWaiting--;
                    }

                    if (_NewStatus == Action.actionStatusEnum.Processing)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _ProcessingDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 4;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = string.Empty;
                        _TotalProcessing++;
                    }

                    if (_AutoScroll) { _selectedIndex = _Index; AutoScrollGrid(); }
                    UpdateHeader();
                    return true;
                }
                // Actions already in a final state cannot be changed again.
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// Uses the position directly; a negative or too large index throws inside the try and the
        /// method returns false. Note the Waiting check comes after the null check, unlike the name
        /// overload, with the same result.
        /// </summary>
        public bool UpdateAction(int _Index, Action.actionStatusEnum _NewStatus, string _Message, string _FullMessage)
        {
            if (_ActionsList == null)                                                                { return false; }
            if (_NewStatus == Action.actionStatusEnum.Waiting)                                       { return false; }

            try
            {
                // Same transitions, icons and counters as the name-based overload, applied to row
                // _Index.
                if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Processing)
                {
                    DataRow row = dsActions.Tables["Actions"].NewRow();

                    _ActionsList[_Index].actionStatus = _NewStatus;
                    _ActionsList[_Index].actionMessage = _Message;
                    _ActionsList[_Index].actionFullMessage = _FullMessage;

                    if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Success)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _SuccessDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 0;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = string.Empty;
                        _TotalSuccesses++;
                    }

                    if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Warning)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _WarningDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 1;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = _ActionsList[_Index].actionMessage;
                        _TotalWarnings++;
                    }

                    if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Error)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _ErrorDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 2;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = _ActionsList[_Index].actionMessage;
                        _TotalErrors++;
                    }

                    _TotalWaiting--;
                    if (_AutoScroll) { _selectedIndex = _Index; AutoScrollGrid(); }
                    UpdateHeader();
                    return true;
                }

                if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Waiting)
                {
                    _ActionsList[_Index].actionStatus = _NewStatus;
                    _ActionsList[_Index].actionMessage = _Message;
                    _ActionsList[_Index].actionFullMessage = _FullMessage;

                    if (_ActionsList[_Index].actionStatus == Action.actionStatusEnum.Canceled)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _CanceledDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 5;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = _ActionsList[_Index].actionMessage;
                        _TotalCanceled++;
                        _TotalWaiting--;
                    }

                    if (_NewStatus == Action.actionStatusEnum.Processing)
                    {
                        dsActions.Tables["Actions"].Rows[_Index]["ActionStatus"]    = _ProcessingDisplayText;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionImgIndex"]  = 4;
                        dsActions.Tables["Actions"].Rows[_Index]["ActionMessage"]   = string.Empty;
                        _TotalProcessing++;
                    }

                    if (_AutoScroll) { _selectedIndex = _Index; AutoScrollGrid(); }
                    UpdateHeader();
                    return true;
                }
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// Writes one block per Warning, Error or Canceled action, with its action text, its status
        /// name and its message joined to the full message by a dash. File.CreateText replaces any
        /// existing file. Any failure, including a null ActionsList before the first load, returns
        /// false.
        /// </summary>
        public bool SaveLogToFile(string _filePath)
        {
            string _fileTxt = string.Empty;

            try
            {
                System.IO.StreamWriter file = System.IO.File.CreateText(_filePath);

                // Success, Processing and Waiting actions are left out, so a run with no problems
                // gives an empty file.
                foreach (Action _action in ActionsList)
                {
                    if (_action.actionStatus == Action.actionStatusEnum.Error
                    ||  _action.actionStatus == Action.actionStatusEnum.Warning
                    || _action.actionStatus == Action.actionStatusEnum.Canceled)
                    {
                        file.WriteLine(_action.action);
                        file.WriteLine();
                        file.WriteLine();

                        file.WriteLine("\t" + _action.actionStatus.ToString() + ": ");
                        file.WriteLine();
                        file.WriteLine("\t" + _action.actionMessage + " - " + _action.actionFullMessage);
                        file.WriteLine();
                        file.WriteLine();
                    }
                }
                file.Close();
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Only the column widths become user resizable; row resizing stays off from the designer.
        /// </summary>
        public void EnableResizeCollumns(bool enable)
        {
            GridActions.AllowUserToResizeColumns = enable;
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Redraws the totals and header labels, then picks the overall status. Errors outrank
        /// warnings, so one error with two warnings shows Error; with no errors or warnings the
        /// result is Success.
        /// </summary>
        private void UpdateHeader()
        {
            lbTotalActions.Text     = _TotalActions.ToString();
            lbTotalSuccesses.Text   = _TotalSuccesses.ToString();
            lbTotalErrors.Text      = _TotalErrors.ToString();
            lbTotalWarnings.Text    = _TotalWarnings.ToString();

            lbHeaderError.Text      = _ErrorDisplayText;
            lbHeaderSuccess.Text    = _SuccessDisplayText;
            lbHeaderWarning.Text    = _WarningDisplayText;

            // Disabled first so only the Error and Warning outcomes below turn it back on.
            btnSaveLogToFile.Enabled = false;

            if (_TotalWaiting == 0)
            {
                if (GridActions.Rows.Count > 0)
                {
                    // Once every action is finished, the grid scrolls so the last row is the first
                    // displayed one.
                    GridActions.FirstDisplayedScrollingRowIndex = GridActions.Rows.Count - 1;
                }

                if (_TotalErrors > 0)
                {
                    lbHeaderStatus.Text = _ErrorDisplayText;
                    imgHeader.Visible = true;
                    imgHeader.Visible = false;
                    imgHeader.Image = imgError.Image;
                    _GeneralStatus = GeneralStatusEnum.Error;
                    btnSaveLogToFile.Enabled = true;
                }
                else if (_TotalWarnings > 0)
                {
                    lbHeaderStatus.Text = _WarningDisplayText;
                    imgHeader.Visible = true;
                    imgHeader.Visible = false;
                    imgHeader.Image = imgWarning.Image;
                    _GeneralStatus = GeneralStatusEnum.Warning;
                    btnSaveLogToFile.Enabled = true;
                }
                else
                {
                    lbHeaderStatus.Text = _SuccessDisplayText;
                    imgHeader.Visible = true;
                    imgHeader.Visible = false;
                    imgHeader.Image = imgSuccess.Image;
                    _GeneralStatus = GeneralStatusEnum.Success;
                    btnSaveLogToFile.Enabled = false;
                }
            }
            else
            {
                // While any action is waiting the header stays Processing with the header image
                // shown.
                lbHeaderStatus.Text = _ProcessingDisplayText;
                imgHeader.Visible = false;
                imgHeader.Visible = true;
                _GeneralStatus = GeneralStatusEnum.Processing;
                btnSaveLogToFile.Enabled = false;
            }
        }

        /// <summary>
        /// Copies an icon from imageList1 into the unbound cImg cell of each grid row, by the row's
        /// ActionImgIndex: 0 success, 1 warning, 2 error, 3 waiting, 4 processing, 5 canceled. Grid
        /// row i is taken to show table row i.
        /// </summary>
        private void UpdateGridImages()
        {
            for (int i = 0; i < dsActions.Tables["Actions"].Rows.Count; i++)
            {
                // Values outside 0 to 5 match no case and leave the cell unchanged.
                int imgIndex = Convert.ToInt16(dsActions.Tables["Actions"].Rows[i]["ActionImgIndex"].ToString());
                switch (imgIndex)
                {
                    case 0: { GridActions.Rows[i].Cells["cImg"].Value = imageList1.Images[0]; break; }
                    case 1: { GridActions.Rows[i].Cells["cImg"].Value = imageList1.Images[1]; break; }
                    case 2: { GridActions.Rows[i].Cells["cImg"].Value = imageList1.Images[2]; break; }
                    case 3: { GridActions.Rows[i].Cells["cImg"].Value = imageList1.Images[3]; break; }
                    case 4: { GridActions.Rows[i].Cells["cImg"].Value = imageList1.Images[4]; break; }
                    case 5: { GridActions.Rows[i].Cells["cImg"].Value = imageList1.Images[5]; break; }
                }
            }
        }

        /// <summary>
        /// cImg has no DataPropertyName, so its images must be set again after every binding pass
        /// or rows would lose their icons.
        /// </summary>
        private void GridActions_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            UpdateGridImages();
        }

        /// <summary>
        /// Selects row _selectedIndex and scrolls down just far enough that it becomes the last
        /// displayed row; it never scrolls up. Example: first displayed 0, ten rows displayed,
        /// selected 12: 0 + 10 &lt; 13, so the first displayed row becomes 12 + 1 - 10 = 3.
        /// </summary>
        private void AutoScrollGrid()
        {
            if (GridActions.Rows.Count > 0)
            {
                GridActions.Rows[_selectedIndex].Selected = true;

                // The vertical scrollbar is found among the grid's child controls; when it is
                // hidden all rows fit and nothing needs scrolling.
                foreach (Control c in GridActions.Controls)
                {
                    if (c is VScrollBar)
                    {
                        VScrollBar scrollBar = (VScrollBar)c;

                        if (scrollBar.Visible)
                        {
                            if ((GridActions.FirstDisplayedScrollingRowIndex + GridActions.DisplayedRowCount(false)) < (_selectedIndex + 1))
                            {
                                GridActions.FirstDisplayedScrollingRowIndex = _selectedIndex + 1 - GridActions.DisplayedRowCount(false);
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Column 3 is cMessage, the link column, the fourth in the designer's column order; clicks
        /// on header cells (row -1) are ignored.
        /// </summary>
        private void GridActions_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3 && e.RowIndex >= 0)
            {
                // The clicked row index is used directly as the position in _ActionsList, and only
                // Warning, Error and Canceled rows open a modal popup.
                if (_ActionsList[e.RowIndex].actionStatus == Action.actionStatusEnum.Warning)
                {
                    MessagePopUp popUpMessage = new MessagePopUp(_ActionsList[e.RowIndex].action, _ActionsList[e.RowIndex].actionFullMessage, _WarningDisplayText, imgWarning.Image);
                    popUpMessage.ShowDialog();
                }
                if (_ActionsList[e.RowIndex].actionStatus == Action.actionStatusEnum.Error)
                {
                    MessagePopUp popUpMessage = new MessagePopUp(_ActionsList[e.RowIndex].action, _ActionsList[e.RowIndex].actionFullMessage, _ErrorDisplayText, imgError.Image);
                    popUpMessage.ShowDialog();
                }
                if (_ActionsList[e.RowIndex].actionStatus == Action.actionStatusEnum.Canceled)
                {
                    MessagePopUp popUpMessage = new MessagePopUp(_ActionsList[e.RowIndex].action, _ActionsList[e.RowIndex].actionFullMessage, _CanceledDisplayText, imgCanceled.Image);
                    popUpMessage.ShowDialog();
                }
            }
        }

        /// <summary>
        /// The result of SaveLogToFile is not checked, so a failed save gives the user no message.
        /// </summary>
        private void btnSaveLogToFile_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                SaveLogToFile(saveFileDialog1.FileName);
            }
        }
        #endregion
    }

}
