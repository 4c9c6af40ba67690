/*
 * Checks, through the shared App fixture, what the program's first and second starts leave behind,
 * and that a database in the oldest table layout is upgraded when it is connected. The first test
 * only reads what the fixture recorded about its two starts. The second builds its own file in
 * FormMain.AppPath and switches Database.Instance to it on the UI thread. Its finally block always
 * reconnects tasks.db, clears both FormMain flags and deletes the file, so later tests in the App
 * collection start from the usual state.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tellenia.DeskList;
using Tellenia.DeskList.Data;
using Xunit;

[Collection("App")]
public class StartTests
{
    private readonly App app;

    public StartTests(App app)
    {
        this.app = app;
    }

    [Fact]
    public void FirstStartSetsUpTheExampleAndTheGuideSecondStartKeepsTheNote()
    {
        Assert.True(app.First.DatabaseFile);
        Assert.True(app.First.SettingsFile);
        Assert.Equal(new[] { Database.FIRST_TODO_LIST }, app.First.Lists);
        Assert.Equal(new[] { Database.EXAMPLE_TODO_NOTE }, app.First.Notes);
        var area = Screen.PrimaryScreen.WorkingArea;
        // The note's right and bottom edges are expected one pixel inside the working area's Right
        // and Bottom.
        Assert.Equal(area.Right - 1, app.First.FirstNote.Right);
        Assert.Equal(area.Bottom - 1, app.First.FirstNote.Bottom);
        Assert.True(app.First.QuickStart);
        Assert.True(app.First.ToDoListsAfterGuide);

        // The second start finds the same single list and note, so nothing is added twice, and the
        // quick start is not shown again.
        Assert.Equal(new[] { Database.FIRST_TODO_LIST }, app.Second.Lists);
        Assert.Equal(new[] { Database.EXAMPLE_TODO_NOTE }, app.Second.Notes);
        Assert.False(app.Second.QuickStart);
    }

    [Fact]
    public void AVersion1DatabaseIsUpgradedToVersion4KeepingItsToDosInOrder()
    {
        // A fresh name per run keeps files apart; the tasks table uses the old layout, with three
        // rows in creation order.
        string file = "v1-" + Guid.NewGuid().ToString("N") + ".db";
        using (var v1 = new SQLiteConnection("Data Source=" + Path.Combine(FormMain.AppPath, file) + ";Version=3")) {
            v1.Open();
            using var create = new SQLiteCommand("CREATE TABLE tasks (id INTEGER PRIMARY KEY AUTOINCREMENT, note TEXT, extended_note TEXT, created_at TEXT);" +
                "INSERT INTO tasks (note, extended_note, created_at) VALUES ('One', '', '2009-01-05 10:00:00'), ('Two', '', '2009-02-05 10:00:00'), ('Three', '', '2009-03-05 10:00:00');", v1);
            create.ExecuteNonQuery();
        }
        App.Ui(() => {
            try {
                Database.Instance.Close();
                // connect performs the upgrade; the test expects version 4, all tasks in one list
                // named FIRST_TODO_LIST, and sort values 1 to 3 following insertion order.
                Database.Instance.connect(file, FormMain.AppPath);
                using (var version = new SQLiteCommand("SELECT version FROM db_version WHERE id = 1", Database.Instance.Connection))
                    Assert.Equal(4L, version.ExecuteScalar());
                TodoList list = Database.Instance.getAllTodoLists().Single();
                Assert.Equal(Database.FIRST_TODO_LIST, list.name);
                var tasks = Database.Instance.getAllTasks(list.id);
                Assert.Equal(new[] { "One", "Two", "Three" }, tasks.Select(t => t.note));
                Assert.Equal(new[] { 1, 2, 3 }, tasks.Select(t => t.sort));
                Assert.True(FormMain.dbUpdated && FormMain.todoListsAdded);
                // Every read is disposed, so closing lets go of the file.
                Database.Instance.Close();
                // find lists this process's descriptors under /proc that link to the file, so
                // empty output means no handle is left open.
                var find = Process.Start(new ProcessStartInfo("find", "/proc/" + Process.GetCurrentProcess().Id + "/fd -lname *" + file) {
                    UseShellExecute = false, RedirectStandardOutput = true,
                });
                Assert.Equal("", find.StandardOutput.ReadToEnd());
            }
            finally {
                Database.Instance.Close();
                Database.Instance.connect("tasks.db", FormMain.AppPath);
                FormMain.dbUpdated = FormMain.todoListsAdded = false;
                // The trailing * also removes SQLite side files named after the database, such as
                // its journal.
                foreach (string f in Directory.GetFiles(FormMain.AppPath, file + "*")) File.Delete(f);
            }
        });
    }
}
