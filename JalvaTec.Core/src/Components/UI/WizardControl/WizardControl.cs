/*
 * Hosts a list of pages in a fill panel above a fixed-height button bar, with at most one page
 * visible. WizardStepCollection reports every add, remove, replace or clear through StepsChanged,
 * which re-adds all pages to the panel and picks a valid current index. ShowStep then toggles page
 * visibility, and UpdateButtons refreshes the Back and Next state and the Next caption. Those
 * methods share the current index, the caller's enable flags and the two captions. The Help, EULA
 * and Cancel buttons only forward their clicks as events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Core.Components.UI.WizardControl
{
    /// <summary>
    /// Shows one <see cref="WizardStep"/> at a time above a row of Help, EULA, Back, Next and
    /// Cancel buttons. Next first raises <see cref="NextButtonClick"/> (whose handler may change
    /// <see cref="CurrentStepIndex"/>) and then moves one page on from the current index; on the
    /// last page the Next button shows <see cref="FinishButtonText"/> and raises
    /// <see cref="FinishButtonClick"/> instead. Back raises <see cref="BackButtonClick"/> and then
    /// moves one page back.
    /// </summary>
    public class WizardControl : UserControl
    {
        /// <summary>
        /// LayoutButtons centres the 24-pixel buttons in this height, so changing it moves their
        /// top edge.
        /// </summary>
        private const int BUTTON_BAR_HEIGHT = 44;

        private readonly Panel _stepsPanel = new Panel();
        private readonly Panel _buttonBar = new Panel();
        private readonly Button _helpButton = new Button();
        private readonly Button _eulaButton = new Button();
        private readonly Button _backButton = new Button();
        private readonly Button _nextButton = new Button();
        private readonly Button _cancelButton = new Button();
        /// <summary>
        /// Created with this control as owner, so that every change to the list calls back into
        /// StepsChanged.
        /// </summary>
        private readonly WizardStepCollection _wizardSteps;

        /// <summary>
        /// -1 means no page is shown; once a page is added, StepsChanged replaces it with a valid
        /// index. Back, Next and IsLastStep all read it.
        /// </summary>
        private int _currentStepIndex = -1;
        /// <summary>
        /// Read only by StepsChanged when the current index is out of range; setting it later does
        /// not switch the shown page.
        /// </summary>
        private int _startPageIndex;
        /// <summary>
        /// These two flags hold the caller's wishes. UpdateButtons combines each with the page
        /// position, so Back can stay disabled on the first page, and Next while no page exists,
        /// even when the flag is true.
        /// </summary>
        private bool _backButtonEnabled = true;
        private bool _nextButtonEnabled = true;
        /// <summary>
        /// UpdateButtons swaps Next's caption between this text and the finish text, using the
        /// finish text on the last page.
        /// </summary>
        private string _nextButtonText = "Next >";
        private string _finishButtonText = "Finish";

        public event EventHandler NextButtonClick;
        public event EventHandler BackButtonClick;
        public event EventHandler CancelButtonClick;
        public event EventHandler FinishButtonClick;
        public event EventHandler HelpButtonClick;
        public event EventHandler EulaButtonClick;
        public event EventHandler CurrentStepIndexChanged;

        public WizardControl()
        {
            _wizardSteps = new WizardStepCollection(this);

            _buttonBar.Dock = DockStyle.Bottom;
            _buttonBar.Height = BUTTON_BAR_HEIGHT;
            _stepsPanel.Dock = DockStyle.Fill;

            _helpButton.Text = "Help";
            _eulaButton.Text = "EULA";
            _backButton.Text = "< Back";
            _cancelButton.Text = "Cancel";
            // Every button gets the same 80x24 size that the offsets in LayoutButtons assume; the
            // Bottom anchor is refined per button right after the loop.
            foreach (Button button in new[] { _helpButton, _eulaButton, _backButton, _nextButton, _cancelButton })
            {
                button.Size = new Size(80, 24);
                button.Anchor = AnchorStyles.Bottom;
                _buttonBar.Controls.Add(button);
            }
            // Help and EULA keep to the left edge and the other three follow the right edge when
            // the bar resizes, in addition to the explicit placement in LayoutButtons.
            _helpButton.Anchor = _eulaButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _backButton.Anchor = _nextButton.Anchor = _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // These three buttons have no built-in behaviour; they only raise their event with
            // this control as sender.
            _helpButton.Click += (sender, e) => HelpButtonClick?.Invoke(this, EventArgs.Empty);
            _eulaButton.Click += (sender, e) => EulaButtonClick?.Invoke(this, EventArgs.Empty);
            _cancelButton.Click += (sender, e) => CancelButtonClick?.Invoke(this, EventArgs.Empty);
            _backButton.Click += BackButton_Click;
            _nextButton.Click += NextButton_Click;

            // The fill panel is added before the bottom bar. WinForms docks later-added controls
            // first, so the bar takes its strip at the bottom and the panel fills what is left.
            Controls.Add(_stepsPanel);
            Controls.Add(_buttonBar);
            // At this point there are no pages and the index is -1, so Back and Next start
            // disabled.
            LayoutButtons();
            UpdateButtons();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WizardStepCollection WizardSteps
        {
            get { return _wizardSteps; }
        }

        /// <summary>
        /// Page shown when the steps are loaded.
        /// </summary>
        public int StartPageIndex
        {
            get { return _startPageIndex; }
            set { _startPageIndex = value; }
        }

        /// <summary>
        /// Index of the page shown. Setting it shows that page and raises
        /// <see cref="CurrentStepIndexChanged"/> when the index changes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentStepIndex
        {
            get { return _currentStepIndex; }
            set
            {
                // An empty collection makes every value out of range, so setting the index before
                // any page is added throws.
                if (value < 0 || value >= _wizardSteps.Count)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "No wizard step has this index.");
                }
                // Setting the same index again neither re-shows the page nor raises
                // CurrentStepIndexChanged.
                if (value == _currentStepIndex)
                {
                    return;
                }
                ShowStep(value);
                // Raised after ShowStep, so handlers already see the new page visible and the
                // buttons updated.
                CurrentStepIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool BackButtonEnabled
        {
            get { return _backButtonEnabled; }
            set { _backButtonEnabled = value; UpdateButtons(); }
        }

        public bool BackButtonVisible
        {
            get { return _backButton.Visible; }
            set { _backButton.Visible = value; }
        }

        public string BackButtonText
        {
            get { return _backButton.Text; }
            set { _backButton.Text = value; }
        }

        public bool NextButtonEnabled
        {
            get { return _nextButtonEnabled; }
            set { _nextButtonEnabled = value; UpdateButtons(); }
        }

        public bool NextButtonVisible
        {
            get { return _nextButton.Visible; }
            set { _nextButton.Visible = value; }
        }

        public string NextButtonText
        {
            get { return _nextButtonText; }
            set { _nextButtonText = value; UpdateButtons(); }
        }

        public string FinishButtonText
        {
            get { return _finishButtonText; }
            set { _finishButtonText = value; UpdateButtons(); }
        }

        public bool CancelButtonEnabled
        {
            get { return _cancelButton.Enabled; }
            set { _cancelButton.Enabled = value; }
        }

        public bool CancelButtonVisible
        {
            get { return _cancelButton.Visible; }
            set { _cancelButton.Visible = value; }
        }

        public string CancelButtonText
        {
            get { return _cancelButton.Text; }
            set { _cancelButton.Text = value; }
        }

        public bool HelpButtonEnabled
        {
            get { return _helpButton.Enabled; }
            set { _helpButton.Enabled = value; }
        }

        public bool HelpButtonVisible
        {
            get { return _helpButton.Visible; }
            set { _helpButton.Visible = value; }
        }

        public string HelpButtonText
        {
            get { return _helpButton.Text; }
            set { _helpButton.Text = value; }
        }

        public bool EulaButtonEnabled
        {
            get { return _eulaButton.Enabled; }
            set { _eulaButton.Enabled = value; }
        }

        public bool EulaButtonVisible
        {
            get { return _eulaButton.Visible; }
            set { _eulaButton.Visible = value; }
        }

        public string EulaButtonText
        {
            get { return _eulaButton.Text; }
            set { _eulaButton.Text = value; }
        }

        private bool IsLastStep
        {
            // With no pages both sides are -1, so this is true and the Next caption shows the
            // finish text, while UpdateButtons keeps the button disabled.
            get { return _currentStepIndex == _wizardSteps.Count - 1; }
        }

        /// <summary>
        /// Puts the pages into the control; the first load shows <see cref="StartPageIndex"/>.
        /// </summary>
        internal void StepsChanged()
        {
            // Every change rebuilds the panel from scratch in list order, with each page docked
            // and hidden; ShowStep below makes only the current one visible.
            _stepsPanel.Controls.Clear();
            foreach (WizardStep step in _wizardSteps)
            {
                step.Dock = DockStyle.Fill;
                step.Visible = false;
                _stepsPanel.Controls.Add(step);
            }

            // An in-range index is kept even when pages were inserted before it. For example, with
            // pages A, B, C and index 1 showing B, inserting X at 0 keeps index 1, which now shows
            // A.
            if (_wizardSteps.Count == 0)
            {
                _currentStepIndex = -1;
            }
            else if (_currentStepIndex < 0 || _currentStepIndex >= _wizardSteps.Count)
            {
                // Falls back to the start page, or to 0 when that is out of range too. With 3
                // pages and StartPageIndex 5, the first page is shown. This path raises no
                // CurrentStepIndexChanged.
                _currentStepIndex = _startPageIndex >= 0 && _startPageIndex < _wizardSteps.Count ? _startPageIndex : 0;
            }
            if (_currentStepIndex >= 0)
            {
                ShowStep(_currentStepIndex);
            }
            UpdateButtons();
        }

        private void ShowStep(int index)
        {
            for (int i = 0; i < _wizardSteps.Count; i++)
            {
                // Hides every other page, so at most one page is visible after the call.
                _wizardSteps[i].Visible = i == index;
            }
            // Stored before UpdateButtons so that IsLastStep and the Back test see the new page.
            _currentStepIndex = index;
            UpdateButtons();
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            // With no pages there is neither a next page to show nor a finish to raise.
            if (_currentStepIndex < 0)
            {
                return;
            }
            // On the last page Next acts as Finish: only FinishButtonClick is raised, not
            // NextButtonClick.
            if (IsLastStep)
            {
                FinishButtonClick?.Invoke(this, EventArgs.Empty);
                return;
            }
            // A handler may set CurrentStepIndex itself, and the move then counts from the index
            // it chose. For example, a handler jumping from 0 to 2 ends on index 3. If the handler
            // already chose the last page, the bound check leaves it there.
            NextButtonClick?.Invoke(this, EventArgs.Empty);
            if (_currentStepIndex + 1 < _wizardSteps.Count)
            {
                CurrentStepIndex = _currentStepIndex + 1;
            }
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            // The event comes first, so a handler that changes CurrentStepIndex makes the step
            // back count from its new index.
            BackButtonClick?.Invoke(this, EventArgs.Empty);
            if (_currentStepIndex > 0)
            {
                CurrentStepIndex = _currentStepIndex - 1;
            }
        }

        private void UpdateButtons()
        {
            // Back also needs a previous page, and Next needs any page at all, on top of the
            // caller's flag.
            _backButton.Enabled = _backButtonEnabled && _currentStepIndex > 0;
            _nextButton.Enabled = _nextButtonEnabled && _currentStepIndex >= 0;
            // Re-run after each page change and each caption change, so the caption follows
            // whether the last page is shown.
            _nextButton.Text = IsLastStep ? _finishButtonText : _nextButtonText;
        }

        private void LayoutButtons()
        {
            // Centres the 24-pixel buttons vertically: (44 - 24) / 2 = 10.
            int top = (BUTTON_BAR_HEIGHT - 24) / 2;
            int right = Width - 10;
            // For example, with Width 500, right is 490: Cancel sits at 410, Next at 320 and Back
            // at 238. That leaves 10 pixels between Next and Cancel and 2 between Back and Next.
            // Help and EULA sit at 10 and 96 from the left.
            _cancelButton.Location = new Point(right - 80, top);
            _nextButton.Location = new Point(right - 170, top);
            _backButton.Location = new Point(right - 252, top);
            _helpButton.Location = new Point(10, top);
            _eulaButton.Location = new Point(96, top);
        }

        /// <summary>
        /// Placement depends on the current Width, so the buttons are repositioned on each resize.
        /// The call in the constructor uses the control's default size.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutButtons();
        }
    }
}
