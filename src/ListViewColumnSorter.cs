using System;
using System.Collections;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// Compares two list items by the text of column SortColumn, in Order.
    /// </summary>
    class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }

        public SortOrder Order { get; set; } = SortOrder.None;

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None) return 0;
            int result = string.Compare(Text((ListViewItem)x), Text((ListViewItem)y), StringComparison.CurrentCultureIgnoreCase);
            return Order == SortOrder.Ascending ? result : -result;
        }

        private string Text(ListViewItem item)
        {
            return SortColumn < item.SubItems.Count ? item.SubItems[SortColumn].Text : "";
        }
    }
}
