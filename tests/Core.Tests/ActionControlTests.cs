/*
 * Drives an ActionControl hosted in a shown form through the statuses of two actions and checks
 * its summary: one action ending in Error makes the general status Error with an error count of
 * one, even though the other action succeeded.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.ActionControl;
using Xunit;
using Action = JalvaTec.Core.Components.UI.ActionControl.Action;

namespace Core.Tests
{
    /// <summary>
    /// In the WinForms collection, so it never runs alongside the other tests that create forms.
    /// </summary>
    [Collection("WinForms")]
    public class ActionControlTests
    {
        [Fact]
        public void LoadsItsDesignerResourcesAndEndsInErrorWhenAnActionFails()
        {
            using (Form form = new Form())
            {
                ActionControl control = new ActionControl();
                form.Controls.Add(control);
                form.Show();
                control.LoadActions(new List<Action> { new Action("1", "Read users"), new Action("2", "Write file") });

                control.UpdateAction("1", Action.actionStatusEnum.Processing, "", "");
                control.UpdateAction("1", Action.actionStatusEnum.Success, "", "");
                control.UpdateAction("2", Action.actionStatusEnum.Processing, "", "");
                control.UpdateAction("2", Action.actionStatusEnum.Error, "Access denied", "details");

                Assert.Equal(ActionControl.GeneralStatusEnum.Error, control.GeneralStatus);
                Assert.Equal(1, control.TotalErrors);
            }
        }
    }
}
