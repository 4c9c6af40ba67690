/*
 * Checks the rules behind the notes: settings applied on OK, priority order, reminder blinking,
 * list switching and column sorting in the list window. Some tests drive forms on the shared
 * FormMain and App.Model. Others call Database.Instance, Settings.IniFile and the sort queue
 * directly. Add, Settings and ShowLists open forms through FormMain, set controls by field name
 * and press OK. Delete removes a note through its own context menu. Tests restore settings and
 * delete their lists and notes, because this class shares one app with DialogTests.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tellenia.DeskList;
using Tellenia.DeskList.Data;
using Tellenia.DeskList.Themes;
using Xunit;

[Collection("App")]
public class RulesTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so App.Reset runs before every test here.
    /// </summary>
    public RulesTests()
    {
        App.Reset();
    }

    /// <summary>Adds a to-do through the tray's Add dialog and gives its note.</summary>
    private static FormTaskLeaf Add(string note, string priority = "uxPriorityMedium", DateTime? remind = null)
    {
        // Unlike DialogTests.Add, priority here is the radio button's full field name.
        return App.Ui(() => {
            FormMain.Instance.ShowAddTaskForm();
            var f = App.Open<FormTask>();
            App.Field<TextBox>(f, "uxNote").Text = note;
            App.Field<RadioButton>(f, priority).Checked = true;
            if (remind != null) {
                App.Field<CheckBox>(f, "uxReminder").Checked = true;
                App.Field<DateTimePicker>(f, "uxReminderTime").Value = remind.Value;
            }
            App.Click(f, "uxOk_Click");
            return Leaf(note);
        });
    }

    /// <summary>
    /// Single throws when no note, or more than one, has this text.
    /// </summary>
    private static FormTaskLeaf Leaf(string note) => App.Model.UxTaskLeaves.Single(l => l.Task.note == note);

    private static void Delete(params string[] notes)
    {
        // Each note is deleted through its own context menu, in the order given.
        App.Ui(() => { foreach (string n in notes) App.Click(Leaf(n), "uxDeleteContextMenuItem_Click"); });
    }

    /// <summary>Opens Settings, lets the caller set its controls, and presses OK.</summary>
    private static void Settings(Action<FormSettings> set)
    {
        App.Ui(() => {
            // Opened through ShowSingleton instead of the tray menu.
            FormSettings.ShowSingleton(App.Model);
            var f = App.Open<FormSettings>();
            set(f);
            App.Click(f, "uxOk_Click");
        });
    }

    private static FormToDoLists ShowLists()
    {
        App.Ui(() => FormMain.Instance.showTodoListForm());
        // The window may not exist straight after the call, so this waits until
        // FormToDoLists.Instance is set.
        App.Until(() => App.Ui(() => FormToDoLists.Instance != null));
        return FormToDoLists.Instance;
    }

    /// <summary>A control of a form, by name.</summary>
    private static T C<T>(Form f, string name) => App.Field<T>(f, name);

    private static void PickTheme(FormSettings f, string name)
    {
        var picker = C<ComboBox>(f, "uxThemePicker");
        // First throws if no theme with that name is offered.
        picker.SelectedItem = picker.Items.Cast<Theme>().First(t => t.Name == name);
    }

    [Fact]
    public void EachSettingAppliesToTheOpenNotesOnOk()
    {
        var ini = My.Settings.Ini;
        // The original values are kept so the finally block can put them back through the same
        // dialog.
        string placing = ini.Read("General", "placing"), theme = ini.Read("Appearance", "theme");
        decimal height = ini.Read<decimal>("Appearance", "height"), opacity = ini.Read<decimal>("Appearance", "opacity");
        var leaf = Add("settings note");
        var area = Screen.PrimaryScreen.WorkingArea;
        try {
            Settings(f => C<ComboBox>(f, "uxLeafPlacing").SelectedValue = LeafPlacing.TopLeft);
            // With notes 80 px tall and 1 px apart, each note starts 81 px below the one before.
            // For example, index 2 sits at area.Y + 1 + 162.
            App.Ui(() => Assert.Equal(new Point(area.X + 1, area.Y + 1 + leaf.LeafIndex * 81), leaf.Location));
            Settings(f => C<NumericUpDown>(f, "uxHeight").Value = 60);
            App.Ui(() => Assert.Equal(60, leaf.Height));
            Settings(f => C<NumericUpDown>(f, "uxOpacity").Value = 50);
            // A percentage of 50 gives 0.5, compared to two decimal places.
            App.Ui(() => Assert.Equal(0.5, leaf.Opacity, 2));
            Settings(f => PickTheme(f, "Dark"));
            App.Ui(() => Assert.Equal(Color.FromArgb(64, 64, 64), leaf.BackColor));
            Settings(f => C<CheckBox>(f, "uxEditButton").Checked = false);
            App.Ui(() => Assert.False(C<PictureBox>(leaf, "uxEditButton").Visible));
            // Each choice is saved at OK; the edit-button checkbox is stored as b_2.
            Assert.Equal(new[] { "tl", "60", "50", "Dark", "False" }, new[] { ini.Read("General", "placing"),
                ini.Read("Appearance", "height"), ini.Read("Appearance", "opacity"), ini.Read("Appearance", "theme"), ini.Read("Appearance", "b_2") });
        }
        finally {
            Settings(f => {
                C<ComboBox>(f, "uxLeafPlacing").SelectedValue = LeafPlacings.FromString(placing);
                C<NumericUpDown>(f, "uxHeight").Value = height;
                C<NumericUpDown>(f, "uxOpacity").Value = opacity;
                PickTheme(f, theme);
                C<CheckBox>(f, "uxEditButton").Checked = true;
            });
            Delete("settings note");
        }
    }

    [Fact]
    public void SortByPriorityStacksHighAboveMediumAboveLowAlsoAfterAnEdit()
    {
        Add("high one", "uxPriorityHigh");
        Add("low one", "uxPriorityLow");
        Func<string, int> top = n => App.Ui(() => Leaf(n).Top);
        // With sorting off, the note added first sits lower (larger Top), because notes stack up
        // from the default bottom corner.
        Assert.True(top("high one") > top("low one"));
        Settings(f => C<CheckBox>(f, "uxSortByPriority").Checked = true);
        // Turning on priority sorting moves the high note above the low one straight away.
        Assert.True(top("high one") < top("low one"));
        Add("medium one");
        Assert.True(top("high one") < top("medium one"));
        Assert.True(top("medium one") < top("low one"));

        App.Ui(() => {
            App.Click(Leaf("low one"), "editToDoToolStripMenuItem_Click");
            var f = App.Open<FormTask>();
            App.Field<RadioButton>(f, "uxPriorityHigh").Checked = true;
            App.Click(f, "uxOk_Click");
        });
        // Raising low one to High moves it above the medium note at once, alongside the other high
        // one.
        Assert.True(top("low one") < top("medium one"));
        Assert.True(top("high one") < top("medium one"));
        Delete("low one", "high one", "medium one");
        Settings(f => C<CheckBox>(f, "uxSortByPriority").Checked = false);
    }

    [Fact]
    public void DueReminderBlinksInTheHighlightThemeUntilClicked()
    {
        // The reminder is a minute in the past, so it is due at once.
        var leaf = Add("remind me", remind: DateTime.Now.AddMinutes(-1));
        var timer = App.Field<Timer>(leaf, "uxHilightTimer");
        App.Until(() => App.Ui(() => timer.Enabled));
        // Two ticks are called by hand to read the colour after each one. They must alternate
        // between the highlight and current themes.
        var colors = App.Ui(() => new[] { 0, 1 }.Select(i => {
            App.Call(leaf, "uxHilightTimer_Tick", null, EventArgs.Empty);
            return leaf.BackColor;
        }).ToList());
        Assert.NotEqual(colors[0], colors[1]);
        Assert.Contains(ThemeManager.Instance.HighlightTheme.BackColor, colors);
        Assert.Contains(ThemeManager.Instance.CurrentTheme.BackColor, colors);

        App.Ui(() => App.Call(leaf, "Handle_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
        // The click's follow-up gets 1200 ms to complete before the checks.
        App.Pump(1200);
        App.Ui(() => {
            Assert.False(timer.Enabled);
            Assert.Equal(ThemeManager.Instance.CurrentTheme.BackColor, leaf.BackColor);
            // The click also switches off the stored reminder, not just the blinking.
            Assert.False(Database.Instance.getAllTasks(FormMain.Instance.CurrentTodoListId).Single(t => t.id == leaf.TaskId).hasActiveReminder());
        });
        Delete("remind me");
    }

    [Fact]
    public void NotesToFrontWithNoOpenToDoShowsTheNoActiveItemsNotice()
    {
        int first = App.Ui(() => FormMain.Instance.CurrentTodoListId);
        var lists = ShowLists();
        App.OnDialog<FormTodoList>(f => {
            App.Field<TextBox>(f, "uxName").Text = "empty list";
            App.Click(f, "uxOk_Click");
        });
        App.Ui(() => App.Click(lists, "tsbAddTodoList_Click"));
        // The new list is current and empty, so bringing the notes to the front shows the "no
        // to-dos" popup.
        App.Ui(() => {
            Assert.NotEqual(first, FormMain.Instance.CurrentTodoListId);
            Assert.Empty(App.Model.UxTaskLeaves);
            App.Click(FormMain.Instance, "tsNotesToFront_Click");
            Assert.NotNull(App.Open<FormNoToDos>());
        });

        // Deleting the current list switches back to the first one, which still has notes.
        App.Ui(() => App.Click(lists, "tsbDeleteTodoList_Click"));
        App.Ui(() => {
            Assert.Equal(first, FormMain.Instance.CurrentTodoListId);
            Assert.NotEmpty(App.Model.UxTaskLeaves);
            Assert.DoesNotContain(Database.Instance.getAllTodoLists(), l => l.name == "empty list");
            lists.Close();
        });
    }

    [Fact]
    public void ColumnHeaderClickSortsTheToDoListsWindowByTextOrRankASecondClickReverses()
    {
        Add("zz sort", "uxPriorityHigh");
        Add("aa sort", "uxPriorityLow");
        Add("mm sort");
        var lists = ShowLists();
        App.Ui(() => {
            var list = App.Field<ListView>(lists, "listView1");
            Func<int, string[]> cells = c => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[c].Text).ToArray();
            // A case-insensitive sort in the current culture. The notes are added zz, aa, mm so
            // the rows do not start sorted.
            var sorted = cells(0).OrderBy(t => t, StringComparer.CurrentCultureIgnoreCase).ToArray();
            Assert.NotEqual(sorted, cells(0));
            App.Call(list, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(sorted, cells(0));
            App.Call(list, "OnColumnClick", new ColumnClickEventArgs(0));
            // A second click on the same column reverses the order.
            Assert.Equal(Enumerable.Reverse(sorted), cells(0));
            // Priority sorts by rank, not by the label's letters.
            var ranks = new[] { "High", "Medium", "Low" };
            // Sorts by index in ranks, so High (0) < Medium (1) < Low (2); OrderBy is stable for
            // ties.
            var byRank = cells(1).OrderBy(p => Array.IndexOf(ranks, p)).ToArray();
            App.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal(byRank, cells(1));
            App.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal(Enumerable.Reverse(byRank), cells(1));
            lists.Close();
        });
        Delete("zz sort", "aa sort", "mm sort");
    }

    /// <summary>
    /// Fixed ISO timestamps in rising order, so the sync checks can compare them with a sync time.
    /// </summary>
    private const string T0 = "2020-01-01T00:00:00", T1 = "2021-01-01T00:00:00", T2 = "2022-01-01T00:00:00";

    private static TodoList NewList(string name) => Database.Instance.insertTodoList(new TodoList { name = name, dt = T0, ut = T0 });

    [Fact]
    public void QueuePositionsAppendInStandardModeAndGroupByPriorityInPriorityMode()
    {
        var db = Database.Instance;
        var list = NewList("queue");
        Func<string, int, Task> add = (n, p) => db.insertTask(list.id, n, "", T0, p, T0);
        Func<Task[], int[]> sorts = ts => ts.Select(t => db.getSort(t.id)).ToArray();
        var a = add("a", 1);
        var b = add("b", 3);
        var c = add("c", 2);
        // In standard mode, positions follow insertion order whatever the priority: a = 1, b = 2,
        // c = 3.
        Assert.Equal(new[] { 1, 2, 3 }, sorts(new[] { a, b, c }));
        db.finishTask(b.id, 2, true);
        // Finishing b sets its position to 0 and closes the gap, so c moves from 3 to 2.
        Assert.Equal(new[] { 1, 0, 2 }, sorts(new[] { a, b, c }));
        // Unfinishing appends b at the end, 3, after a = 1 and c = 2.
        Assert.Equal(3, db.unfinishTask(b.id, 3, true));
        db.deleteTask(a.id, 1, false, true);
        // Deleting a (position 1) shifts the rest down: b 3 → 2, c 2 → 1.
        Assert.Equal(new[] { 2, 1 }, sorts(new[] { b, c }));
        Assert.Equal(1, db.updateTask(c.id, "c", "", 1, T1, 1, 2).sort);
        Assert.Equal(1, db.getSort(c.id));
        db.deleteAllTasksPermanent(list.id);

        var other = NewList("other");
        My.Settings.Ini.Write("General", "queue", "priority");
        try {
            var x = db.insertTask(other.id, "x", "", T0, 2, T0);
            var y = db.insertTask(other.id, "y", "", T0, 2, T0);
            var low = add("low", 3);
            var high = add("high", 1);
            var medium = add("medium", 2);
            // Priority values here are 1, 2, 3 for high, medium, low. In priority mode, positions
            // group by priority: low 1, medium 2, high 3.
            Assert.Equal(new[] { 1, 2, 3 }, sorts(new[] { low, medium, high }));
            var edited = db.updateTask(low.id, "low", "", 1, T1, 1, 3);
            Assert.True(edited.sortUpdated);
            // Editing low to priority 1 puts it above the existing high (3); medium and high shift
            // down to 1 and 2.
            Assert.Equal(new[] { 3, 1, 2 }, sorts(new[] { low, medium, high }));
            Assert.Equal(3, edited.sort);
            // Another list's positions are untouched.
            Assert.Equal(new[] { 1, 2 }, sorts(new[] { x, y }));
            db.finishTask(medium.id, 1, true);
            // Unfinishing medium with priority 2 puts it back at 1, below the two priority-1
            // tasks.
            Assert.Equal(1, db.unfinishTask(medium.id, 2, true));
            Assert.Equal(new[] { 3, 1, 2 }, sorts(new[] { low, medium, high }));
        }
        finally {
            My.Settings.Ini.Write("General", "queue", "standard");
            db.deleteTodoList(list, true);
            db.deleteTodoList(other, true);
        }
    }

    [Fact]
    public void SyncStateFollowsMasterIdsAndSyncedTimes()
    {
        var db = Database.Instance;
        var list = NewList("sync");
        var task = db.insertTask(list.id, "s", "", T0, 2, T0);
        try {
            Assert.Contains(db.getAllTodoLists_NotSynced(), l => l.id == list.id);
            // A new list and task start out not synced.
            Assert.Contains(db.getAllTasks_Sync(list.id), t => t.id == task.id && !t.Synchronized);
            db.updateMasterId(list.id.ToString(), "7001");
            var synced = db.getAllTodoLists_Sync().Single(l => l.id == list.id);
            Assert.True(synced.Synchronized);
            Assert.True(synced.ChangedSinceLastSync);

            // Each pair maps a master id to a local task id; T0 is the sync time.
            db.matchIdsFromSync(DateTime.Parse(T0), list.id, new ArrayList { new ArrayList { "7002", task.id } });
            Assert.False(db.findTodoList(list.id).ChangedSinceLastSync);
            // Once matched, nothing is left to sync for this list.
            Assert.Empty(db.getAllTasks_Sync(list.id));
            Assert.True(db.findTaskByMasterId(7002).Synchronized);

            // An update time after the sync time, T2, makes the task due for sync again.
            db.updateTask(task.id, "s2", "", 2, T2, 1, 2);
            Assert.Equal("s2", db.getAllTasks_Sync(list.id).Single().note);
            list.ut = T2;
            db.updateTodoList(list);
            Assert.True(db.findTodoList(list.id).ChangedSinceLastSync);
            // With false as the last argument, the task stays in the sync list, marked deleted.
            db.deleteTask(task.id, 1, false, false);
            Assert.True(db.getAllTasks_Sync(list.id).Single().deleted);

            var others = db.getAllTodoLists_Sync().Where(l => l.id != list.id).Select(l => l.masterId).ToList();
            // When the master ids given lack this list, the comparison is false. The list reads as
            // not synced again, and the task's master id 7002 no longer finds it.
            Assert.False(db.compareSyncedTodoListsIds(others));
            Assert.Contains(db.getAllTodoLists_NotSynced(), l => l.id == list.id);
            Assert.Null(db.findTaskByMasterId(7002));
        }
        finally {
            db.deleteTodoList(list, true);
        }
    }

    [Fact]
    public void ReminderIsDueFromItsMinuteUntilDisabledAndStopsWhenNoLongerDue()
    {
        var db = Database.Instance;
        var list = NewList("remind");
        var task = db.insertTask(list.id, "r", "", T0, 2, T0);
        db.insertReminder(task.id, 1, 2, 2030, 3, 4);
        // The later reminder replaces the first. Its arguments run day, month, year, hour, minute,
        // so (2, 3, 2031, 4, 5) is 2031-03-02 04:05.
        db.insertReminder(task.id, 2, 3, 2031, 4, 5);
        var due = new DateTime(2031, 3, 2, 4, 5, 0);
        var stored = db.getAllTasks(list.id).Single();
        Assert.Equal(due, stored.ReminderTime);
        // A reminder is due from its minute on: not one second before, yes exactly at it.
        Assert.False(stored.hasReminder(due.AddSeconds(-1)));
        Assert.True(stored.hasReminder(due));
        stored.disableReminder();
        Assert.False(stored.hasReminder(due));
        db.deleteReminder(task.id);
        Assert.False(db.getAllTasks(list.id).Single().hasActiveReminder());
        db.deleteTodoList(list, true);

        var leaf = Add("later", remind: DateTime.Now.AddDays(1));
        App.Ui(() => {
            var when = leaf.Task.ReminderTime;
            var timer = App.Field<Timer>(leaf, "uxHilightTimer");
            // One minute early it is not due and the highlight timer stays off.
            Assert.False(leaf.RefreshReminder(true, when.AddMinutes(-1)));
            Assert.False(timer.Enabled);
            Assert.True(leaf.RefreshReminder(true, when));
            Assert.True(timer.Enabled);
            // Passing false stops the blinking.
            Assert.False(leaf.RefreshReminder(false, when.AddMinutes(-1)));
            Assert.False(timer.Enabled);
            // Refreshing the window does not change the stored reminder.
            Assert.True(Database.Instance.getAllTasks(FormMain.Instance.CurrentTodoListId).Single(t => t.id == leaf.TaskId).hasActiveReminder());
        });
        Delete("later");
    }

    [Fact]
    public void IniRoundTripsInvariantValuesAndStartWritesEveryDefault()
    {
        string path = Path.GetTempFileName();
        var ini = new Settings.IniFile(path);
        ini.Write("General", "flag", true);
        ini.Write("general", "size", 8.25f);
        ini.Write("Other", "text", "a=b c");
        var again = new Settings.IniFile(path);
        // Section and key names match regardless of case: "General", "general" and "GENERAL" are
        // one section.
        Assert.True(again.Read<bool>("GENERAL", "flag"));
        // The float 8.25 comes back exactly.
        Assert.Equal(8.25f, again.Read<float>("General", "Size"));
        Assert.Equal("a=b c", again.Read("Other", "text"));
        Assert.Null(again.Read("Other", "missing"));
        Assert.Equal(7, again.Read("Other", "missing", 7));
        // A default is returned both for a missing key and for text that cannot be read as its
        // type, e.g. "a=b c" as an int.
        Assert.Equal(7, again.Read("Other", "text", 7));
        Assert.Contains("flag=True", File.ReadAllLines(path));
        File.Delete(path);

        var settings = My.Settings.Ini;
        // These are the stored general settings as every test leaves them; tests that change them
        // write them back.
        Assert.Equal(new[] { "br", "standard", "ask", "never" }, new[] { settings.Read("General", "placing"),
            settings.Read("General", "queue"), settings.Read("General", "clickaction"), settings.Read("General", "start") });
        string height = settings.Read("Appearance", "height");
        settings.Write("Appearance", "height", 123);
        // The update must not overwrite a height already stored, so 123 survives.
        Updater.cummulative_update();
        Assert.Equal(123, settings.Read<int>("Appearance", "height"));
        settings.Write("Appearance", "height", height);
    }

    [Fact]
    public void NotesStackFromTheirCornerOnePixelApartAndShrinkToFit()
    {
        var leaves = new[] { Add("pos one"), Add("pos two"), Add("pos three") };
        var ini = My.Settings.Ini;
        string placing = ini.Read("General", "placing"), height = ini.Read("Appearance", "height");
        var area = Screen.PrimaryScreen.WorkingArea;
        try {
            // An unreadable placing falls back to bottom right, also where tests/run.sh gives two screens.
            foreach (string corner in new[] { "tl", "tr", "bl", "br", "middle" }) {
                ini.Write("General", "placing", corner);
                App.Ui(() => {
                    App.Model.RefreshLeavesPosition();
                    foreach (var leaf in leaves) {
                        int i = leaf.LeafIndex;
                        Assert.Equal(80, leaf.Height);
                        // Left corners have 'l' as their second letter. "middle" matches neither
                        // check and is treated as bottom right.
                        if (corner[1] == 'l') Assert.Equal(area.Left + 1, leaf.Left);
                        else Assert.Equal(area.Right - 1, leaf.Right);
                        // From the top, note i starts at area.Top + 1 + i × 81. From the bottom it
                        // ends at area.Bottom − 1 − i × 81, e.g. i = 2 ends 163 px above.
                        if (corner[0] == 't') Assert.Equal(area.Top + 1 + i * 81, leaf.Top);
                        else Assert.Equal(area.Bottom - 1 - i * 81, leaf.Bottom);
                    }
                });
            }
            // A height of 1000 px cannot fit, so the notes must shrink to share the working area.
            ini.Write("Appearance", "height", 1000);
            App.Ui(() => {
                App.Model.RefreshLeavesPosition();
                var all = App.Model.UxTaskLeaves.OrderBy(l => l.LeafIndex).ToList();
                Assert.Equal(area.Bottom - 1, all[0].Bottom);
                Assert.True(all.Last().Top >= area.Top);
                // Each note ends 1 px above the one below it.
                for (int i = 1; i < all.Count; i++) Assert.Equal(all[i - 1].Top - 1, all[i].Bottom);
                // Heights differ by at most 1 px, the remainder left after dividing the space.
                Assert.True(all.Max(l => l.Height) - all.Min(l => l.Height) <= 1);
            });
        }
        finally {
            ini.Write("Appearance", "height", height);
            ini.Write("General", "placing", placing);
            Delete("pos one", "pos two", "pos three");
        }
    }
}
