/*
 * Drives synchronization and sharing end to end, through the program's forms and click handlers,
 * against the sync server that the App fixture starts in the constructor. Each test runs inside
 * InProfiles, which stops the autosync timer first. Afterwards it waits for any running sync,
 * reconnects tasks.db, restores two settings and the notify icon, and deletes every sync-*.db
 * file. Inside a test, NewProfile and Use switch Database.Instance between files to play separate
 * machines. Dialog answers are queued with App.OnDialog before the action that opens them, and
 * App.Until waits for background syncs to finish.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tellenia.DeskList;
using Tellenia.DeskList.Data;
using Xunit;

/// <summary>
/// Synchronization and sharing against the stand-in. Each test works in profile databases of its
/// own, one after the other in this process, and goes back to tasks.db at the end.
/// </summary>
[Collection("App")]
public class SyncTests
{
    private static readonly string FirstList = Database.FIRST_TODO_LIST, Example = Database.EXAMPLE_TODO_NOTE;

    public SyncTests(App app)
    {
        app.StartSyncServer();
    }

    /// <summary>
    /// A new address on each call keeps accounts from different tests and runs from colliding on
    /// the service.
    /// </summary>
    private static string NewEmail() => Guid.NewGuid().ToString("N") + "@example.com";

    /// <summary>The texts of the notes on the desktop, sorted.</summary>
    private static string[] Notes() => App.Ui(() => App.Model.UxTaskLeaves.Select(l => App.Field<Label>(l, "uxTaskName").Text)
        .OrderBy(n => n, StringComparer.Ordinal).ToArray());

    /// <summary>The lists in the tray's Switch To-Do List menu.</summary>
    private static string[] Lists() => App.Ui(() => App.Field<ToolStripMenuItem>(FormMain.Instance, "tsmSwitchTodoList").DropDownItems
        .Cast<ToolStripItem>().Select(i => i.Text).ToArray());

    /// <summary>
    /// WaitSync compares this value before and after a sync to tell that a pull really happened.
    /// </summary>
    private static string LastPull() => App.Ui(() => Database.Instance.findSyncInformation().lastPullAt);

    /// <summary>Switches the program to another database file and reloads it as a start does.</summary>
    private static void Use(string file)
    {
        // Order matters here. The cached sync information is dropped right after connecting, so
        // SyncOnline rereads it from the new file. Leaves are hidden before the current list is
        // reloaded. An empty file gets its example to-do before the menu and the notes are
        // rebuilt.
        App.Ui(() => {
            Database.Instance.Close();
            Database.Instance.connect(file, FormMain.AppPath);
            ForgetSyncInformation();
            App.Model.HideAllLeaves();
            FormMain.Instance.reloadCurrentTodoListPointer();
            // A new profile file has no lists, so this seeds the first list with its example note;
            // that is why Example shows up in most Notes results.
            if (Database.Instance.getTodoListsCount() == 0) App.Model.addExampleToDo();
            FormMain.Instance.reloadTodoListsInMenu();
            App.Model.showSavedTasks();
        });
    }

    /// <summary>SyncOnline caches the stored sync information until its sync ends.</summary>
    private static void ForgetSyncInformation() =>
        typeof(SyncOnline).GetField("_sync_information", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SyncOnline.Instance, null);

    private static string NewProfile()
    {
        // The sync- prefix is the pattern that InProfiles deletes when the test ends.
        string file = "sync-" + Guid.NewGuid().ToString("N") + ".db";
        Use(file);
        return file;
    }

    /// <summary>
    /// Runs the body with the autosync timer stopped, then goes back to tasks.db and restores
    /// what the profiles changed.
    /// </summary>
    private static void InProfiles(Action body)
    {
        App.Reset();
        // These values are read before body runs, so the finally block can write them back.
        string list = My.Settings.Ini.Read("General", "todolist"), asked = My.Settings.Ini.Read("General", "syncasked");
        var icon = FormMain.Instance.CurrentNotifyIcon;
        App.Ui(() => FormMain.Instance.stopAutosync());
        try {
            body();
        }
        finally {
            // Waits for any sync the body started before switching files and closing windows.
            App.Until(() => !SyncOnline.Instance.Synchronizing);
            App.Ui(() => FormToDoLists.Instance?.Close());
            Use("tasks.db");
            FormMain.dbUpdated = false;
            My.Settings.Ini.Write("General", "todolist", list);
            My.Settings.Ini.Write("General", "syncasked", asked);
            App.Ui(() => {
                // Joining through an invitation leaves the Share item unavailable, so it is shown
                // again for the next test.
                App.Field<ToolStripMenuItem>(FormMain.Instance, "tsShare").Visible = true;
                // Only the default icon is put back; any other icon seen at the start is left as
                // the profiles set it.
                if (icon == FormMain.NotifyIcons.DEFAULT) FormMain.Instance.setDefaultNotifyIcon();
                FormMain.Instance.startAutosync();
            });
            foreach (string file in Directory.GetFiles(FormMain.AppPath, "sync-*.db")) File.Delete(file);
        }
    }

    /// <summary>Waits for the background sync that an account, a login or the timer starts.</summary>
    private static void WaitSync(string pullBefore)
    {
        // Both checks are needed: Synchronizing can still be false before the background sync has
        // begun. A changed lastPull shows that a sync actually ran and ended.
        App.Until(() => !SyncOnline.Instance.Synchronizing && LastPull() != pullBefore);
    }

    private static void SyncNow() => App.Ui(() => App.Click(FormMain.Instance, "tsSyncNow_Click"));

    private static void Press(Form f, string button) => App.Field<Button>(f, button).PerformClick();

    private static void Fill(Form f, string email, string password, string again)
    {
        App.Field<TextBox>(f, "uxName").Text = "Ann";
        App.Field<TextBox>(f, "uxEmail").Text = email;
        App.Field<TextBox>(f, "uxPassword").Text = password;
        App.Field<TextBox>(f, "uxPasswordConfirm").Text = again;
    }

    /// <summary>Queues the account dialog and the welcome; gives the welcome's text once shown.</summary>
    private static Func<string> OnNewAccount(string email)
    {
        // welcome is only set once the FormSyncMessage handler has run. Call the returned function
        // after the sync, as CreateAccount does; before that it gives null.
        string welcome = null;
        App.OnDialog<FormCreateAccount>(f => {
            Fill(f, email, "secret", "secret");
            App.Click(f, "uxOk_Click");
        });
        App.OnDialog<FormSyncMessage>(f => {
            welcome = f.Text + ": " + App.Field<Label>(f, "lblMessage").Text;
            Press(f, "btnClose");
        });
        return () => welcome;
    }

    private static string CreateAccount(string email)
    {
        var welcome = OnNewAccount(email);
        // lastPull is read before SyncNow, so WaitSync can notice the new value.
        string pull = LastPull();
        SyncNow();
        WaitSync(pull);
        return welcome();
    }

    private static void Login(string email)
    {
        // SyncNow opens the account dialog first, and uxHaveAccount switches to the login form.
        App.OnDialog<FormCreateAccount>(f => Press(f, "uxHaveAccount"));
        App.OnDialog<FormLogin>(f => {
            App.Field<TextBox>(f, "uxEmail").Text = email;
            App.Field<TextBox>(f, "uxPassword").Text = "secret";
            App.Click(f, "uxOk_Click");
        });
        string pull = LastPull();
        SyncNow();
        WaitSync(pull);
    }

    /// <summary>Joins with an invitation code, answering FormConfirmSync when it asks.</summary>
    private static void Join(string code, DialogResult answer)
    {
        App.OnDialog<FormCreateAccount>(f => {
            App.Field<TextBox>(f, "uxInvitationCode").Text = code;
            App.Click(f, "uxOk_Click");
            // A refused code leaves the dialog open with DialogResult None, so uxCancel closes it.
            if (f.DialogResult == DialogResult.None) Press(f, "uxCancel");
        });
        // Yes maps to uxKeep, No to uxRemove, and any other answer to uxCancel.
        App.OnDialog<FormConfirmSync>(f => Press(f, answer == DialogResult.Yes ? "uxKeep" : answer == DialogResult.No ? "uxRemove" : "uxCancel"));
        string pull = LastPull();
        SyncNow();
        // Only an accepted invitation leads to a sync. For a refused or cancelled code, WaitSync
        // would wait for a pull that never comes.
        if (SyncOnline.Instance.IsInvited()) WaitSync(pull);
    }

    private static void AddTodo(string note, Action<FormTask> more = null)
    {
        App.Ui(() => {
            // The form is built and shown directly. The optional more callback can set priority or
            // a reminder before uxOk_Click saves.
            var f = new FormTask(App.Model);
            f.Show();
            App.Field<TextBox>(f, "uxNote").Text = note;
            more?.Invoke(f);
            App.Click(f, "uxOk_Click");
        });
    }

    /// <summary>
    /// First throws if no leaf on the desktop holds that note.
    /// </summary>
    private static FormTaskLeaf Leaf(string note) => App.Model.UxTaskLeaves.First(l => l.Task.note == note);

    /// <summary>Runs handlers of the To-Do Lists window, which is closed afterwards.</summary>
    private static void InListWindow(Action<FormToDoLists> act)
    {
        App.Ui(() => FormMain.Instance.showTodoListForm());
        try {
            act(FormToDoLists.Instance);
        }
        finally {
            App.Ui(() => FormToDoLists.Instance.Close());
        }
    }

    private static void ListDialog(FormToDoLists w, string handler, string name)
    {
        App.OnDialog<FormTodoList>(f => {
            App.Field<TextBox>(f, "uxName").Text = name;
            App.Click(f, "uxOk_Click");
        });
        App.Ui(() => App.Click(w, handler));
    }

    private static string[] Invitations(FormShare f) => App.Ui(() => App.Field<ListView>(f, "uxInvitations").Items.Cast<ListViewItem>()
        .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text))).ToArray());

    /// <summary>Runs handlers of the Share window, once it has fetched the invitations; closes it.</summary>
    private static void InShare(Action<FormShare> act)
    {
        App.Ui(() => App.Click(FormMain.Instance, "tsShare_Click"));
        var f = App.Ui(() => FormMain.Instance.FormShareInstance);
        try {
            // The window fetches invitations in the background behind a FormProgress. act runs
            // only once that form is gone and _invitations is set.
            App.Until(() => App.Ui(() => App.Open<FormProgress>() == null && App.Field<object>(f, "_invitations") != null));
            act(f);
        }
        finally {
            // Closing through the handler clears FormMain.FormShareInstance, which the share test
            // checks afterwards.
            App.Ui(() => App.Click(f, "uxClose_Click"));
        }
    }

    /// <summary>Invites an email to the first synced list; gives the code the stand-in "mailed".</summary>
    private static string Invite(FormShare f, string email)
    {
        // The server writes one output line per invitation code, so counting lines first lets the
        // wait spot the new one.
        int codes = App.ServerOutput.Count;
        App.Ui(() => {
            App.Field<TextBox>(f, "uxEmail").Text = email;
            // Checking item 0 shares the first list in the box; without a checked list the service
            // is never asked.
            App.Field<CheckedListBox>(f, "uxTodoLists").SetItemChecked(0, true);
            App.Click(f, "uxInvite_Click");
        });
        App.Until(() => App.ServerOutput.Count > codes);
        return App.ServerOutput.Last();
    }

    [Fact]
    public void SyncNowCreatesAnAccountAndASecondProfileLogsInToIt()
    {
        InProfiles(() => {
            NewProfile();
            AddTodo("Buy milk");
            string email = NewEmail();
            Assert.Equal("Welcome: Hello Ann, your account is ready: your to-do lists are now synchronized.", CreateAccount(email));

            NewProfile();
            // The wait ensures that no FormNoToDos is open before login, so the later Null check
            // is about the arriving notes only.
            App.Until(() => App.Ui(() => App.Open<FormNoToDos>() == null));
            Login(email);
            // Both profiles started with an example note, yet only one Example appears after the
            // merge.
            Assert.Equal(new[] { "Buy milk", Example }, Notes());
            Assert.Equal(new[] { FirstList }, Lists());
            Assert.Null(App.Ui(() => App.Open<FormNoToDos>())); // not while the notes arrive
            Assert.Empty(App.Messages);
        });
    }

    [Fact]
    public void ToDosAddedEditedDoneOrDeletedReachTheOtherSideOnItsNextSync()
    {
        InProfiles(() => {
            string a = NewProfile(), email = NewEmail();
            AddTodo("Edit me");
            AddTodo("Finish me");
            AddTodo("Delete me");
            CreateAccount(email);
            string b = NewProfile();
            Login(email);
            AddTodo("From B");
            SyncNow();

            Use(a);
            SyncNow();
            Assert.Equal(new[] { "Delete me", "Edit me", "Finish me", "From B", Example }, Notes());
            App.Pump(1100); // the times are stored to the second
            App.Ui(() => {
                var f = new FormTask(App.Model, Leaf("Edit me").LeafIndex, Leaf("Edit me").Task);
                f.Show();
                App.Field<TextBox>(f, "uxNote").Text = "Edited";
                App.Click(f, "uxOk_Click");
                // One leaf is edited, one is marked done and one is deleted. After B syncs, only
                // Edited remains, so done and deleted to-dos both leave the desktop.
                App.Click(Leaf("Finish me"), "uxMarkDone_Click");
                App.Click(Leaf("Delete me"), "uxDeleteContextMenuItem_Click");
            });
            SyncNow();

            Use(b);
            SyncNow();
            Assert.Equal(new[] { "Edited", "From B", Example }, Notes());
            Assert.Empty(App.Messages);
        });
    }

    [Fact]
    public void AWrongPasswordShowsInvalidLoginAndTheLoginStaysOpen()
    {
        InProfiles(() => {
            NewProfile();
            bool open = false;
            App.OnDialog<FormCreateAccount>(f => Press(f, "uxHaveAccount"));
            App.OnDialog<FormLogin>(f => {
                App.Field<TextBox>(f, "uxEmail").Text = NewEmail();
                App.Field<TextBox>(f, "uxPassword").Text = "wrong";
                App.Click(f, "uxOk_Click");
                // Visibility is read right after the refused click, before Cancel closes the login
                // form.
                open = f.Visible;
                Press(f, "uxCancel");
            });
            SyncNow();
            Assert.Equal(new[] { "Invalid login." }, App.Messages);
            Assert.True(open);
            Assert.False(SyncOnline.Instance.HasSyncAccount());
        });
    }

    [Fact]
    public void TheListWindowSyncsANewAccountAtOnceAndAFourthListShowsTheLimit()
    {
        InProfiles(() => {
            NewProfile();
            My.Settings.Ini.Write("General", "syncasked", "False");
            int limits = 0;
            InListWindow(w => {
                var welcome = OnNewAccount(NewEmail());
                App.Ui(() => App.Click(w, "btnSyncYes_Click"));
                Assert.Contains("your account is ready", welcome());
                Assert.NotEqual("", LastPull());
                // Once the account exists and has synced, Panel1 of scMain is expected to be
                // collapsed.
                Assert.True(App.Ui(() => App.Field<SplitContainer>(w, "scMain").Panel1Collapsed));

                App.OnDialog<FormTodoListsLimit>(f => { limits++; Press(f, "uxClose"); });
                // Three more lists make four. The limit dialog opens once, and the fourth list is
                // saved but not synchronized, as the missing + in the check below shows.
                foreach (string name in new[] { "Two", "Three", "Four" }) ListDialog(w, "tsbAddTodoList_Click", name);
            });
            Assert.Equal(1, limits);
            var synced = App.Ui(() => Database.Instance.getAllTodoLists().Select(l => l.name + (l.Synchronized ? "+" : "")).ToArray());
            Assert.Equal(new[] { FirstList + "+", "Two+", "Three+", "Four" }, synced);
            Assert.Empty(App.Messages);
        });
    }

    [Fact]
    public void ShareListsTheInvitationsInvitesToASyncedListAndRemovesOne()
    {
        InProfiles(() => {
            NewProfile();
            CreateAccount(NewEmail());
            // An invitation row joins its subitems with |, for example email|list name|Not Yet for
            // one that has not been accepted.
            string bob = NewEmail(), eve = NewEmail(), pending = "|" + FirstList + "|Not Yet";
            InShare(f => {
                Assert.Empty(Invitations(f));
                Assert.Equal(new[] { FirstList }, App.Ui(() => App.Field<CheckedListBox>(f, "uxTodoLists").Items.Cast<object>().Select(i => i.ToString()).ToArray()));
                Invite(f, bob);
                Assert.Equal(new[] { bob + pending }, Invitations(f));
                Assert.Equal("", App.Ui(() => App.Field<TextBox>(f, "uxEmail").Text));
            });
            InShare(f => {
                Invite(f, eve);
                Assert.Equal(new[] { bob + pending, eve + pending }, Invitations(f));
                App.Ui(() => {
                    // Item 0 is bob's invitation, the first one sent.
                    App.Field<ListView>(f, "uxInvitations").Items[0].Selected = true;
                    App.Click(f, "uxRemove_Click");
                });
                Assert.Equal(new[] { eve + pending }, Invitations(f));
            });
            Assert.Null(FormMain.Instance.FormShareInstance);
            Assert.Empty(App.Messages);
        });
    }

    [Fact]
    public void AThirdProfileJoinsWithTheCodeKeepingOrRemovingItsToDos()
    {
        InProfiles(() => {
            string a = NewProfile(), keep = null, remove = null;
            AddTodo("Shared");
            CreateAccount(NewEmail());
            InShare(f => {
                keep = Invite(f, NewEmail());
                remove = Invite(f, NewEmail());
            });

            NewProfile();
            AddTodo("Mine");
            // Keeping merges: this profile keeps Mine in its own list, so two lists with the same
            // name appear in the menu.
            Join(keep, DialogResult.Yes);
            Assert.Equal(new[] { Example, "Mine" }, Notes());
            Assert.Equal(new[] { FirstList, FirstList }, Lists());
            Assert.False(App.Ui(() => App.Field<ToolStripMenuItem>(FormMain.Instance, "tsShare").Available));

            NewProfile();
            AddTodo("Mine");
            // Removing drops this profile's own to-dos, leaving only the shared list and its
            // notes.
            Join(remove, DialogResult.No);
            Assert.Equal(new[] { Example, "Shared" }, Notes());
            Assert.Equal(new[] { FirstList }, Lists());
            Assert.True(SyncOnline.Instance.IsInvited());
            App.Pump(1100); // the times are stored to the second
            AddTodo("From C");
            SyncNow();

            Use(a);
            SyncNow();
            Assert.Equal(new[] { "From C", Example, "Shared" }, Notes());
            // Once both codes have been used, every invitation row ends in Yes.
            InShare(f => Assert.All(Invitations(f), i => Assert.EndsWith("|Yes", i)));
            Assert.Empty(App.Messages);
        });
    }

    [Fact]
    public void AutomaticSyncRunsByItselfOnlyWhenAnAccountExists()
    {
        InProfiles(() => {
            string a = NewProfile(), email = NewEmail();
            bool asked = false;
            App.OnDialog<FormCreateAccount>(f => { asked = true; Press(f, "uxCancel"); });
            // Without an account, a tick neither opens the account dialog nor pulls, so lastPull
            // stays empty.
            App.Ui(() => App.Click(FormMain.Instance, "autosyncTimer_Tick"));
            App.Pump();
            Assert.False(asked);
            Assert.Equal("", LastPull());
            App.Reset();

            CreateAccount(email);
            string b = NewProfile();
            Login(email);
            Use(a);
            AddTodo("Later");
            SyncNow();
            Use(b);
            string pull = LastPull();
            App.Ui(() => App.Click(FormMain.Instance, "autosyncTimer_Tick"));
            WaitSync(pull);
            Assert.Equal(new[] { Example, "Later" }, Notes());
            Assert.Empty(App.Messages);
        });
    }

    [Fact]
    public void TheAccountDialogRefusesWhatTheServiceOrTheUserTurnsDown()
    {
        InProfiles(() => {
            NewProfile();
            AddTodo("Mine");
            string email = NewEmail();
            App.OnDialog<FormCreateAccount>(f => {
                // Mismatched passwords keep the dialog open with one message. The test then moves
                // to the login form, back to a new account dialog, and cancels it.
                Fill(f, email, "one", "two");
                App.Click(f, "uxOk_Click");
                Press(f, "uxHaveAccount");
            });
            App.OnDialog<FormLogin>(f => Press(f, "uxCreateAccount"));
            App.OnDialog<FormCreateAccount>(f => Press(f, "uxCancel"));
            SyncNow();
            Assert.Equal(new[] { "The two passwords do not match." }, App.Messages);

            // Cancelling FormConfirmSync leaves the to-dos as they were. Answering Yes sends the
            // unknown code, which the service refuses.
            Join("unknown", DialogResult.Cancel);
            Assert.Equal(new[] { Example, "Mine" }, Notes());
            Join("unknown", DialogResult.Yes);
            Assert.Equal("This invitation was cancelled by the person who sent it.", App.Messages.Last().Trim());
            Assert.Equal(new[] { Example, "Mine" }, Notes());
            Assert.False(SyncOnline.Instance.HasSyncAccount());

            CreateAccount(email);
            NewProfile();
            App.Reset();
            // A second profile tries to register the same email. The service refuses it, and no
            // account is stored.
            App.OnDialog<FormCreateAccount>(f => {
                Fill(f, email, "pw", "pw");
                App.Click(f, "uxOk_Click");
                Press(f, "uxCancel");
            });
            SyncNow();
            Assert.Equal(new[] { "Email has already been taken." }, App.Messages.Select(m => m.Trim()));
            Assert.False(SyncOnline.Instance.HasSyncAccount());
        });
    }

    [Fact]
    public void ShareRefusesMissingInputShowsTheServicesErrorsAfterAnAutomaticSyncAndStopsAtTheLimit()
    {
        InProfiles(() => {
            NewProfile();
            CreateAccount(NewEmail());
            App.Pump(1100); // the times are stored to the second
            string pull = LastPull();
            // An automatic sync runs first, so the Share checks below happen after one has ended.
            App.Ui(() => App.Click(FormMain.Instance, "autosyncTimer_Tick"));
            WaitSync(pull);
            int limits = 0;
            InShare(f => {
                // Three handlers called with nothing entered or selected each add one message.
                App.Ui(() => App.Click(f, "uxInvite_Click"));
                App.Ui(() => {
                    App.Field<TextBox>(f, "uxEmail").Text = "bob@example.com";
                    App.Click(f, "uxInvite_Click");
                });
                App.Ui(() => App.Click(f, "uxRemove_Click"));
                Assert.Equal(new[] { "Please enter the email address of the person to invite.", "Please check at least one to-do list to share.",
                    "Please select the invitation to remove." }, App.Messages);
                App.Ui(() => {
                    App.Field<TextBox>(f, "uxEmail").Text = "carol";
                    App.Field<CheckedListBox>(f, "uxTodoLists").SetItemChecked(0, true);
                    App.Click(f, "uxInvite_Click");
                });
                Assert.Equal("Please give a valid email address.", App.Messages.Last().Trim());

                // Three invitations reach the limit. A fourth opens FormInvitationsLimit once,
                // sends nothing, and leaves the email in the box.
                for (int i = 0; i < 3; i++) Invite(f, NewEmail());
                App.OnDialog<FormInvitationsLimit>(l => { limits++; Press(l, "uxClose"); });
                App.Ui(() => {
                    App.Field<TextBox>(f, "uxEmail").Text = "dan@example.com";
                    App.Click(f, "uxInvite_Click");
                });
                Assert.Equal(3, Invitations(f).Length);
                Assert.Equal("dan@example.com", App.Ui(() => App.Field<TextBox>(f, "uxEmail").Text));
            });
            Assert.Equal(1, limits);
            // The count is four: the three missing-input messages and the invalid email. The limit
            // appears as its own dialog and does not add to Messages.
            Assert.Equal(4, App.Messages.Count);
        });
    }

    [Fact]
    public void RemindersPrioritiesMarkupAndListNamesAndDeletionsSync()
    {
        InProfiles(() => {
            // The reminder is two days ahead at 10:30 with zero seconds, so it can match exactly
            // after the round trip. The note mixes &, angle brackets and an accent.
            var when = DateTime.Today.AddDays(2).AddHours(10).AddMinutes(30);
            string a = NewProfile(), email = NewEmail(), note = "Tom & Jerry <3> café";
            AddTodo(note, f => {
                App.Field<RadioButton>(f, "uxPriorityHigh").Checked = true;
                App.Field<CheckBox>(f, "uxReminder").Checked = true;
                App.Field<DateTimePicker>(f, "uxReminderTime").Value = when;
            });
            CreateAccount(email);
            InListWindow(w => ListDialog(w, "tsbAddTodoList_Click", "Work"));

            string b = NewProfile();
            Login(email);
            Assert.Equal(new[] { FirstList, "Work" }, Lists());
            Assert.Equal(new[] { Example, note }, Notes());
            Assert.Equal(when, App.Ui(() => Leaf(note).Task.ReminderTime));
            Assert.Equal(FordaModel.P_HIGH, App.Ui(() => Leaf(note).Task.priority));

            Use(a);
            App.Pump(1100); // the times are stored to the second
            InListWindow(w => {
                App.Ui(() => App.Field<ToolStripComboBox>(w, "cbTodoLists").SelectedIndex = 0);
                // List 0 is renamed to Home, then list 1, Work, is deleted. The delete starts a
                // sync of its own, so WaitSync runs inside the window.
                ListDialog(w, "tsbEditTodoList_Click", "Home");
                App.Ui(() => App.Field<ToolStripComboBox>(w, "cbTodoLists").SelectedIndex = 1);
                string pull = LastPull();
                App.Ui(() => App.Click(w, "tsbDeleteTodoList_Click"));
                WaitSync(pull);
            });
            SyncNow();
            Use(b);
            SyncNow();
            Assert.Equal(new[] { "Home" }, Lists());
            Assert.Equal(new[] { "Do you really want to delete this to-do list?" }, App.Messages);
        });
    }

    [Fact]
    public void SyncErrorsAskToCheckTheProxyAndAutomaticOnesWaitForTheFifth()
    {
        InProfiles(() => {
            NewProfile();
            CreateAccount(NewEmail());
            // Port 1 makes the connection fail. The original port is restored even if SyncNow
            // throws.
            int port = My.Settings.Proxy.CustomProxyPort;
            My.Settings.Proxy.CustomProxyPort = 1;
            try {
                SyncNow();
            }
            finally {
                My.Settings.Proxy.CustomProxyPort = port;
            }
            Assert.StartsWith("The Proxy settings set in Options are probably incorrect.", App.Messages.Single());
            Assert.False(SyncOnline.Instance.Synchronizing);

            App.Reset();
            App.Ui(() => Database.Instance.updateSyncLogin("unknown")); // a key the service does not know
            ForgetSyncInformation();
            // The count of errors the automatic syncs kept quiet tells when each tick's sync has ended.
            var errors = typeof(SyncOnline).GetField("automaticErrorsSinceLastUserNotification", BindingFlags.Static | BindingFlags.NonPublic);
            // Ticks 1 to 4 each fail quietly, and the loop waits until the counter equals the tick
            // number.
            for (int i = 1; i < 5; i++) {
                App.Ui(() => App.Click(FormMain.Instance, "autosyncTimer_Tick"));
                App.Until(() => (int)errors.GetValue(null) == i && !SyncOnline.Instance.Synchronizing);
            }
            Assert.Empty(App.Messages);
            // The fifth automatic error is the one shown to the user.
            App.Ui(() => App.Click(FormMain.Instance, "autosyncTimer_Tick"));
            App.Until(() => App.Messages.Count == 1);
            Assert.StartsWith("Unknown API key", App.Messages[0]);
            App.Until(() => !SyncOnline.Instance.Synchronizing);
            // A sync the user starts reports its error at once, which makes two messages.
            SyncNow();
            Assert.Equal(2, App.Messages.Count);
        });
    }
}
