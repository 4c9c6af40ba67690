using System;
using System.Collections;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// Compares two list items by column SortColumn, in Order: Priority by rank, Updated At and
    /// Reminder by time (of the Task in each item's Tag), the other columns by text.
    /// </summary>
    class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }

        public SortOrder Order { get; set; } = SortOrder.None;

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None) return 0;
            ListViewItem a = (ListViewItem)x, b = (ListViewItem)y;
            IComparable key = Key(a);
            int result = key != null ? key.CompareTo(Key(b)) : string.Compare(Text(a), Text(b), StringComparison.CurrentCultureIgnoreCase);
            return Order == SortOrder.Ascending ? result : -result;
        }

        /// <summary>
        /// The value the column sorts by, or null for a column sorted by its text. Rows without a
        /// reminder sort together, before the others when ascending.
        /// </summary>
        private IComparable Key(ListViewItem item)
        {
            Task task = (Task)item.Tag;
            switch (SortColumn)
            {
                case 1: return task.priority;
                case 2: return task.UpdatedTime;
                case 3: return task.hasActiveReminder() ? task.ReminderTime : DateTime.MinValue;
                default: return null;
            }
        }

        private string Text(ListViewItem item)
        {
            return SortColumn < item.SubItems.Count ? item.SubItems[SortColumn].Text : "";
        }
    }
}
