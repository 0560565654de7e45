/*
 * A ListView subclass that paints double-buffered and lets users reorder rows by dragging them
 * within the control. OnItemDrag starts a drag carrying the REORDER string. OnDragEnter and
 * OnDragOver accept only that payload over an unselected row, and OnDragDrop rebuilds the items
 * with the selection moved. Mouse and key handlers track a shift-click anchor and the last clicked
 * row, which virtual-mode selection changes are trimmed to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace CyteVia
{
    public class FlickerFreeListView : ListView
    {
        private const string REORDER = "Reorder";
        /// <summary>
        /// Updated by both key handlers so OnMouseDown knows whether Shift is held.
        /// </summary>
        private bool shiftOn = false;
        public bool allowRowReorder = true;
        private int lastItemIndexClicked1 = -1;
        /// <summary>
        /// Row under the latest mouse press that hit an item; clicks on empty space leave it
        /// unchanged.
        /// </summary>
        private int lastItemIndexClicked2 = -1;

        public FlickerFreeListView()
            : base()
        {
            DoubleBuffered = true;
        }
        public bool AllowRowReorder
        {
            get { return allowRowReorder; }
            // Keeps AllowDrop in step, so turning reordering off also stops drops.
            set { this.allowRowReorder = value; base.AllowDrop = value; }
        }
        /// <summary>
        /// Reads always report None and assigned values are discarded, so the dragged row order is
        /// not resorted through this property.
        /// </summary>
        public new SortOrder Sorting
        {
            get { return SortOrder.None; }
            set
            {
                base.Sorting = SortOrder.None;
            }
        }
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            try
            {
                if (!AllowRowReorder) return;
                if (SelectedItems.Count == 0) return;

                Point cp = PointToClient(new Point(e.X, e.Y));
                ListViewItem dragToItem = GetItemAt(cp.X, cp.Y);
                if (dragToItem == null) return;
                int dropIndex = dragToItem.Index;
                // Dropping below the first selected row inserts after the target. Example: rows
                // A,B,C,D with B selected dropped on D gives dropIndex 4 and order A,C,D,B;
                // dropped on A gives 0 and B,A,C,D.
                if (dropIndex > SelectedItems[0].Index) dropIndex++;

                ArrayList selectedItems = new ArrayList(SelectedItems.Count);
                // Clones are inserted so the originals can still be removed by reference
                // afterwards.
                foreach (ListViewItem item in SelectedItems) selectedItems.Add(item.Clone());

                List<ListViewItem> lst = new List<ListViewItem>();
                for (int i = 0; i < Items.Count; i++) lst.Add(Items[i]);
                // Reverse insertion at one index keeps the moved rows in SelectedItems order;
                // inserting before removing keeps dropIndex counted against the original rows.
                for (int i = selectedItems.Count - 1; i >= 0; i--)
                {
                    ListViewItem insertItem = (ListViewItem)selectedItems[i];
                    lst.Insert(dropIndex, insertItem);
                }
                foreach (ListViewItem item in SelectedItems) lst.Remove(item);

                // Replacing all items inside BeginUpdate/EndUpdate lets the list repaint once.
                BeginUpdate();
                Items.Clear();
                for (int i = 0; i < lst.Count; i++) Items.Add(lst[i]);
                EndUpdate();

                Invalidate();
            }
            catch (Exception)
            {
            }
        }
        protected override void OnDragOver(DragEventArgs e)
        {
            try
            {
                if (!AllowRowReorder) { e.Effect = DragDropEffects.None; return; }
                if (!e.Data.GetDataPresent(DataFormats.Text)) { e.Effect = DragDropEffects.None; return; }

                Point cp = PointToClient(new Point(e.X, e.Y));
                ListViewItem dragToItem = GetItemAt(cp.X, cp.Y);
                if (dragToItem == null) { e.Effect = DragDropEffects.None; return; }
                foreach (ListViewItem item in SelectedItems)
                {
                    // Hovering over a selected row refuses the drop, since rows cannot land on
                    // themselves.
                    if (item.Index == dragToItem.Index) { e.Effect = DragDropEffects.None; dragToItem.EnsureVisible(); return; }
                }
                base.OnDragOver(e);
                // Reads the string payload set in OnItemDrag; only the exact REORDER text allows a
                // move.
                if (((string)e.Data.GetData(REORDER.GetType())).CompareTo(REORDER) == 0) { e.Effect = DragDropEffects.Move; dragToItem.EnsureVisible(); }
                else e.Effect = DragDropEffects.None;
            }
            catch (Exception)
            {
            }
        }
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (!AllowRowReorder) { e.Effect = DragDropEffects.None; return; }
            if (!e.Data.GetDataPresent(DataFormats.Text)) { e.Effect = DragDropEffects.None; return; }
            if (((string)e.Data.GetData(REORDER.GetType())).CompareTo(REORDER) == 0) e.Effect = DragDropEffects.Move;
            else e.Effect = DragDropEffects.None;
        }
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (!AllowRowReorder) return;
            DoDragDrop(REORDER, DragDropEffects.Move);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            shiftOn = e.Shift;
            base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            shiftOn = e.Shift;
            base.OnKeyUp(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            ListViewItem lv = this.GetItemAt(e.X, e.Y);
            if (lv != null) lastItemIndexClicked2 = lv.Index;
            // Without Shift, or before any anchor exists, the anchor follows the click; with Shift
            // it stays, so the range runs from anchor to new click.
            if (!shiftOn || lastItemIndexClicked1 < 0) lastItemIndexClicked1 = lastItemIndexClicked2;
            base.OnMouseDown(e);
        }
        protected override void OnVirtualItemsSelectionRangeChanged(ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {
            try
            {
                int idx1 = lastItemIndexClicked1;
                int idx2 = lastItemIndexClicked2;
                if (idx2 < idx1) { int idx3 = idx1; idx1 = idx2; idx2 = idx3; }

                ListViewVirtualItemsSelectionRangeChangedEventArgs eNew;
                if (idx1 >= 0 && idx2 >= 0)
                {
                    List<int> mismatch = new List<int>();
                    foreach (int idx in SelectedIndices)
                    {
                        // Example: anchor 2, shift-click 7, row 9 also selected: 9 is removed and
                        // the event reports 2..7.
                        if (idx < idx1 || idx > idx2)
                            mismatch.Add(idx);
                    }
                    if (mismatch.Count > 0)
                    {
                        foreach (int idx in mismatch)
                        {
                            SelectedIndices.Remove(idx);
                        }
                    }
                    eNew = new ListViewVirtualItemsSelectionRangeChangedEventArgs(idx1, idx2, e.IsSelected);
                }
                else
                    eNew = e;
                base.OnVirtualItemsSelectionRangeChanged(eNew);
            }
            catch { }
        }
        public void SelectItem(int ItemIndex)
        {
            SelectedIndices.Add(ItemIndex);
            var eNew = new ListViewVirtualItemsSelectionRangeChangedEventArgs(ItemIndex, ItemIndex, true);
            // Calls the base handler directly, skipping the anchor trimming in the override above.
            base.OnVirtualItemsSelectionRangeChanged(eNew);
        }
        public void SelectNone()
        {
            SelectedIndices.Clear();
        }
    }
}
