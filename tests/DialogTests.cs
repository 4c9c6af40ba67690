/*
 * Drives the app's dialogs end to end and checks both the note windows (FormTaskLeaf) and the rows
 * kept by Database.Instance. Most tests start with App.Reset. They then click menu and button
 * handlers by name with App.Click and set private controls through F. Form work runs inside
 * App.Ui. A dialog that a click opens modally is scripted beforehand with App.OnDialog. Tests undo
 * their notes, lists, files and settings in finally blocks, mostly through Remove, because they
 * all share FormMain.Instance, App.Model, the database and the settings file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Myextensions;
using Tellenia.DeskList;
using Tellenia.DeskList.Data;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel. RulesTests is also in "App", and both
/// classes drive the same main form, model and database.
/// </summary>
[Collection("App")]
public class DialogTests
{
    /// <summary>
    /// Re-read on each use rather than stored, so every test gets whatever FormMain.Instance is at
    /// that moment.
    /// </summary>
    private static FormMain Main => FormMain.Instance;

    /// <summary>
    /// The dialogs' controls are non-public fields, so tests reach them by field name, e.g.
    /// F&lt;TextBox&gt;(form, "uxNote").
    /// </summary>
    private static T F<T>(object form, string name) => App.Field<T>(form, name);

    /// <summary>
    /// GetType().GetField only finds non-public instance fields declared on the form's own type.
    /// For any other name it returns null, and SetValue then throws NullReferenceException.
    /// </summary>
    private static void Set(object form, string name, object value) =>
        form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);

    /// <summary>
    /// FirstOrDefault gives null when no open note has this text. Tests use that to show that
    /// marking done or deleting took the window away. With duplicate notes, the first one is
    /// returned.
    /// </summary>
    private static FormTaskLeaf Leaf(string note) => App.Model.UxTaskLeaves.FirstOrDefault(l => l.Task.note == note);

    /// <summary>
    /// Searches the stored tasks by note text and returns null when none matches, so a deleted task
    /// reads as null. A task marked done is still found here, with Done set.
    /// </summary>
    private static Task Stored(string note) => Database.Instance.getAllTasks_List(0, true, true, true).FirstOrDefault(t => t.note == note);

    /// <summary>
    /// Holds one item per to-do list. The current list is the only item with an image, and items
    /// can be indexed by the list id as a string.
    /// </summary>
    private static ToolStripItemCollection TrayLists => F<ToolStripMenuItem>(Main, "tsmSwitchTodoList").DropDownItems;

    /// <summary>Fills the open Add/Edit To-Do dialog and presses OK (on the UI thread).</summary>
    private static void Fill(FormTask form, string note, string priority = "Medium", string extNote = "", DateTime? reminder = null)
    {
        // These are plain control writes, so nothing is checked until OK is pressed at the end.
        F<TextBox>(form, "uxNote").Text = note;
        F<TextBox>(form, "uxExtNote").Text = extNote;
        // The priority string is appended to "uxPriority", so it must be "High", "Medium" or "Low"
        // to name an existing radio button.
        F<RadioButton>(form, "uxPriority" + priority).Checked = true;
        // A null reminder unchecks the box. When editing, this clears any reminder the to-do
        // already had.
        F<CheckBox>(form, "uxReminder").Checked = reminder != null;
        // The picker is only set when a time is given; otherwise it keeps what the dialog showed.
        if (reminder != null) F<DateTimePicker>(form, "uxReminderTime").Value = reminder.Value;
        // If the dialog refuses the input, it shows a message and stays open, so the caller can
        // fill it again.
        App.Click(form, "uxOk_Click");
    }

    /// <summary>Adds a to-do through the tray's Add To-Do (on the UI thread).</summary>
    private static FormTaskLeaf Add(string note, string priority = "Medium", string extNote = "", DateTime? reminder = null)
    {
        // The menu click opens the dialog, and App.Open then fetches that open FormTask.
        App.Click(Main, "addNoteToolStripMenuItem_Click");
        Fill(App.Open<FormTask>(), note, priority, extNote, reminder);
        // Looked up by the note just entered, so this is null if OK was refused.
        return Leaf(note);
    }

    /// <summary>Removes the to-dos a test added, their notes, a to-do dialog left open and any "no to-dos" popup.</summary>
    private static void Remove(params string[] notes)
    {
        App.Ui(() => {
            foreach (string note in notes) {
                // A missing task is skipped. That lets callers pass both the old and new text of a
                // renamed note, or notes a failed test never created.
                Task t = Stored(note);
                if (t != null) {
                    // The to-do's reminder is deleted first, then the task itself, using the
                    // task's own sort and done state.
                    Database.Instance.deleteReminder(t.id);
                    Database.Instance.deleteTask(t.id, t.sort, t.Done, true);
                }
                // The window is hidden as well, so no stale note stays in App.Model for later
                // tests.
                if (Leaf(note) != null) App.Model.HideLeaf(Leaf(note));
            }
            // ToList copies the matches first. Closing a form removes it from
            // Application.OpenForms, and changing that collection during enumeration would throw.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is FormNoToDos || f is FormTask).ToList()) f.Close();
        });
    }

    [Fact]
    public void AddToDoRefusesAnEmptyNoteAndShowsPriorityMarkAndReminder()
    {
        App.Reset();
        // A whole minute two days ahead, e.g. today 00:00 + 2 days + 9 h + 30 min. It is later
        // compared exactly with the stored ReminderTime.
        DateTime at = DateTime.Today.AddDays(2).AddHours(9).AddMinutes(30);
        try {
            App.Ui(() => {
                // OK is pressed with the note still empty.
                App.Click(Main, "addNoteToolStripMenuItem_Click");
                App.Click(App.Open<FormTask>(), "uxOk_Click");
            });
            // The refusal shows exactly one message, with nothing else recorded.
            Assert.Equal(new[] { "Please enter the to-do note." }, App.Messages);
            // After the refusal the same dialog is still open, and the next step fills it without
            // clicking Add To-Do again.
            Assert.NotNull(App.Ui(() => App.Open<FormTask>()));

            var high = App.Ui(() => { Fill(App.Open<FormTask>(), "Call the dentist", "High", "", at); return Leaf("Call the dentist"); });
            var low = App.Ui(() => Add("Water the plants", "Low"));
            App.Ui(() => {
                Assert.True(F<PictureBox>(high, "pbPriorityHigh").Visible);
                Assert.Equal(at.FormatLong(), F<Label>(high, "uxDateTime").Text);
                Assert.True(F<PictureBox>(low, "pbPriorityLow").Visible);
                Assert.False(F<PictureBox>(low, "pbPriorityHigh").Visible);
                // With a reminder the date label shows the reminder time; without one it shows the
                // creation time.
                Assert.Equal(low.Task.CreatedTime.FormatLong(), F<Label>(low, "uxDateTime").Text);
            });
            Task stored = Stored("Call the dentist");
            Assert.Equal(FordaModel.P_HIGH, stored.priority);
            Assert.Equal(at, stored.ReminderTime);
            Assert.Equal(FordaModel.P_LOW, Stored("Water the plants").priority);
            Assert.False(Stored("Water the plants").hasActiveReminder());
            // Once both to-dos are saved, no Add/Edit dialog remains open.
            Assert.Null(App.Ui(() => App.Open<FormTask>()));
        }
        finally {
            Remove("Call the dentist", "Water the plants");
        }
    }

    [Fact]
    public void EditingChangesTheNoteInPlaceAndAPriorityChangeMovesItsMark()
    {
        App.Reset();
        try {
            // The reminder is tomorrow at 00:00. The edit below passes no reminder, which unchecks
            // it.
            var leaf = App.Ui(() => Add("Buy bread", reminder: DateTime.Today.AddDays(1)));
            // The creation time is captured before editing, to show that the edit does not change
            // the date label.
            string created = App.Ui(() => leaf.Task.CreatedTime.FormatLong());
            App.Ui(() => {
                App.Click(leaf, "editToDoToolStripMenuItem_Click");
                var form = App.Open<FormTask>();
                // The edit dialog opens pre-filled with the current note and reminder state.
                Assert.Equal("Buy bread", F<TextBox>(form, "uxNote").Text);
                Assert.True(F<CheckBox>(form, "uxReminder").Checked);
                Fill(form, "Buy bread and milk");
            });
            // Assert.Same shows the edit updates the existing window rather than creating a new
            // one.
            Assert.Same(leaf, App.Ui(() => Leaf("Buy bread and milk")));
            Assert.Equal("Buy bread and milk", App.Ui(() => F<Label>(leaf, "uxTaskName").Text));
            Assert.Equal(created, App.Ui(() => F<Label>(leaf, "uxDateTime").Text));
            // The edit cleared the reminder because Fill left the reminder box unchecked.
            Assert.False(Stored("Buy bread and milk").hasActiveReminder());

            App.Ui(() => {
                App.Click(leaf, "editToDoToolStripMenuItem_Click");
                Fill(App.Open<FormTask>(), "Buy bread and milk", "High");
            });
            // The note is looked up again rather than reusing leaf, so the check holds whether or
            // not the priority change replaced the window.
            var high = App.Ui(() => Leaf("Buy bread and milk"));
            Assert.True(App.Ui(() => F<PictureBox>(high, "pbPriorityHigh").Visible));
            Assert.Equal(FordaModel.P_HIGH, Stored("Buy bread and milk").priority);
            // The priority change must not leave two windows for the same to-do.
            Assert.Single(App.Ui(() => App.Model.UxTaskLeaves.Where(l => l.Task.note == "Buy bread and milk").ToList()));
        }
        finally {
            Remove("Buy bread", "Buy bread and milk");
        }
    }

    [Fact]
    public void NoteMenuShowsExtendedNoteCopiesMarksDoneAndDeletes()
    {
        App.Reset();
        try {
            // Only the extended note carries "Account 42", so the viewer must show that text and
            // not the short note.
            var leaf = App.Ui(() => Add("Pay rent", extNote: "Account 42"));
            App.Ui(() => App.Click(leaf, "uxShowExtendedNoteContextMenuItem_Click"));
            var ext = App.Ui(() => App.Open<FormExtendedNote>());
            Assert.Equal("Account 42", App.Ui(() => F<TextBox>(ext, "uxNote").Text));
            App.Ui(() => ext.Close());

            App.Ui(() => App.Click(leaf, "copyToDoNoteToToolStripMenuItem_Click"));
            // The copy puts the short note on the clipboard, not the extended note.
            Assert.Equal("Pay rent", App.Ui(() => Clipboard.GetText()));

            // Marking done removes the window but keeps the stored task, with Done set.
            App.Ui(() => App.Click(leaf, "uxMarkDoneContextMenuItem_Click"));
            Assert.Null(App.Ui(() => Leaf("Pay rent")));
            Assert.True(Stored("Pay rent").Done);

            var other = App.Ui(() => Add("Sell the bike"));
            // Deleting, unlike marking done, removes the stored task as well.
            App.Ui(() => App.Click(other, "uxDeleteContextMenuItem_Click"));
            Assert.Null(App.Ui(() => Leaf("Sell the bike")));
            Assert.Null(Stored("Sell the bike"));
        }
        finally {
            Remove("Pay rent", "Sell the bike");
        }
    }

    [Fact]
    public void ClickActionChosenInTheDialogRunsOnTheNextClick()
    {
        App.Reset();
        // A single left click at (5, 5) with no wheel delta, passed straight to the leaf's
        // handler.
        var left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
        try {
            var cat = App.Ui(() => Add("Feed the cat"));
            // The script is registered before the click, because that click opens FormLeafAction
            // as a dialog.
            App.OnDialog<FormLeafAction>(f => { F<RadioButton>(f, "uxActionDone").Checked = true; App.Click(f, "uxOk_Click"); });
            App.Ui(() => App.Click(cat, "uxChangeClickActionContextMenuItem_Click"));
            // The choice is written to the settings file as "done" and also held in
            // FordaModel.ClickAction. The next click reads the static field.
            Assert.Equal("done", My.Settings.Ini.Read("General", "clickaction"));
            Assert.Equal(FordaModel.ClickActions.DONE, FordaModel.ClickAction);
            App.Ui(() => App.Call(cat, "Handle_MouseClick", cat, left));
            Assert.Null(App.Ui(() => Leaf("Feed the cat")));
            Assert.True(Stored("Feed the cat").Done);

            var dog = App.Ui(() => Add("Feed the dog"));
            App.OnDialog<FormLeafAction>(f => {
                F<RadioButton>(f, "uxActionDelete").Checked = true;
                // With the double-click box on, the chosen action waits for a double click, so the
                // single click below leaves the note in place.
                F<CheckBox>(f, "uxDoubleClick").Checked = true;
                App.Click(f, "uxOk_Click");
            });
            App.Ui(() => App.Click(dog, "uxChangeClickActionContextMenuItem_Click"));
            App.Ui(() => App.Call(dog, "Handle_MouseClick", dog, left));
            Assert.NotNull(App.Ui(() => Leaf("Feed the dog")));
            // The double click runs the delete without another dialog, removing both the window
            // and the stored task.
            App.Ui(() => App.Click(dog, "Handle_DoubleClick"));
            Assert.Null(App.Ui(() => Leaf("Feed the dog")));
            Assert.Null(Stored("Feed the dog"));

            var fish = App.Ui(() => Add("Feed the fish"));
            // The settings file and the static field are both set back to ask, so the next click
            // opens the action dialog again.
            My.Settings.Ini.Write("General", "clickaction", "ask");
            My.Settings.Ini.Write("General", "closeondbl", false);
            FordaModel.ClickAction = FordaModel.ClickActions.ASK;
            bool asked = false;
            App.OnDialog<FormLeafAction>(f => {
                // Records whether the dialog opened with Ask chosen, before switching it to Done.
                asked = F<RadioButton>(f, "uxActionAsk").Checked;
                F<RadioButton>(f, "uxActionDone").Checked = true;
                App.Click(f, "uxOk_Click");
            });
            App.Ui(() => App.Call(fish, "Handle_MouseClick", fish, left));
            Assert.True(asked);
            Assert.Null(App.Ui(() => Leaf("Feed the fish")));
            Assert.True(Stored("Feed the fish").Done);
        }
        finally {
            // Both the file values and FordaModel.ClickAction are restored, since every later test
            // shares them.
            My.Settings.Ini.Write("General", "clickaction", "ask");
            My.Settings.Ini.Write("General", "closeondbl", false);
            FordaModel.ClickAction = FordaModel.ClickActions.ASK;
            Remove("Feed the cat", "Feed the dog", "Feed the fish");
        }
    }

    [Fact]
    public void ListWindowShowsEachListFiltersChecksDoneAndBackAndDeletes()
    {
        App.Reset();
        // Used as both the creation and update time of the list and tasks inserted below.
        string now = Main.CurrentDateTimeString();
        int first = Main.CurrentTodoListId;
        // The list and its three tasks are written straight to the database, one per priority,
        // without any dialog.
        TodoList errands = App.Ui(() => Database.Instance.insertTodoList(new TodoList { name = "Errands", dt = now, ut = now }));
        Database.Instance.insertTask(errands.id, "Buy stamps", "", now, FordaModel.P_HIGH, now);
        Database.Instance.insertTask(errands.id, "Return the books", "", now, FordaModel.P_MEDIUM, now);
        Database.Instance.insertTask(errands.id, "Post the letter", "", now, FordaModel.P_LOW, now);
        FormToDoLists window = null;
        // Row texts are sorted, so comparisons do not depend on the list view's order.
        Func<string[]> rows = () => App.Ui(() => F<ListView>(window, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray());
        Func<string[]> notes = () => App.Ui(() => App.Model.UxTaskLeaves.Select(l => l.Task.note).OrderBy(t => t).ToArray());
        string[] all = { "Buy stamps", "Post the letter", "Return the books" };
        // First throws if no row has this text, which fails the test at that step.
        Func<string, ListViewItem> row = text => F<ListView>(window, "listView1").Items.Cast<ListViewItem>().First(i => i.Text == text);
        // Switching the window's combo also switches the app's current list. The notes on screen
        // then follow it, as notes() shows.
        Action<int> select = id => {
            var combo = F<ToolStripComboBox>(window, "cbTodoLists");
            combo.SelectedItem = combo.Items.Cast<TodoListItem>().First(i => i.Tag.id == id);
        };
        try {
            // The menus are reloaded first because the list was added behind the window's back.
            App.Ui(() => { Main.reloadTodoListsInMenu(); App.Click(Main, "toolStripMenuItem4_Click"); });
            window = App.Ui(() => App.Open<FormToDoLists>());
            // The window opens on the current, first list, which holds only the example to-do.
            Assert.Equal(new[] { Database.EXAMPLE_TODO_NOTE }, rows());

            App.Ui(() => select(errands.id));
            Assert.Equal(all, rows());
            Assert.Equal(all, notes());

            // Unchecking the High filter hides only "Buy stamps", the one high-priority row.
            App.Ui(() => F<ToolStripMenuItem>(window, "highPriorityFI").Checked = false);
            Assert.Equal(new[] { "Post the letter", "Return the books" }, rows());
            App.Ui(() => F<ToolStripMenuItem>(window, "highPriorityFI").Checked = true);

            // Checking a row marks the to-do done: its window goes, but the row stays, checked.
            App.Ui(() => row("Buy stamps").Checked = true);
            Assert.Null(App.Ui(() => Leaf("Buy stamps")));
            Assert.True(App.Ui(() => row("Buy stamps").Checked));
            Assert.True(Stored("Buy stamps").Done);
            App.Ui(() => row("Buy stamps").Checked = false);
            // App.Until waits because the window may reappear only after the uncheck is processed.
            App.Until(() => App.Ui(() => Leaf("Buy stamps") != null));
            Assert.False(Stored("Buy stamps").Done);

            App.Ui(() => row("Post the letter").Checked = true);
            // A row that is already done can be deleted, leaving the stored task gone.
            App.Ui(() => { row("Post the letter").Selected = true; App.Click(window, "toolStripButton3_Click"); });
            Assert.Null(Stored("Post the letter"));
            Assert.Equal(new[] { "Buy stamps", "Return the books" }, rows());
            App.Ui(() => { row("Return the books").Selected = true; App.Click(window, "toolStripButton3_Click"); });
            // Deleting an open to-do also closes its note window.
            Assert.Null(App.Ui(() => Leaf("Return the books")));
            Assert.Null(Stored("Return the books"));
            Assert.Equal(new[] { "Buy stamps" }, rows());
            Assert.Equal(new[] { "Buy stamps" }, notes());

            // toolStripButton4 clears the rest of the list: rows, note windows and stored tasks.
            App.Ui(() => App.Click(window, "toolStripButton4_Click"));
            Assert.Empty(rows());
            Assert.Empty(notes());
            Assert.Empty(Database.Instance.getAllTasks_List(errands.id, true, true, true));
            // The single-delete prompt shows once for each of the two toolStripButton3 clicks.
            Assert.Equal(2, App.Messages.Count(m => m == "Do you really want to delete this to-do?"));
        }
        finally {
            App.Ui(() => {
                // The first list is selected again before closing, so the app is not left on the
                // list deleted next.
                if (window != null) { select(first); window.Close(); }
                Database.Instance.deleteTodoList(errands, true);
                Main.reloadTodoListsInMenu();
            });
            Remove(all);
        }
    }

    [Fact]
    public void ListAddedRenamedSwitchedAndDeletedShowsInWindowTrayAndNotes()
    {
        App.Reset();
        int first = Main.CurrentTodoListId;
        FormToDoLists window = null;
        Func<string> selected = () => App.Ui(() => F<ToolStripComboBox>(window, "cbTodoLists").Text);
        Func<string[]> notes = () => App.Ui(() => App.Model.UxTaskLeaves.Select(l => l.Task.note).ToArray());
        // Single fails if no tray item, or more than one, carries the current-list image.
        Func<string> marked = () => App.Ui(() => TrayLists.Cast<ToolStripItem>().Single(i => i.Image != null).Text);
        int work = 0;
        try {
            App.Ui(() => App.Click(Main, "toolStripMenuItem4_Click"));
            window = App.Ui(() => App.Open<FormToDoLists>());
            // The first OK runs with an empty name and must be refused with a message. The dialog
            // stays open, so it is named "Work" and OK is pressed again.
            App.OnDialog<FormTodoList>(f => {
                App.Click(f, "uxOk_Click");
                F<TextBox>(f, "uxName").Text = "Work";
                App.Click(f, "uxOk_Click");
            });
            App.Ui(() => App.Click(window, "tsbAddTodoList_Click"));
            Assert.Equal(new[] { "Please enter a name for the to-do list." }, App.Messages);
            // Adding a list makes it the current list in the main form.
            work = Main.CurrentTodoListId;
            Assert.NotEqual(first, work);
            Assert.Equal("Work", selected());
            Assert.Equal("Work", marked());
            Assert.Empty(notes());
            // An empty current list shows the "no to-dos" popup.
            Assert.NotNull(App.Ui(() => App.Open<FormNoToDos>()));

            App.OnDialog<FormTodoList>(f => { F<TextBox>(f, "uxName").Text = "Office"; App.Click(f, "uxOk_Click"); });
            App.Ui(() => App.Click(window, "tsbEditTodoList_Click"));
            Assert.Equal("Office", selected());
            Assert.Equal("Office", marked());
            Assert.Equal("Office", Database.Instance.findTodoList(work).name);

            // The tray item is found by its key, the list id as a string, and passed as the
            // handler's sender.
            App.Ui(() => App.Call(Main, "todoListMenuItem_Click", TrayLists[first.ToString()], EventArgs.Empty));
            Assert.Equal(Database.FIRST_TODO_LIST, selected());
            Assert.Equal(Database.FIRST_TODO_LIST, marked());
            Assert.Equal(new[] { Database.EXAMPLE_TODO_NOTE }, notes());

            App.Ui(() => {
                var combo = F<ToolStripComboBox>(window, "cbTodoLists");
                combo.SelectedItem = combo.Items.Cast<TodoListItem>().First(i => i.Tag.id == work);
            });
            Assert.Equal(work, Main.CurrentTodoListId);
            Assert.Equal("Office", marked());
            Assert.Empty(notes());

            // Deleting the current list asks first, then falls back to the first list. The tray,
            // the database and the notes are left holding only the first list, and the delete
            // button is disabled.
            App.Ui(() => App.Click(window, "tsbDeleteTodoList_Click"));
            Assert.Contains("Do you really want to delete this to-do list?", App.Messages);
            Assert.Equal(first, Main.CurrentTodoListId);
            Assert.Equal(Database.FIRST_TODO_LIST, selected());
            Assert.Equal(new[] { Database.FIRST_TODO_LIST }, App.Ui(() => TrayLists.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
            Assert.Equal(new[] { Database.FIRST_TODO_LIST }, Database.Instance.getAllTodoLists().Select(l => l.name));
            Assert.Equal(new[] { Database.EXAMPLE_TODO_NOTE }, notes());
            Assert.False(App.Ui(() => F<ToolStripButton>(window, "tsbDeleteTodoList").Enabled));
        }
        finally {
            App.Ui(() => {
                window?.Close();
                // Only deleted here when the test stopped before its own delete; Exists tells
                // whether the list is still stored.
                TodoList left = Database.Instance.findTodoList(work);
                if (left.Exists) Database.Instance.deleteTodoList(left, true);
                // Switching back needs both the id and App.Model.OnTodoListChanged, so the notes
                // on screen follow the restored list.
                if (Main.CurrentTodoListId != first) { Main.CurrentTodoListId = first; App.Model.OnTodoListChanged(); }
                Main.reloadTodoListsInMenu();
            });
        }
    }

    [Fact]
    public void HotkeyEditedInSettingsShowsInTheGridAndIsSaved()
    {
        App.Reset();
        string[] keys = { "use", "mod1", "mod2", "mod3", "mod4", "ch" };
        // All six stored values of the first hotkey are kept, so the finally block can write them
        // back in the same order.
        string[] old = keys.Select(k => My.Settings.Ini.Read("Hotkey_act0", k)).ToArray();
        FormSettings settings = null;
        try {
            App.Ui(() => App.Click(Main, "settingsToolStripMenuItem_Click"));
            settings = App.Ui(() => App.Open<FormSettings>());
            var grid = App.Ui(() => F<ListView>(settings, "uxHotkeyGrid"));
            // This click happens before any row is selected, so it only gives "Please choose a
            // hotkey first." and opens no dialog.
            App.Ui(() => App.Click(settings, "uxEditHotkeyButton_Click"));
            App.Ui(() => {
                F<TabControl>(settings, "uxTabs").SelectedTab = F<TabPage>(settings, "uxTabHotkeys");
                grid.Items[0].Selected = true;
            });
            string shown = null;
            // The script runs in the dialog opened by the second Edit click. Its first OK, with an
            // empty key, is refused and the dialog stays open.
            App.OnDialog<FormEditHotkey>(f => {
                // The key box starts with the stored key in upper case.
                shown = F<TextBox>(f, "uxKey").Text;
                F<CheckBox>(f, "uxUse").Checked = true;
                F<TextBox>(f, "uxKey").Text = "";
                App.Click(f, "uxOk_Click");
                F<CheckBox>(f, "uxShift").Checked = true;
                F<CheckBox>(f, "uxCtrl").Checked = false;
                F<CheckBox>(f, "uxWin").Checked = false;
                F<CheckBox>(f, "uxAlt").Checked = true;
                // A lower-case letter is stored and shown as "K".
                F<TextBox>(f, "uxKey").Text = "k";
                App.Click(f, "uxOk_Click");
            });
            App.Ui(() => App.Click(settings, "uxEditHotkeyButton_Click"));
            Assert.Equal(new[] { "Please choose a hotkey first.", "Please enter a letter or a digit as the key." }, App.Messages);
            Assert.Equal(old[5].ToUpper(), shown);
            Assert.Equal("Shift + Alt + K", App.Ui(() => grid.Items[0].SubItems[1].Text));
            // The values are read through a fresh Settings instance, not My.Settings.
            var saved = new Settings().Ini;
            // The order follows keys: use, mod1 to mod4, ch.
            Assert.Equal(new[] { "True", "True", "False", "False", "True", "K" }, keys.Select(k => saved.Read("Hotkey_act0", k)));
        }
        finally {
            for (int i = 0; i < keys.Length; i++) My.Settings.Ini.Write("Hotkey_act0", keys[i], old[i]);
            // Hotkeys are registered again after restoring, so the live registration matches the
            // restored values.
            App.Ui(() => { settings?.Close(); Main.registerAllHotkeys(); });
        }
    }

    [Fact]
    public void CustomFontAndBackgroundShowOnTheNotes()
    {
        App.Reset();
        string[] keys = { "uc", "background", "ub", "ub_ext", "font_name", "font_size", "font_style", "font_color" };
        string[] old = keys.Select(k => My.Settings.Ini.Read("Appearance", k)).ToArray();
        string picture = Path.Combine(Path.GetTempPath(), "desklist-bg.png");
        // A 4×4 bitmap in the temp folder stands in for the picture the file dialog would return.
        using (var bmp = new Bitmap(4, 4)) bmp.Save(picture);
        Func<FormSettings> open = () => { App.Click(Main, "settingsToolStripMenuItem_Click"); return App.Open<FormSettings>(); };
        try {
            App.Ui(() => {
                var settings = open();
                // The custom theme is switched on and saved first, before the font and background
                // are edited.
                F<CheckBox>(settings, "uxUseCustomTheme").Checked = true;
                App.Click(settings, "uxOk_Click");
            });
            // Both scripts run in the dialogs opened by the uxUserFont and uxUserBackground clicks
            // further down.
            App.OnDialog<FormFontSettings>(f => {
                var preview = F<Label>(f, "uxPreview");
                // OK is expected to take the font and colour from the preview label, so the test
                // sets them there.
                preview.Font = new Font(FontFamily.GenericSerif, 12f, FontStyle.Bold);
                preview.ForeColor = Color.FromArgb(200, 0, 0);
                App.Click(f, "uxOk_Click");
            });
            App.OnDialog<FormBgSettings>(f => {
                F<PictureBox>(f, "uxBackColorPreview").BackColor = Color.FromArgb(10, 120, 30);
                F<CheckBox>(f, "uxEnableBackgroundImage").Checked = true;
                Set(f, "dialogFile", picture); // as the file dialog leaves them
                Set(f, "ext", ".png");
                // The picture is copied to current.png in the app folder, whose existence is
                // checked at the end.
                Set(f, "bgImage", Path.Combine(FormMain.AppPath, "current.png"));
                App.Click(f, "uxOk_Click");
            });
            App.Ui(() => {
                var settings = open();
                App.Click(settings, "uxUserFont_Click");
                App.Click(settings, "uxUserBackground_Click");
                App.Click(settings, "uxOk_Click");
            });
            var leaf = App.Ui(() => Leaf(Database.EXAMPLE_TODO_NOTE));
            App.Ui(() => {
                // Colours are compared by ARGB value, because Color equality also compares names.
                Assert.Equal(Color.FromArgb(10, 120, 30).ToArgb(), leaf.BackColor.ToArgb());
                Assert.NotNull(leaf.BackgroundImage);
                var name = F<Label>(leaf, "uxTaskName");
                Assert.Equal(FontFamily.GenericSerif.Name, name.Font.Name);
                Assert.Equal(12f, name.Font.SizeInPoints);
                Assert.True(name.Font.Bold);
                Assert.Equal(Color.FromArgb(200, 0, 0).ToArgb(), name.ForeColor.ToArgb());
            });
            Assert.True(File.Exists(Path.Combine(FormMain.AppPath, "current.png")));
        }
        finally {
            for (int i = 0; i < keys.Length; i++) My.Settings.Ini.Write("Appearance", keys[i], old[i]);
            // File.Delete does not throw when the file is already gone.
            File.Delete(Path.Combine(FormMain.AppPath, "current.png"));
            File.Delete(picture);
            // New notes: a predefined theme keeps the font the custom one set.
            App.Ui(() => { App.Open<FormSettings>()?.Close(); App.Model.OnTodoListChanged(); });
        }
    }

    [Fact]
    public void AboutShowsTheVersionOnce()
    {
        // The first click opens About. The second must not open another About window.
        App.Ui(() => App.Click(Main, "aboutToolStripMenuItem_Click"));
        var about = App.Ui(() => App.Open<FormAbout>());
        try {
            App.Ui(() => App.Click(Main, "aboutToolStripMenuItem_Click"));
            Assert.Single(App.Ui(() => Application.OpenForms.OfType<FormAbout>().ToList()));
            // Version.ToString(3) keeps the first three parts, as the label shows them.
            Assert.Equal("Version " + typeof(FormMain).Assembly.GetName().Version.ToString(3), App.Ui(() => F<Label>(about, "uxVersion").Text));
        }
        finally {
            // The dialog is closed through its own OK handler.
            App.Ui(() => App.Click(about, "uxOk_Click"));
        }
    }
}
