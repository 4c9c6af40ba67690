/*
 * Keeps the database and the on-screen task leaf windows in step for the to-do list selected in
 * FormMain.Instance.CurrentTodoListId. showSavedTasks loads that list's tasks and creates one leaf
 * per task. RefreshLeavesPosition then reloads sort numbers from the database, reorders the leaf
 * list, renumbers LeafIndex and repositions every leaf. The task methods hand their arguments
 * straight to Database for the current list. The shared state is the uxTaskLeaves list, which
 * callers reach directly through UxTaskLeaves, and the static ClickAction.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Tellenia.DeskList.Data;

namespace Tellenia.DeskList
{
    class FordaModel
    {
        /// <summary>
        /// The explicit values fix each member to an integer, so reordering members does not change
        /// what a stored or cast number means.
        /// </summary>
        public enum ClickActions
        {
            ASK = 0,
            NONE = 1,
            DONE = 2,
            DELETE = 3,
            EDIT = 4,
            SHOW_EN = 5
        }

        /// <summary>
        /// A lower number means a higher priority; the example to-do uses P_MEDIUM.
        /// </summary>
        public const int P_HIGH = 1;
        public const int P_MEDIUM = 2;
        public const int P_LOW = 3;

        Database _db;
        private Database Db {
            get { return _db; }
        }

        List<Task> tasks;
        List<FormTaskLeaf> uxTaskLeaves = new List<FormTaskLeaf>();

        /// <summary>
        /// This field is shared by every instance, and until assigned it holds ASK because its
        /// default is 0.
        /// </summary>
        public static ClickActions ClickAction;

        /// <summary>
        /// The value is -1 when no batch load is running. During showSavedTasks it holds the number
        /// of tasks being loaded: with 5 tasks and 2 leaves created so far, LeafCount is 2 while
        /// FinalLeafCount is 5.
        /// </summary>
        int _finalLeafCount = -1;


        /// <summary>
        /// This is valid only after showSavedTasks has assigned tasks; before that the field is
        /// null and AsReadOnly cannot be called on it.
        /// </summary>
        public IList<Task> Tasks {
            get { return tasks.AsReadOnly(); }
        }

        public int LeafCount {
            get { return uxTaskLeaves.Count; }
        }

        public int FinalLeafCount {
            get {
                if (_finalLeafCount >= 0) {
                    return _finalLeafCount;
                }
                else {
                    return this.LeafCount;
                }
            }
        }

        /// <summary>
        /// This returns the live list rather than a copy, so changes made through it change the
        /// model's leaf set.
        /// </summary>
        public IList<FormTaskLeaf> UxTaskLeaves {
            get { return uxTaskLeaves; }
        }



        public FordaModel(Database db)
        {
            _db = db;
        }

        /// <summary>
        /// Unlike the batch path, this re-sorts and repositions all leaves after adding one.
        /// </summary>
        public void CreateTaskLeaf(Task task, bool bringOthersToFront = true)
        {
            CreateTaskLeafInBatch(task, bringOthersToFront);
            RefreshLeavesPosition();
        }

        void CreateTaskLeafInBatch(Task task, bool bringOthersToFront = true)
        {
            if (bringOthersToFront && uxTaskLeaves.Count > 0) BringTaskLeavesToFront();
            // The new leaf's index is the current count, so it goes after the existing leaves
            // until the next refresh reorders them.
            int leafIndex = uxTaskLeaves.Count;
            FormMain.Instance.AddStickyNote(leafIndex, task);
        }

        /// <summary>
        /// A leaf that is not in the list is ignored. Otherwise later leaves shift down: removing
        /// index 1 from leaves 0 to 3 renumbers the old 2 and 3 as 1 and 2.
        /// </summary>
        public void HideLeaf(FormTaskLeaf uxTaskLeaf)
        {
            var leafIndex = uxTaskLeaves.IndexOf(uxTaskLeaf);
            if (leafIndex < 0) return;

            uxTaskLeaves.RemoveAt(leafIndex);
            uxTaskLeaf.Close();
            for (var i = leafIndex; i < uxTaskLeaves.Count; i++)
                uxTaskLeaves[i].LeafIndex = i;

            RefreshLeavesPosition();
        }

        public void ApplyTheme()
        {
            if (uxTaskLeaves == null) return;
            foreach (FormTaskLeaf uxTaskLeaf in uxTaskLeaves)
                uxTaskLeaf.ApplyTheme(null);
        }

        public void RefreshLeavesPosition()
        {
            if (uxTaskLeaves == null) return;
            // Sort numbers are reloaded from the database before sorting, so the order follows
            // stored values rather than stale in-memory ones.
            CheckSortNumbers();
            // The sort is ascending by Task.sort. List.Sort is not stable, so leaves with equal
            // sort values may swap places.
            uxTaskLeaves.Sort((FormTaskLeaf former, FormTaskLeaf latter) => former.Task.sort.CompareTo(latter.Task.sort));
            var index = 0;
            foreach (FormTaskLeaf uxTaskLeaf in uxTaskLeaves) {
                uxTaskLeaf.LeafIndex = index;
                uxTaskLeaf.RefreshPosition();
                // Each leaf's sortUpdated flag is cleared once it has been placed at its new
                // index.
                uxTaskLeaf.Task.sortUpdated = false;
                index++;
            }
            // With an empty list, this final step opens FormNoToDos.
            BringTaskLeavesToFront();
        }

        /// <summary>
        /// This makes one database query per leaf.
        /// </summary>
        void CheckSortNumbers()
        {
            foreach (FormTaskLeaf uxTaskLeaf in uxTaskLeaves) {
                uxTaskLeaf.Sort = Db.getSort(uxTaskLeaf.TaskId);
            }
        }

        public void BringTaskLeavesToFront()
        {
            if (uxTaskLeaves.Count > 0) {
                foreach (FormTaskLeaf uxTaskLeaf in uxTaskLeaves) {
                    // A leaf created on another thread must be activated on its own thread, so the
                    // call is marshalled through Invoke.
                    if (uxTaskLeaf.InvokeRequired) {
                        uxTaskLeaf.Invoke((MethodInvoker)(() => uxTaskLeaf.Activate()));
                    }
                    else {
                        WinAPI.ActivateWindow(uxTaskLeaf);
                    }
                }
            }
            else {
                // Each call made while no leaves exist opens a new FormNoToDos.
                FormNoToDos formNoToDos = new FormNoToDos();
                formNoToDos.Show();
                formNoToDos.Activate();
            }

            // Bringing leaves forward resets the tray icon only when it is showing UPDATED.
            if (FormMain.Instance.CurrentNotifyIcon == FormMain.NotifyIcons.UPDATED) {
                FormMain.Instance.setDefaultNotifyIcon();
            }
        }

        public TodoList addExampleTodoList()
        {
            string dt = FormMain.Instance.CurrentDateTimeString();
            TodoList todoList = new TodoList();
            todoList.name = Database.FIRST_TODO_LIST;//Default list name
            todoList.dt = dt;
            todoList.ut = dt;
            // The object returned by the insert replaces the local one, so its id is what becomes
            // the current list.
            todoList = Db.insertTodoList(todoList);
            FormMain.Instance.CurrentTodoListId = todoList.id;
            return todoList;
        }

        public void addExampleToDo()
        {
            // The list is created first so that CurrentTodoListId points at it before the task
            // insert uses it.
            addExampleTodoList();

            string dt = FormMain.Instance.CurrentDateTimeString();
            string note = Database.EXAMPLE_TODO_NOTE;
            string extNote = "You can use the Extended Note for storing another information related to your to-do.";
            int priority = P_MEDIUM;
            Db.insertTask(FormMain.Instance.CurrentTodoListId, note, extNote, dt, priority, dt);
        }

        public Task addTask(string note, string extNote, string dt, int priority, string ut)
        {
            return Db.insertTask(FormMain.Instance.CurrentTodoListId, note, extNote, dt, priority, ut);
        }

        public void addReminder(int taskId, int day, int month, int year, int hour, int min)
        {
            Db.insertReminder(taskId, day, month, year, hour, min);
        }

        public void removeReminder(int taskId)
        {
            Db.deleteReminder(taskId);
        }

        public Task editTask(int id, string note, string extNote, int priority, string ut, int sort, int currentPriority)
        {
            return Db.updateTask(id, note, extNote, priority, ut, sort, currentPriority);
        }

        /// <summary>
        /// This does nothing when no open leaf shows the task.
        /// </summary>
        public void updateTaskLeaf(Task task)
        {
            FormTaskLeaf uxTaskLeaf = findTaskLeaf(task.id);
            if (uxTaskLeaf != null) {
                uxTaskLeaf.UpdateTask(task);
            }
        }

        /// <summary>
        /// This is a linear scan that returns the first leaf with a matching id, or null.
        /// </summary>
        public FormTaskLeaf findTaskLeaf(int taskId)
        {
            FormTaskLeaf uxTaskLeaf = null;
            foreach (var leaf in uxTaskLeaves) {
                if (leaf.TaskId == taskId) {
                    uxTaskLeaf = leaf;
                    break;
                }
            }
            return uxTaskLeaf;
        }

        public void removeTask(int id, int sort, bool done, bool permanent)
        {
            Db.deleteTask(id, sort, done, permanent);
        }

        public void markTaskDone(int id, int sort, bool touch)
        {
            Db.finishTask(id, sort, touch);
        }

        /// <summary>
        /// Marks the specified task as undone 
        /// </summary>
        /// <param name="priority">Priority to set for the task</param>
        public int markTaskUnDone(int id, int priority, bool touch)
        {
            return Db.unfinishTask(id, priority, touch);
        }

        public void removeAllTasks()
        {
            removeAllTasks(false);
        }

        public void removeAllTasks(TodoList todoList)
        {
            // Deletion is permanent only for a list that is not synchronized. The rows removed
            // still belong to CurrentTodoListId; the argument only chooses the mode.
            removeAllTasks(!todoList.Synchronized);
        }


        public void removeAllTasks(bool permanent)
        {
            // Leaves are closed before the rows are deleted. No refresh follows, so FormNoToDos is
            // not shown here.
            HideAllLeaves();

            if (permanent) {
                Db.deleteAllTasksPermanent(FormMain.Instance.CurrentTodoListId);
            }
            else {
                Db.deleteAllTasks(FormMain.Instance.CurrentTodoListId);
            }
        }

        /// <summary>
        /// Leaves are only hidden, not closed, so they stay in uxTaskLeaves.
        /// </summary>
        public void changeTasksLeavesVisibility(bool visible)
        {
            foreach (FormTaskLeaf uxTaskLeaf in uxTaskLeaves) {
                uxTaskLeaf.Visible = visible;
            }
        }

        /// <summary>
        /// Existing leaves are not cleared here; OnTodoListChanged calls HideAllLeaves first so
        /// that old windows do not remain.
        /// </summary>
        public void showSavedTasks()
        {
            tasks = Db.getAllTasks(FormMain.Instance.CurrentTodoListId);
            _finalLeafCount = tasks.Count;

            foreach (Task task in tasks) {
                bool bringOtherTasksToFront = false; //We are doing this to avoid performance
                this.CreateTaskLeafInBatch(task, bringOtherTasksToFront);
                // Pumping messages after each leaf lets the window appear and keeps the UI
                // responsive during a long load.
                System.Windows.Forms.Application.DoEvents();
            }

            // The count is reset before the single refresh, so FinalLeafCount falls back to
            // LeafCount from then on.
            _finalLeafCount = -1;
            RefreshLeavesPosition();
        }

        public List<Task> getToDoList(bool hp, bool mp, bool lp)
        {
            return Db.getAllTasks_List(FormMain.Instance.CurrentTodoListId, hp, mp, lp);
        }

        public List<TodoList> getTodoLists()
        {
            return Db.getAllTodoLists();
        }

        public void OnTodoListChanged()
        {
            HideAllLeaves();
            showSavedTasks();
        }

        public void HideAllLeaves()
        {
            foreach (FormTaskLeaf uxTaskLeaf in uxTaskLeaves) {
                uxTaskLeaf.Close();
            }
            // Clearing after closing leaves an empty list, which a later RefreshLeavesPosition
            // treats as no to-dos.
            uxTaskLeaves.Clear();
        }

        public void FixSortOrderInDb()
        {
            Db.correctTaskOrder();
        }
    }
}
