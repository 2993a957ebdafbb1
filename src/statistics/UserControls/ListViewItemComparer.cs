/*
 * Orders ListView rows by the text of one sub-item column so the list can be sorted on that
 * column. Descending order swaps the two arguments to String.Compare rather than negating its
 * result.
 */
namespace statistics.UserControls
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    class ListViewItemComparer : IComparer
    {
        private int col;
        private SortOrder sortOrder = SortOrder.Ascending;
        public ListViewItemComparer()
        {
            col = 0;
        }
        public ListViewItemComparer(int column, SortOrder sortOrder)
        {
            col = column;
            this.sortOrder = sortOrder;
        }
        /// <summary>
        /// Both arguments are cast to ListViewItem, so any other type throws. col must be a valid
        /// sub-item index for both rows.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (sortOrder == SortOrder.Ascending)
            {
                return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
            }
            else
            {
                return String.Compare(((ListViewItem)y).SubItems[col].Text, ((ListViewItem)x).SubItems[col].Text);
            }
        }
    }
}
