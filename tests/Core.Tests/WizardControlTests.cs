/*
 * Drives a four-step WizardControl through its Next and Finish buttons, found by their text. It
 * checks that Next moves on from whatever index the NextButtonClick handler leaves, and that
 * Finish raises its event without moving past the last step.
 */
using System.Linq;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using Xunit;

namespace Core.Tests
{
    [Collection("WinForms")]
    public class WizardControlTests
    {
        /// <summary>
        /// Depth-first search of the control tree for a button with the given text; returns null
        /// when none matches.
        /// </summary>
        private static Button FindButton(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Button button && button.Text == text) return button;
                Button found = FindButton(control, text);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void NextMovesOnFromTheIndexTheHandlerLeftAndFinishesOnTheLastStep()
        {
            using (Form form = new Form())
            {
                WizardControl wizard = new WizardControl { Dock = DockStyle.Fill, NextButtonText = "Next", FinishButtonText = "Finish" };
                wizard.WizardSteps.AddRange(new WizardStep[] { new StartStep(), new IntermediateStep(), new IntermediateStep(), new FinishStep() });
                form.Controls.Add(wizard);
                form.Show();

                int finished = 0;
                // Like the ERP wizard: leaving step 1 skips step 2 by setting the index to 2 first.
                wizard.NextButtonClick += (s, e) => { if (wizard.CurrentStepIndex == 1) wizard.CurrentStepIndex = 2; };
                wizard.FinishButtonClick += (s, e) => finished++;

                FindButton(wizard, "Next").PerformClick();
                Assert.Equal(1, wizard.CurrentStepIndex);
                FindButton(wizard, "Next").PerformClick();
                // From index 1 the handler sets the index to 2 and the wizard then steps on to 3,
                // so step 2 is never shown.
                Assert.Equal(3, wizard.CurrentStepIndex);
                Assert.True(wizard.WizardSteps[3].Visible);

                FindButton(wizard, "Finish").PerformClick();
                Assert.Equal(1, finished);
                Assert.Equal(3, wizard.CurrentStepIndex);
            }
        }
    }
}
