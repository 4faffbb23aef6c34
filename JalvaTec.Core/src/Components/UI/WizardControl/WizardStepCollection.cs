/*
 * Keeps the wizard's pages in order and calls the owner's StepsChanged after every insert, remove,
 * replace or clear, so the control rebuilds its pages and re-checks the current index each time.
 */
using System.Collections.ObjectModel;

namespace JalvaTec.Core.Components.UI.WizardControl
{
    /// <summary>
    /// Pages of a <see cref="WizardControl"/>, in the order they are shown.
    /// </summary>
    public class WizardStepCollection : Collection<WizardStep>
    {
        private readonly WizardControl _owner;

        internal WizardStepCollection(WizardControl owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Each step goes through Add, so StepsChanged runs once per step rather than once for the
        /// whole array.
        /// </summary>
        public void AddRange(WizardStep[] steps)
        {
            foreach (WizardStep step in steps)
            {
                Add(step);
            }
        }

        protected override void InsertItem(int index, WizardStep item)
        {
            // The base change comes first so that StepsChanged sees the updated list.
            base.InsertItem(index, item);
            _owner.StepsChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _owner.StepsChanged();
        }

        protected override void SetItem(int index, WizardStep item)
        {
            base.SetItem(index, item);
            _owner.StepsChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _owner.StepsChanged();
        }
    }
}
