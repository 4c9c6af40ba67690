// Stand-in for the commercial list control the to-do lists window uses. It is a plain
// System.Windows.Forms.ListView with the members FormToDoLists calls under the control's names.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
    public enum BetterListViewCheckBoxes { Hidden, TwoState }

    public enum BetterListViewView { Details, List }

    public delegate void BetterListViewItemCheckedEventHandler(object sender, BetterListViewItemCheckedEventArgs e);

    public delegate void BetterListViewColumnClickedEventHandler(object sender, BetterListViewColumnClickedEventArgs e);

    public class BetterListViewItemCheckedEventArgs : EventArgs
    {
        public BetterListViewItemCheckedEventArgs(BetterListViewItem item) { Item = item; }

        public BetterListViewItem Item { get; }
    }

    public class BetterListViewColumnClickedEventArgs : EventArgs
    {
        public BetterListViewColumnClickedEventArgs(BetterListViewColumnHeader columnHeader) { ColumnHeader = columnHeader; }

        public BetterListViewColumnHeader ColumnHeader { get; }
    }

    public class BetterListViewColumnHeader : ColumnHeader
    {
        public Font Font { get; set; }

        public Color ForeColor { get; set; }
    }

    public class BetterListViewItem : ListViewItem
    {
        public BetterListViewItem(string[] items) : base(items)
        {
            UseItemStyleForSubItems = false;
        }

        public bool IsChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }
    }

    public class BetterListViewColumnHeaderCollection
    {
        private readonly ListView owner;

        internal BetterListViewColumnHeaderCollection(ListView owner) { this.owner = owner; }

        public void AddRange(object[] columns)
        {
            owner.Columns.AddRange(columns.Cast<ColumnHeader>().ToArray());
        }
    }

    public class BetterListView : ListView, ISupportInitialize
    {
        private BetterListViewCheckBoxes checkBoxes;
        private BetterListViewView view;

        public BetterListView()
        {
            Columns = new BetterListViewColumnHeaderCollection(this);
        }

        public new event BetterListViewItemCheckedEventHandler ItemChecked;

        public new event BetterListViewColumnClickedEventHandler ColumnClick;

        public new BetterListViewColumnHeaderCollection Columns { get; }

        public new BetterListViewCheckBoxes CheckBoxes
        {
            get { return checkBoxes; }
            set { checkBoxes = value; base.CheckBoxes = value == BetterListViewCheckBoxes.TwoState; }
        }

        public new BetterListViewView View
        {
            get { return view; }
            set { view = value; base.View = value == BetterListViewView.Details ? System.Windows.Forms.View.Details : System.Windows.Forms.View.List; }
        }

        public new IList<BetterListViewItem> SelectedItems
        {
            get { return base.SelectedItems.Cast<BetterListViewItem>().ToList(); }
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            ItemChecked?.Invoke(this, new BetterListViewItemCheckedEventArgs((BetterListViewItem)e.Item));
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            ColumnClick?.Invoke(this, new BetterListViewColumnClickedEventArgs((BetterListViewColumnHeader)base.Columns[e.Column]));
        }
    }
}
