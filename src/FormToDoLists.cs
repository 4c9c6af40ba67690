/*
 * Shows the tasks of one selected to-do list in a checkbox list view and lets the user add, edit,
 * delete and filter tasks, manage lists and start a sync. loadTodoLists fills the list combo box
 * and selects the entry matching FormMain.Instance.CurrentTodoListId, and its selection handler
 * pushes user choices back to the main form and model before loadToDoItems rebuilds the rows. The
 * _reload_sticky_notes flag mutes that handler during programmatic reloads, and observeItemChecked
 * keeps row rebuilds from counting as check clicks. Checking a row marks its task done through the
 * matching FormTaskLeaf in model.UxTaskLeaves, while unchecking is finished later by the doneTimer
 * tick.
 */
namespace Tellenia.DeskList
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using ComponentOwl.BetterListView;
    using Data;
    using Myextensions;

    internal class FormToDoLists : Form
    {
        /// <summary>
        /// Gets the current todo list.
        /// </summary>
        /// <value>
        /// The current todo list.
        /// </value>
        public TodoList CurrentTodoList => ((TodoListItem)cbTodoLists.SelectedItem).Tag;

        /// <summary>
        /// Exposes _reload_sticky_notes; while it is false, cbTodoLists_SelectedIndexChanged only
        /// refreshes toolbar state and leaves the main form, the model and the task rows alone.
        /// </summary>
        public bool ReloadStickyNotes
        {
            get { return _reload_sticky_notes; }
            set { _reload_sticky_notes = value; }
        }

        /// <summary>
        /// Starts true so user selections in the combo box propagate; code that changes the
        /// selection itself sets it false first, and loadTodoLists and selectTodoList set it back
        /// to true when they finish.
        /// </summary>
        private bool _reload_sticky_notes = true;

        private FordaModel model;
        private ListViewColumnSorter lvwColumnSorter;
        /// <summary>
        /// Task of the most recently unchecked or checked row, kept in a field because the uncheck
        /// path finishes later in doneTimer_Tick, which sets it back to null once the task is
        /// marked undone.
        /// </summary>
        private Task doneTaskTm;

        // This tool is used to invoke methods from a thread
        private delegate void ObjectDelegate();

        // This tool is used to observe when the checked property
        // changes in a Todo item. The checked property is used to
        // see if the Todo is done. It changes also when we are loading the listview in loadToDoItems method
        // and we don't want run the code to see if the todo is done
        // when the change was triggered by that method, only when the user clicks the check box
        private bool observeItemChecked;

        /// <summary>
        /// The instance.
        /// </summary>
        public static FormToDoLists Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormToDoLists"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public FormToDoLists(FordaModel model)
        {
            this.model = model;

            InitializeComponent();
            // The sorter is attached once here; listView1_ColumnClick only changes its column and
            // order and then calls Sort.
            lvwColumnSorter = new ListViewColumnSorter();
            listView1.ListViewItemSorter = lvwColumnSorter;

            // The question panel stays visible only when there is no sync account and the stored
            // flag is still "False"; otherwise it is collapsed at once, which also writes "True"
            // so it stays hidden next time.
            if (!this.AskIfSync()) {
                HideQuestionPanel();
            }
        }

        /// <summary>
        /// Asks if sync.
        /// </summary>
        /// <returns></returns>
        private bool AskIfSync()
        {
            // Both conditions are required: no sync account, and the General/syncasked setting
            // read back as exactly "False"; any other stored string counts as already asked.
            return !SyncOnline.Instance.HasSyncAccount() && My.Settings.Ini.Read("General", "syncasked").Equals("False");
        }

        /// <summary>
        /// Hides the question panel.
        /// </summary>
        public void HideQuestionPanel()
        {
            // Collapsing Panel1 gives the split container's whole height to the list view; the
            // setting written below makes AskIfSync return false from then on.
            this.scMain.Panel1Collapsed = true;
            this.scMain.Panel1.Hide();

            My.Settings.Ini.Write("General", "syncasked", "True");
        }

        /// <summary>
        /// Loads to do items.
        /// </summary>
        public void loadToDoItems()
        {
            // Turned off first so that check events raised while rows are cleared and rebuilt,
            // including setting IsChecked on done tasks, are ignored by listView1_ItemChecked; it
            // is turned back on only after all rows exist.
            observeItemChecked = false;
            // BeginUpdate and EndUpdate wrap the whole rebuild so the control redraws once rather
            // than once per row.
            listView1.BeginUpdate();
            listView1.Items.Clear();
            // The model filters by the three Show menu check states; each row keeps its Task in
            // Tag for the edit, delete and check handlers.
            List<Task> items = model.getToDoList(highPriorityFI.Checked, mediumPriorityFI.Checked, lowPriorityFI.Checked);
            BetterListViewItem item = null;
            foreach (Task obj in items)
            {
                item = new BetterListViewItem(new string[]{
                            obj.note
                        });
                item.Tag = obj;
                // A done value of 1 means finished, so such rows start checked and greyed.
                if (obj.done == 1)
                {
                    item.IsChecked = true;
                    item.ForeColor = Color.Gray;
                }
                // Adds the Priority text and colour; a priority matching none of the three
                // constants adds no subitem, so the two dates that follow shift one column left.
                switch (obj.priority)
                {
                    case FordaModel.P_HIGH:
                        item.SubItems.Add("High").ForeColor = Color.Red;
                        break;
                    case FordaModel.P_MEDIUM:
                        item.SubItems.Add("Medium").ForeColor = Color.Green;
                        break;
                    case FordaModel.P_LOW:
                        item.SubItems.Add("Low").ForeColor = Color.Blue;
                        break;
                }
                item.SubItems.Add(DateTimeHelpers.FormatLong(obj.UpdatedTime));
                // The Reminder column gets null text unless the task has an active reminder.
                item.SubItems.Add(obj.hasActiveReminder() ? DateTimeHelpers.FormatLong(obj.ReminderTime) : null);
                listView1.Items.Add(item);
            }
            listView1.EndUpdate();

            // Disable Delete and Delete all buttons if there are no items
            if (listView1.Items.Count == 0)
            {
                toolStripButton4.Enabled = false;
            }
            else
            {
                toolStripButton4.Enabled = true;
            }

            // Edit and Delete act on a selected row and the new rows start unselected, so both
            // stay disabled until listView1_SelectedIndexChanged sees a selection.
            toolStripButton2.Enabled = false;
            toolStripButton3.Enabled = false;

            observeItemChecked = true;
        }

        public void ReloadTodoListsSilent()
        {
            // We need to check for InvokeRequired since we may be running in a Task
            // rather than in the UI thread, so we may not have access to the UI thread objects
            if (this.InvokeRequired) {
                // Call the same method in the UI thread
                this.Invoke(new ObjectDelegate(ReloadTodoListsSilent));
                // Invoke blocks until the UI thread has run the re-entrant call, and returning
                // here keeps the reload from running a second time on this thread.
                return;
            }

            // Mutes the combo selection handler while loadTodoLists re-selects the current list,
            // so the main form and model are not told of a change; loadTodoLists restores the flag
            // to true at its end.
            _reload_sticky_notes = false;
            loadTodoLists();
        }

        public void ReloadTasksSilent()
        {
            // We need to check for InvokeRequired since we may be running in a Task
            // rather than in the UI thread, so we may not have access to the UI thread objects
            if (this.InvokeRequired) {
                // Call the same method in the UI thread
                this.Invoke(new ObjectDelegate(ReloadTasksSilent));
                return;
            }

            loadToDoItems();
        }

        public void selectTodoList(TodoList todoList)
        {
            // Setting SelectedItem below raises the combo's selection handler; with the flag off
            // it only refreshes toolbar state, and tasks are reloaded explicitly afterwards. If no
            // entry's id matches, the selection stays as it was but tasks are still reloaded.
            _reload_sticky_notes = false;

            foreach (TodoListItem todoListItem in cbTodoLists.Items) {
                if (todoListItem.Tag.id == todoList.id) {
                    cbTodoLists.SelectedItem = todoListItem;
                    break;
                }
            }

            _reload_sticky_notes = true;

            ReloadTasksSilent();
        }

        /// <summary>
        /// Loads the todo lists.
        /// </summary>
        public void loadTodoLists()
        {
            // The combo is rebuilt from the model each time; setting SelectedItem inside the loop
            // raises cbTodoLists_SelectedIndexChanged, which acts on it only if
            // _reload_sticky_notes is true at that moment.
            List<TodoList> todoLists = model.getTodoLists();
            cbTodoLists.Items.Clear();

            TodoListItem item;

            foreach (TodoList todoList in todoLists) {
                item = new TodoListItem();
                item.Text = todoList.name;
                item.Tag = todoList;
                cbTodoLists.Items.Add(item);

                if (todoList.id == FormMain.Instance.CurrentTodoListId) {
                    cbTodoLists.SelectedItem = item;
                }
            }

            // Runs after the combo is filled because it reads the selected entry and the item
            // count.
            toolbarButtonsAccessibility();

            // Reset so later user selections propagate again, whatever the caller set before.
            _reload_sticky_notes = true;
        }

        private void toolbarButtonsAccessibility()
        {
            TodoList todoList = ((TodoListItem)this.cbTodoLists.SelectedItem).Tag;
            // A synchronized list, while SyncOnline reports the account as invited, can be neither
            // edited nor deleted from this window.
            bool isInvitedSynced = todoList.Synchronized && SyncOnline.Instance.IsInvited();

            // Deleting is also blocked when only one list exists, so the last remaining list
            // cannot be removed from this button.
            if (cbTodoLists.Items.Count == 1 || isInvitedSynced) {
                tsbDeleteTodoList.Enabled = false;
            } else {
                tsbDeleteTodoList.Enabled = true;
            }

            if (isInvitedSynced) {
                tsbEditTodoList.Enabled = false;
            } else {
                tsbEditTodoList.Enabled = true;
            }

            // Exactly one of the two status labels is shown, matching the selected list's
            // Synchronized flag.
            if (todoList.Synchronized) {
                tslSynced.Visible = true;
                tslNotSynced.Visible = false;
            } else {
                tslSynced.Visible = false;
                tslNotSynced.Visible = true;
            }
        }

        /// <summary>
        /// Handles the Load event of the FormToDoList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FormToDoList_Load(object sender, EventArgs e)
        {
            // The flag is off so the initial selection in loadTodoLists does not call back into
            // FormMain; rows are then loaded once, and Instance is published only after both
            // calls.
            _reload_sticky_notes = false;
            loadTodoLists();
            loadToDoItems();
            Instance = this;
        }

        // Add a todo
        /// <summary>
        /// Handles the Click event of the toolStripButton1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // The editor is non-modal, so this handler returns at once and does not reload the
            // rows itself.
            FormTask formTask = new FormTask(model);
            formTask.Show();
        }

        // Delete a todo
        /// <summary>
        /// Handles the Click event of the toolStripButton3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Do you really want to delete this to-do?",
                "Delete To-Do", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes) {
                // Reads the single selected row, since MultiSelect is false and this button is
                // enabled only while a row is selected.
                Task taskObj = (Task)listView1.SelectedItems[0].Tag;
                int taskId = taskObj.id;
                int position = taskObj.sort;
                int itemIndex = listView1.SelectedItems[0].Index;

                // Checked rows are removed through the model, passing the sort position, done as a
                // bool and whether the task is unsynchronized, and then dropped from the view;
                // unchecked ones are deleted through their matching FormTaskLeaf, and nothing is
                // deleted if no leaf carries the task id.
                if (listView1.SelectedItems[0].IsChecked) {
                    model.removeTask(taskId, position, Convert.ToBoolean(taskObj.done), !taskObj.Synchronized);
                    listView1.Items.RemoveAt(itemIndex);
                } else {
                    foreach (FormTaskLeaf listUx in model.UxTaskLeaves) {
                        if (listUx.TaskId == taskId) {
                            listUx.delete();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the priorityFI control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void priorityFI_CheckedChanged(object sender, EventArgs e)
        {
            // Each of the three Show menu items toggles on click and rebuilds the rows with the
            // new filter set.
            loadToDoItems();
        }

        /// <summary>
        /// Handles the FormClosed event of the FormToDoList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosedEventArgs"/> instance containing the event data.</param>
        private void FormToDoList_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cleared so other code that checks Instance no longer reaches this closed window.
            FormToDoLists.Instance = null;
        }

        // Delete all todos
        /// <summary>
        /// Handles the Click event of the toolStripButton4 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Do you really want to delete all items?",
                "Delete All", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes) {
                // We delete only the tasks of todo list that is visible
                model.removeAllTasks(CurrentTodoList);
                // The rows are rebuilt from the model after the removal so the view matches it.
                loadToDoItems();
            }
        }

        // Edit item
        /// <summary>
        /// Handles the Click event of the toolStripButton2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0) {
                Task taskObj = (Task)listView1.SelectedItems[0].Tag;
                // Stays 0 when no FormTaskLeaf in model.UxTaskLeaves has this task id, and that 0
                // is what FormTask receives.
                int i = 0;
                foreach (FormTaskLeaf listUx in model.UxTaskLeaves) {
                    if (listUx.TaskId == taskObj.id) {
                        i = listUx.LeafIndex;
                        break;
                    }
                }
                FormTask formTask = new FormTask(model, i, taskObj);
                formTask.Show();
            }
        }

        /// <summary>
        /// Handles the ColumnClick event of the listView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="BetterListViewColumnClickedEventArgs"/> instance containing the event data.</param>
        private void listView1_ColumnClick(object sender, BetterListViewColumnClickedEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.ColumnHeader.Index == lvwColumnSorter.SortColumn) {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending) {
                    lvwColumnSorter.Order = SortOrder.Descending;
                } else {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            } else {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.ColumnHeader.Index;
                // Example: clicking column 1 twice sorts it ascending, then descending; clicking
                // column 2 next switches to column 2 ascending.
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            listView1.Sort();
        }

        /// <summary>
        /// Handles the ItemChecked event of the listView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="BetterListViewItemCheckedEventArgs"/> instance containing the event data.</param>
        private void listView1_ItemChecked(object sender, BetterListViewItemCheckedEventArgs e)
        {
            // False while loadToDoItems rebuilds rows, so only user clicks reach the logic below.
            if (observeItemChecked) {
                Task taskObj = (Task)e.Item.Tag;
                doneTaskTm = taskObj;

                // If the checked item is true (done)
                if (e.Item.IsChecked) {
                    // Marking done goes through the task's FormTaskLeaf; with no matching leaf,
                    // the row stays checked and nothing else changes.
                    foreach (FormTaskLeaf listUx in model.UxTaskLeaves) {
                        if (listUx.TaskId == doneTaskTm.id) {
                            listUx.markDone(true);
                            break;
                        }
                    }
                }
                // If the item was unchecked, we check if it is done or not.
                // If it is done, uncheck it, else wait for a second to see
                // if it is already in done list, so if it is, then the
                // checked event triggered by the done list will change the
                // check to the done. If it is not in done list, then we uncheck it.
                else {
                    // So this timer will be executed only if we uncheck an item
                    // not in done list.
                    doneTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Handles the Tick event of the doneTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void doneTimer_Tick(object sender, EventArgs e)
        {
            // We wait a second since the checked event is raised only
            // if the item is not in done list. If it is present in done list
            // the checked event is first raised by the done list.
            bool iteminDoneList = false;

            // Looks for the stored task among model.UxTaskLeaves; only when it is absent does the
            // undo below run.
            foreach (FormTaskLeaf listUx in model.UxTaskLeaves) {
                if (listUx.TaskId == doneTaskTm.id) {
                    iteminDoneList = true;
                    break;
                }
            }

            // The item is not in done list, uncheck it
            if (!iteminDoneList) {
                // markTaskUnDone returns the task's new sort position, which is stored in the Task
                // before a leaf is created for it; clearing doneTaskTm, rebuilding the rows and
                // stopping the timer end this undo.
                int newpos = model.markTaskUnDone(doneTaskTm.id, doneTaskTm.priority, true);
                doneTaskTm.sort = newpos;
                model.CreateTaskLeaf(doneTaskTm, true);
                doneTaskTm = null;
                loadToDoItems();
                doneTimer.Enabled = false;
            }
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // Opens the address with the system's default handler.
            Process.Start("http://go.vendor.example/stdl-from-tddl");
        }

        public void synchronize()
        {
            // Runs as the FormProgress callback for the sync button, the Yes button and a newly
            // added list; AvoidThreadedSync is set before Sync receives this form and the model.
            SyncOnline.Instance.AvoidThreadedSync = true;
            SyncOnline.Instance.Sync(this, model, false, true, false);
        }

        private void tsbSync_Click(object sender, EventArgs e)
        {
            var progressForm = new FormProgress();
            // FormProgress shows the Synchronizing wait type with this form as owner and calls
            // synchronize.
            progressForm.ShowProgress(FormProgress.WaitTypes.Synchronizing, this, new FormProgress.FormProgressCallback(this.synchronize));
        }

        private void btnSyncNo_Click(object sender, EventArgs e)
        {
            // Declining hides the question and stores that it has been asked.
            HideQuestionPanel();
        }

        private void btnSyncYes_Click(object sender, EventArgs e)
        {
            FormProgress progressForm = new FormProgress();
            // Accepting runs the same progress-wrapped sync as the toolbar sync button.
            progressForm.ShowProgress(FormProgress.WaitTypes.Synchronizing, this, new FormProgress.FormProgressCallback(this.synchronize));
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Delete are enabled exactly when a row is selected.
            if (listView1.SelectedItems.Count == 0) {
                toolStripButton2.Enabled = false;
                toolStripButton3.Enabled = false;
            } else {
                toolStripButton2.Enabled = true;
                toolStripButton3.Enabled = true;
            }
        }

        private void cbTodoLists_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a change made while the flag is true updates FormMain's current list id and
            // menu, notifies the model and reloads rows; toolbar state is refreshed either way.
            if (_reload_sticky_notes) {
                TodoList todoList = ((TodoListItem)cbTodoLists.SelectedItem).Tag;
                FormMain.Instance.CurrentTodoListId = todoList.id;
                FormMain.Instance.checkTodoListInMenu(todoList);
                model.OnTodoListChanged();
                loadToDoItems();
            }

            toolbarButtonsAccessibility();
        }

        private void tsbAddTodoList_Click(object sender, EventArgs e)
        {
            using (FormTodoList formTodoList = new FormTodoList(false, new TodoList())) {
                if (formTodoList.ShowDialog(this) == DialogResult.OK) {
                    // Setting the current id before loadTodoLists makes the new list the entry
                    // selected there.
                    FormMain.Instance.CurrentTodoListId = formTodoList.TodoList.id;
                    tsbDeleteTodoList.Enabled = true;

                    loadTodoLists();
                    loadToDoItems();
                    FormMain.Instance.addTodoListToMenu(formTodoList.TodoList);

                    // A sync follows only when there is a sync account and it is not an invited
                    // one.
                    if (SyncOnline.Instance.HasSyncAccount() && !SyncOnline.Instance.IsInvited()) {
                        var progressForm = new FormProgress();
                        progressForm.ShowProgress(FormProgress.WaitTypes.Synchronizing, this, new FormProgress.FormProgressCallback(this.synchronize));
                    }
                }
            }
        }

        private void tsbEditTodoList_Click(object sender, EventArgs e)
        {
            // After OK, loadTodoLists rebuilds the combo and reselects FormMain's current list by
            // id, so the edited name appears.
            TodoList todoList = ((TodoListItem)this.cbTodoLists.SelectedItem).Tag;
            using (FormTodoList formTodoList = new FormTodoList(true, todoList)) {
                if (formTodoList.ShowDialog(this) == DialogResult.OK) {
                    loadTodoLists();
                    FormMain.Instance.editTodoListInMenu(formTodoList.TodoList);
                }
            }
        }

        private void tsbDeleteTodoList_Click(object sender, EventArgs e)
        {
            TodoList todoList = ((TodoListItem)this.cbTodoLists.SelectedItem).Tag;

            DialogResult result = MessageBox.Show(
                "Do you really want to delete this to-do list?",
                "Delete To-Do List",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result == DialogResult.Yes) {
                // The second argument is true for an unsynchronized list.
                Database.Instance.deleteTodoList(todoList, !todoList.Synchronized);

                // If the deleted todo list is the current todo list, we
                // set the first found todo list as the current id one.
                if (FormMain.Instance.CurrentTodoListId == todoList.id) {
                    // If the deleted list was current, the first list the database finds becomes
                    // current before the combo is rebuilt, so loadTodoLists has an id to select.
                    FormMain.Instance.CurrentTodoListId = Database.Instance.findFirstTodoList().id;
                }

                FormMain.Instance.deleteTodoListFromMenu(todoList);

                loadTodoLists();

                // Only a synchronized list triggers a background sync after deletion.
                if (todoList.Synchronized) {
                    FormMain.Instance.startThreadedSync();
                }
            }
        }

        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton4;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem highPriorityFI;
        private ToolStripMenuItem mediumPriorityFI;
        private ToolStripMenuItem lowPriorityFI;
        private ToolStripSeparator toolStripSeparator2;
        private ImageList imageList1;
        private Timer doneTimer;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton6;
        private ToolStripButton tsbSync;
        private ToolStripSeparator toolStripSeparator4;
        private BetterListViewColumnHeader betterListViewColumnHeader5;
        private BetterListViewColumnHeader betterListViewColumnHeader6;
        private BetterListViewColumnHeader betterListViewColumnHeader7;
        private BetterListViewColumnHeader betterListViewColumnHeader8;
        private BetterListViewColumnHeader betterListViewColumnHeader1;
        private BetterListViewColumnHeader betterListViewColumnHeader2;
        private BetterListViewColumnHeader betterListViewColumnHeader3;
        private BetterListViewColumnHeader betterListViewColumnHeader4;
        private BetterListViewColumnHeader betterListViewColumnHeader9;
        private BetterListViewColumnHeader betterListViewColumnHeader10;
        private BetterListViewColumnHeader betterListViewColumnHeader11;
        private BetterListViewColumnHeader betterListViewColumnHeader12;
        private ToolStrip toolStrip2;
        private ToolStripLabel toolStripLabel1;
        private ToolStripComboBox cbTodoLists;
        private ToolStripButton tsbAddTodoList;
        private ToolStripButton tsbEditTodoList;
        private ToolStripButton tsbDeleteTodoList;
        private SplitContainer scMain;
        private SplitContainer scQuestion;
        private Label lblSyncQuestion;
        private Button btnSyncNo;
        private Button btnSyncYes;
        private BetterListView listView1;
        private BetterListViewColumnHeader listViewColumnHeaderTask;
        private BetterListViewColumnHeader listViewColumnHeaderPriority;
        private BetterListViewColumnHeader listViewColumnHeaderUpdatedAt;
        private BetterListViewColumnHeader listViewColumnHeaderReminder;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripLabel tslSynced;
        private ToolStripLabel tslNotSynced;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes imageList1 and doneTimer, which were created with
            // it as their container.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: toolStrip1 holds the task buttons, the Show filters, sync and the
        /// address button, toolStrip2 holds the list selector, list buttons and sync labels, and
        /// scMain stacks the pale yellow sync question above listView1, which has two-state
        /// checkboxes, single selection and four columns. The priority filters start checked, task
        /// edit and delete start disabled, both sync labels start hidden until
        /// toolbarButtonsAccessibility shows one, and Enter triggers the Yes button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormToDoLists));
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton4 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.highPriorityFI = new ToolStripMenuItem();
            this.mediumPriorityFI = new ToolStripMenuItem();
            this.lowPriorityFI = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsbSync = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripButton6 = new ToolStripButton();
            this.imageList1 = new ImageList(this.components);
            this.doneTimer = new Timer(this.components);
            this.betterListViewColumnHeader1 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader2 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader3 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader4 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader5 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader6 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader7 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader8 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader9 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader10 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader11 = new BetterListViewColumnHeader();
            this.betterListViewColumnHeader12 = new BetterListViewColumnHeader();
            this.toolStrip2 = new ToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.cbTodoLists = new ToolStripComboBox();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.tsbAddTodoList = new ToolStripButton();
            this.tsbEditTodoList = new ToolStripButton();
            this.tsbDeleteTodoList = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.tslSynced = new ToolStripLabel();
            this.tslNotSynced = new ToolStripLabel();
            this.scMain = new SplitContainer();
            this.scQuestion = new SplitContainer();
            this.lblSyncQuestion = new Label();
            this.btnSyncNo = new Button();
            this.btnSyncYes = new Button();
            this.listView1 = new BetterListView();
            this.listViewColumnHeaderTask = new BetterListViewColumnHeader();
            this.listViewColumnHeaderPriority = new BetterListViewColumnHeader();
            this.listViewColumnHeaderUpdatedAt = new BetterListViewColumnHeader();
            this.listViewColumnHeaderReminder = new BetterListViewColumnHeader();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.scQuestion.Panel1.SuspendLayout();
            this.scQuestion.Panel2.SuspendLayout();
            this.scQuestion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listView1)).BeginInit();
            this.SuspendLayout();
            //
            // toolStrip1
            //
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripButton1,
                this.toolStripButton2,
                this.toolStripButton3,
                this.toolStripSeparator1,
                this.toolStripButton4,
                this.toolStripSeparator2,
                this.toolStripDropDownButton1,
                this.toolStripSeparator3,
                this.tsbSync,
                this.toolStripSeparator4,
                this.toolStripButton6});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(708, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            //
            // toolStripButton1
            //
            this.toolStripButton1.Image = ((Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(85, 22);
            this.toolStripButton1.Text = "Add Task...";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            //
            // toolStripButton2
            //
            this.toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Enabled = false;
            this.toolStripButton2.Image = ((Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new Size(23, 22);
            this.toolStripButton2.Text = "Edit To-Do...";
            this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
            //
            // toolStripButton3
            //
            this.toolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Enabled = false;
            this.toolStripButton3.Image = ((Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new Size(23, 22);
            this.toolStripButton3.Text = "Delete To-Do";
            this.toolStripButton3.Click += new EventHandler(this.toolStripButton3_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            //
            // toolStripButton4
            //
            this.toolStripButton4.Image = ((Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new Size(77, 22);
            this.toolStripButton4.Text = "Delete All";
            this.toolStripButton4.Click += new EventHandler(this.toolStripButton4_Click);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            //
            // toolStripDropDownButton1
            //
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] {
                this.highPriorityFI,
                this.mediumPriorityFI,
                this.lowPriorityFI});
            this.toolStripDropDownButton1.Image = ((Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new Size(65, 22);
            this.toolStripDropDownButton1.Text = "Show";
            //
            // highPriorityFI
            //
            this.highPriorityFI.Checked = true;
            this.highPriorityFI.CheckOnClick = true;
            this.highPriorityFI.CheckState = CheckState.Checked;
            this.highPriorityFI.Name = "highPriorityFI";
            this.highPriorityFI.Size = new Size(192, 22);
            this.highPriorityFI.Text = "High Priority Tasks";
            this.highPriorityFI.CheckedChanged += new EventHandler(this.priorityFI_CheckedChanged);
            //
            // mediumPriorityFI
            //
            this.mediumPriorityFI.Checked = true;
            this.mediumPriorityFI.CheckOnClick = true;
            this.mediumPriorityFI.CheckState = CheckState.Checked;
            this.mediumPriorityFI.Name = "mediumPriorityFI";
            this.mediumPriorityFI.Size = new Size(192, 22);
            this.mediumPriorityFI.Text = "Medium Priority Tasks";
            this.mediumPriorityFI.CheckedChanged += new EventHandler(this.priorityFI_CheckedChanged);
            //
            // lowPriorityFI
            //
            this.lowPriorityFI.Checked = true;
            this.lowPriorityFI.CheckOnClick = true;
            this.lowPriorityFI.CheckState = CheckState.Checked;
            this.lowPriorityFI.Name = "lowPriorityFI";
            this.lowPriorityFI.Size = new Size(192, 22);
            this.lowPriorityFI.Text = "Low Priority Tasks";
            this.lowPriorityFI.CheckedChanged += new EventHandler(this.priorityFI_CheckedChanged);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            //
            // tsbSync
            //
            this.tsbSync.Image = ((Image)(resources.GetObject("tsbSync.Image")));
            this.tsbSync.ImageTransparentColor = Color.Magenta;
            this.tsbSync.Name = "tsbSync";
            this.tsbSync.Size = new Size(119, 22);
            this.tsbSync.Text = "Synchronize Now";
            this.tsbSync.Click += new EventHandler(this.tsbSync_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 25);
            //
            // toolStripButton6
            //
            this.toolStripButton6.Image = ((Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new Size(111, 22);
            this.toolStripButton6.Text = "Swift To-Do List";
            this.toolStripButton6.ToolTipText = "More powerful to-do list software - Swift To-Do List";
            this.toolStripButton6.Click += new EventHandler(this.toolStripButton6_Click);
            //
            // imageList1
            //
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "sort_asc.png");
            this.imageList1.Images.SetKeyName(1, "sort_desc.png");
            //
            // doneTimer
            //
            this.doneTimer.Tick += new EventHandler(this.doneTimer_Tick);
            //
            // betterListViewColumnHeader1
            //
            this.betterListViewColumnHeader1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.betterListViewColumnHeader1.ForeColor = SystemColors.ControlText;
            this.betterListViewColumnHeader1.Name = "betterListViewColumnHeader1";
            this.betterListViewColumnHeader1.Text = "To-Do";
            this.betterListViewColumnHeader1.Width = 261;
            //
            // betterListViewColumnHeader2
            //
            this.betterListViewColumnHeader2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.betterListViewColumnHeader2.ForeColor = SystemColors.ControlText;
            this.betterListViewColumnHeader2.Name = "betterListViewColumnHeader2";
            this.betterListViewColumnHeader2.Text = "Priority";
            this.betterListViewColumnHeader2.Width = 86;
            //
            // betterListViewColumnHeader3
            //
            this.betterListViewColumnHeader3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.betterListViewColumnHeader3.ForeColor = SystemColors.ControlText;
            this.betterListViewColumnHeader3.Name = "betterListViewColumnHeader3";
            this.betterListViewColumnHeader3.Text = "Created";
            this.betterListViewColumnHeader3.Width = 118;
            //
            // betterListViewColumnHeader4
            //
            this.betterListViewColumnHeader4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.betterListViewColumnHeader4.ForeColor = SystemColors.ControlText;
            this.betterListViewColumnHeader4.Name = "betterListViewColumnHeader4";
            this.betterListViewColumnHeader4.Text = "Updated";
            this.betterListViewColumnHeader4.Width = 121;
            //
            // betterListViewColumnHeader5 - betterListViewColumnHeader12
            //
            this.betterListViewColumnHeader5.Name = "betterListViewColumnHeader5";
            this.betterListViewColumnHeader6.Name = "betterListViewColumnHeader6";
            this.betterListViewColumnHeader7.Name = "betterListViewColumnHeader7";
            this.betterListViewColumnHeader8.Name = "betterListViewColumnHeader8";
            this.betterListViewColumnHeader9.Name = "betterListViewColumnHeader9";
            this.betterListViewColumnHeader10.Name = "betterListViewColumnHeader10";
            this.betterListViewColumnHeader11.Name = "betterListViewColumnHeader11";
            this.betterListViewColumnHeader12.Name = "betterListViewColumnHeader12";
            //
            // toolStrip2
            //
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
                this.toolStripLabel1,
                this.cbTodoLists,
                this.toolStripSeparator5,
                this.tsbAddTodoList,
                this.tsbEditTodoList,
                this.tsbDeleteTodoList,
                this.toolStripSeparator6,
                this.tslSynced,
                this.tslNotSynced});
            this.toolStrip2.Location = new Point(0, 25);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new Size(708, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            //
            // toolStripLabel1
            //
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(75, 22);
            this.toolStripLabel1.Text = "Selected List:";
            //
            // cbTodoLists
            //
            this.cbTodoLists.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTodoLists.DropDownWidth = 160;
            this.cbTodoLists.Name = "cbTodoLists";
            this.cbTodoLists.Size = new Size(160, 25);
            this.cbTodoLists.SelectedIndexChanged += new EventHandler(this.cbTodoLists_SelectedIndexChanged);
            //
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 25);
            //
            // tsbAddTodoList
            //
            this.tsbAddTodoList.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbAddTodoList.Image = ((Image)(resources.GetObject("tsbAddTodoList.Image")));
            this.tsbAddTodoList.ImageTransparentColor = Color.Magenta;
            this.tsbAddTodoList.Name = "tsbAddTodoList";
            this.tsbAddTodoList.Size = new Size(63, 22);
            this.tsbAddTodoList.Text = "Add List...";
            this.tsbAddTodoList.Click += new EventHandler(this.tsbAddTodoList_Click);
            //
            // tsbEditTodoList
            //
            this.tsbEditTodoList.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbEditTodoList.Image = ((Image)(resources.GetObject("tsbEditTodoList.Image")));
            this.tsbEditTodoList.ImageTransparentColor = Color.Magenta;
            this.tsbEditTodoList.Name = "tsbEditTodoList";
            this.tsbEditTodoList.Size = new Size(61, 22);
            this.tsbEditTodoList.Text = "Edit List...";
            this.tsbEditTodoList.Click += new EventHandler(this.tsbEditTodoList_Click);
            //
            // tsbDeleteTodoList
            //
            this.tsbDeleteTodoList.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbDeleteTodoList.Image = ((Image)(resources.GetObject("tsbDeleteTodoList.Image")));
            this.tsbDeleteTodoList.ImageTransparentColor = Color.Magenta;
            this.tsbDeleteTodoList.Name = "tsbDeleteTodoList";
            this.tsbDeleteTodoList.Size = new Size(65, 22);
            this.tsbDeleteTodoList.Text = "Delete List";
            this.tsbDeleteTodoList.Click += new EventHandler(this.tsbDeleteTodoList_Click);
            //
            // toolStripSeparator6
            //
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 25);
            //
            // tslSynced
            //
            this.tslSynced.ForeColor = Color.Green;
            this.tslSynced.Name = "tslSynced";
            this.tslSynced.Size = new Size(78, 22);
            this.tslSynced.Text = "Synchronized";
            this.tslSynced.Visible = false;
            //
            // tslNotSynced
            //
            this.tslNotSynced.ForeColor = Color.Maroon;
            this.tslNotSynced.Name = "tslNotSynced";
            this.tslNotSynced.Size = new Size(100, 22);
            this.tslNotSynced.Text = "Not synchronized";
            this.tslNotSynced.Visible = false;
            //
            // scMain
            //
            this.scMain.Dock = DockStyle.Fill;
            this.scMain.FixedPanel = FixedPanel.Panel1;
            this.scMain.IsSplitterFixed = true;
            this.scMain.Location = new Point(0, 50);
            this.scMain.Name = "scMain";
            this.scMain.Orientation = Orientation.Horizontal;
            this.scMain.Panel1.Controls.Add(this.scQuestion);
            this.scMain.Panel1MinSize = 33;
            this.scMain.Panel2.Controls.Add(this.listView1);
            this.scMain.Size = new Size(708, 415);
            this.scMain.SplitterDistance = 33;
            this.scMain.SplitterWidth = 1;
            this.scMain.TabIndex = 5;
            //
            // scQuestion
            //
            this.scQuestion.BackColor = Color.FromArgb(255, 255, 192);
            this.scQuestion.Dock = DockStyle.Fill;
            this.scQuestion.FixedPanel = FixedPanel.Panel2;
            this.scQuestion.Location = new Point(0, 0);
            this.scQuestion.Name = "scQuestion";
            this.scQuestion.Panel1.Controls.Add(this.lblSyncQuestion);
            this.scQuestion.Panel2.Controls.Add(this.btnSyncNo);
            this.scQuestion.Panel2.Controls.Add(this.btnSyncYes);
            this.scQuestion.Panel2MinSize = 146;
            this.scQuestion.Size = new Size(708, 33);
            this.scQuestion.SplitterDistance = 561;
            this.scQuestion.SplitterWidth = 1;
            this.scQuestion.TabIndex = 0;
            //
            // lblSyncQuestion
            //
            this.lblSyncQuestion.BackColor = Color.Transparent;
            this.lblSyncQuestion.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSyncQuestion.Location = new Point(-4, 0);
            this.lblSyncQuestion.Name = "lblSyncQuestion";
            this.lblSyncQuestion.Padding = new Padding(10, 7, 0, 0);
            this.lblSyncQuestion.Size = new Size(403, 33);
            this.lblSyncQuestion.TabIndex = 4;
            this.lblSyncQuestion.Text = "Do you have more computers or want to share your to-do list?";
            //
            // btnSyncNo
            //
            this.btnSyncNo.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSyncNo.Location = new Point(78, 5);
            this.btnSyncNo.Name = "btnSyncNo";
            this.btnSyncNo.Size = new Size(63, 23);
            this.btnSyncNo.TabIndex = 7;
            this.btnSyncNo.Text = "&No";
            this.btnSyncNo.UseVisualStyleBackColor = true;
            this.btnSyncNo.Click += new EventHandler(this.btnSyncNo_Click);
            //
            // btnSyncYes
            //
            this.btnSyncYes.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSyncYes.Location = new Point(10, 5);
            this.btnSyncYes.Name = "btnSyncYes";
            this.btnSyncYes.Size = new Size(65, 23);
            this.btnSyncYes.TabIndex = 6;
            this.btnSyncYes.Text = "&Yes";
            this.btnSyncYes.UseVisualStyleBackColor = true;
            this.btnSyncYes.Click += new EventHandler(this.btnSyncYes_Click);
            //
            // listView1
            //
            this.listView1.CheckBoxes = BetterListViewCheckBoxes.TwoState;
            this.listView1.Columns.AddRange(new object[] {
                this.listViewColumnHeaderTask,
                this.listViewColumnHeaderPriority,
                this.listViewColumnHeaderUpdatedAt,
                this.listViewColumnHeaderReminder});
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(708, 381);
            this.listView1.TabIndex = 0;
            this.listView1.View = BetterListViewView.Details;
            this.listView1.ColumnClick += new BetterListViewColumnClickedEventHandler(this.listView1_ColumnClick);
            this.listView1.ItemChecked += new BetterListViewItemCheckedEventHandler(this.listView1_ItemChecked);
            this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
            //
            // listViewColumnHeaderTask
            //
            this.listViewColumnHeaderTask.Name = "listViewColumnHeaderTask";
            this.listViewColumnHeaderTask.Text = "Task";
            this.listViewColumnHeaderTask.Width = 293;
            //
            // listViewColumnHeaderPriority
            //
            this.listViewColumnHeaderPriority.Name = "listViewColumnHeaderPriority";
            this.listViewColumnHeaderPriority.Text = "Priority";
            this.listViewColumnHeaderPriority.Width = 93;
            //
            // listViewColumnHeaderUpdatedAt
            //
            this.listViewColumnHeaderUpdatedAt.Name = "listViewColumnHeaderUpdatedAt";
            this.listViewColumnHeaderUpdatedAt.Text = "Updated At";
            this.listViewColumnHeaderUpdatedAt.Width = 150;
            //
            // listViewColumnHeaderReminder
            //
            this.listViewColumnHeaderReminder.Name = "listViewColumnHeaderReminder";
            this.listViewColumnHeaderReminder.Text = "Reminder";
            this.listViewColumnHeaderReminder.Width = 144;
            //
            // FormToDoLists
            //
            this.AcceptButton = this.btnSyncYes;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(708, 465);
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormToDoLists";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "To-Do Lists";
            this.FormClosed += new FormClosedEventHandler(this.FormToDoList_FormClosed);
            this.Load += new EventHandler(this.FormToDoList_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            this.scQuestion.Panel1.ResumeLayout(false);
            this.scQuestion.Panel2.ResumeLayout(false);
            this.scQuestion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
