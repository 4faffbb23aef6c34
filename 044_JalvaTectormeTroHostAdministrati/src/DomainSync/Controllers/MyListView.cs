using System;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    /// <summary>
    /// List view that tells when rows are added or removed, so the domain sync dialog can enable
    /// Apply after the filter lists change.
    /// </summary>
    public class MyListView : ListView
    {
        private const int LVM_FIRST = 0x1000;
        private const int LVM_DELETEITEM = LVM_FIRST + 8;
        private const int LVM_DELETEALLITEMS = LVM_FIRST + 9;
        private const int LVM_INSERTITEMA = LVM_FIRST + 7;
        private const int LVM_INSERTITEMW = LVM_FIRST + 77;

        private int _lastItemsCount;

        /// <summary>
        /// Raised after the number of rows changed.
        /// </summary>
        public event EventHandler OnItemsChanged;

        /// <summary>
        /// The native list view inserts and deletes rows through these messages.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            switch (m.Msg)
            {
                case LVM_INSERTITEMA:
                case LVM_INSERTITEMW:
                case LVM_DELETEITEM:
                case LVM_DELETEALLITEMS:
                    RaiseItemsChanged();
                    break;
            }
        }

        /// <summary>
        /// Rows added before the list is shown are its starting state, not a change.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            _lastItemsCount = Items.Count;
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// A list view drawn without the native control repaints after each row change, so the
        /// row count is compared there too.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            RaiseItemsChanged();
        }

        private void RaiseItemsChanged()
        {
            if (Items.Count == _lastItemsCount)
                return;

            _lastItemsCount = Items.Count;
            OnItemsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
