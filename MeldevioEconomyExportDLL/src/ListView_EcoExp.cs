/*
 * A ListView with double buffering turned on that raises its own events when horizontal or
 * vertical scroll messages arrive. It also fills the list with a given number of blank items and
 * reads or clears the selection. WndProc inspects each window message before the base control
 * handles it, so the scroll events fire before the control has processed the scroll.
 */
using System.Windows.Forms;
using System;

namespace Meldevio.Economy.ExportDLL
{
    public class ListView_EcoExp : ListView
    {
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;

        /// <summary>
        /// Raised from WndProc on every WM_HSCROLL message, before the base control handles that
        /// message.
        /// </summary>
        public event EventHandler HScrollValueChanged;
        public event EventHandler VScrollValueChanged;

        public ListView_EcoExp()
        {
            base.DoubleBuffered = true;
        }

        /// <summary>
        /// Setting the count clears every existing item and adds that many new empty items, so 0 or
        /// a negative value leaves the list empty; reading returns Items.Count.
        /// </summary>
        public int ItemsCount
        {
            set
            {
                this.Items.Clear();
                for (int i = 0; i < value; i++)
                    this.Items.Add(new ListViewItem_ext());
            }

            get
            {
                return (Items.Count);
            }
        }

        /// <summary>
        /// Scans in list order and returns the first selected index, or -1 when nothing is
        /// selected; with several selected, only the lowest index is returned.
        /// </summary>
        public int GetSelectedItemIndex()
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].Selected)
                {
                    return i;
                }
            }

            return -1;
        }

        public void UnselectAll()
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].Selected = false;
            }
        }

        protected virtual void OnHScrollValueChanged()
        {
            if (HScrollValueChanged != null)
                HScrollValueChanged(this, EventArgs.Empty);
        }

        protected virtual void OnVScrollValueChanged()
        {
            if (VScrollValueChanged != null)
                VScrollValueChanged(this, EventArgs.Empty);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_HSCROLL)
            {
                OnHScrollValueChanged();
            }
            else if (m.Msg == WM_VSCROLL)
            {
                OnVScrollValueChanged();
            }
            else if (m.Msg == 515)
            {
                // Message 515 becomes a DoubleClick event and returns early, so the base WndProc
                // never receives it.
                this.OnDoubleClick(EventArgs.Empty);
                return;
            }
            // Scroll messages still reach the base handler after their events have been raised.
            base.WndProc(ref m);
        }
    }
}
