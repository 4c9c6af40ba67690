/*
 * Synchronizes the local to-do lists and tasks with a remote server by exchanging XML over HTTP,
 * and runs the account creation, login and invitation dialogs that lead up to it. Sync stores the
 * owner form, model and mode flags in instance fields, loads the API key, optionally posts
 * unsynced lists, and then Pull sends all local changes in one request and merges the server's
 * reply into the database and the open task leaves. Every request goes through SendXmlRequest,
 * which hands a caught WebException to the proxy transaction or turns it into an XML error
 * document. Callers therefore test each reply with ShowErrors before reading it. FinishSync and
 * SyncEnded reset the per-run fields, and GetSyncInfo caches the stored sync record until
 * SyncEnded or SaveInvitationCode clears it.
 */
using System;
using System.IO;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using Tellenia.DeskList.Data;

namespace Tellenia.DeskList {
    /// <summary>
    /// One shared object holds the state of the current run, and a new Sync call is ignored while
    /// _synchronizing is set, until SyncEnded clears it.
    /// </summary>
    class SyncOnline {
        /// <summary>
        /// Error replies during automatic runs are counted and stay silent until this count is
        /// reached. Four failures in a row return quietly, the fifth shows its message box and sets
        /// the counter back to zero.
        /// </summary>
        private const int AutomaticErrorsSuspendedLimit = 5;
        private static SyncOnline _instance;

        /// <summary>
        /// Created on the first read; later reads return the same object, so every caller shares
        /// the flags and cached sync record below.
        /// </summary>
        public static SyncOnline Instance {
            get {
                if (_instance == null)
                    _instance = new SyncOnline();

                return _instance;
            }
        }

        /// <summary>
        /// ShowCreateAccount activates whichever of these two is non-null instead of opening a
        /// second dialog.
        /// </summary>
        public FormCreateAccount FormCreateAccountInstance;
        public FormLogin FormLoginInstance;
        /// <summary>
        /// Set when Pull touches a task leaf of the list shown in the main form; FinishSync uses it
        /// to pick the notify icon and to reload the task view.
        /// </summary>
        private bool _updated;
        /// <summary>
        /// Set when lists are added, changed or removed; FinishSync then reloads the list window
        /// and the list menu.
        /// </summary>
        private bool _updated_todo_lists;
        /// <summary>
        /// Cached database sync record, cleared by SyncEnded and SaveInvitationCode so that the
        /// next GetSyncInfo call reads the stored key, pull time and invitation state again.
        /// </summary>
        private SyncInformation _sync_information;
        private bool _synchronizing;
        /// <summary>
        /// When set, ShowErrors returns silently for connection errors and cancelled invitations
        /// instead of showing a box.
        /// </summary>
        private bool _threaded;
        private Form _frm_owner;
        /// <summary>
        /// Server message held between QueueMessage and ShowMessage; ShowMessage clears it after
        /// one attempt to show it.
        /// </summary>
        private SyncMessage _queued_message;
        /// <summary>
        /// When set, Sync posts every unsynced list before the combined pull.
        /// </summary>
        private bool _complete_sync;
        /// <summary>
        /// After a successful login or account creation, a true value makes the dialog call Sync
        /// directly and then clear this flag; otherwise FormMain starts its threaded sync.
        /// </summary>
        private bool _avoid_threaded_sync;
        /// <summary>
        /// Base address; each request path is appended to it as given.
        /// </summary>
        private string _url = "http://sync-server.example";
        /// <summary>
        /// Sent as the user name of the Basic Authorization header; filled by the Authenticate
        /// overloads.
        /// </summary>
        private string _api_key = "";
        /// <summary>
        /// Turned off by SkipAuthentication for one unauthenticated request and back on by
        /// ResumeAuthentication.
        /// </summary>
        private bool _authenticate_requests = true;
        /// <summary>
        /// Makes ShowErrors suppress repeated proxy warnings and the first errors of a run; the
        /// invitation methods clear it so their errors are always reported.
        /// </summary>
        private bool isAutomatic;
        /// <summary>
        /// Lets the proxy warning appear once per streak of connection errors in automatic runs;
        /// any reply without a connection error re-arms it.
        /// </summary>
        private bool invalidProxySettingsMessageShown;
        /// <summary>
        /// Static, so the count carries over from one automatic run to the next.
        /// </summary>
        private static int automaticErrorsSinceLastUserNotification;

        private SyncOnline()
            : base() {
        }

        private FordaModel Model { get; set; }

        public bool Synchronizing {
            get { return _synchronizing; }
        }

        public bool AvoidThreadedSync {
            get { return this._avoid_threaded_sync; }
            set { this._avoid_threaded_sync = value; }
        }

        /// <summary>
        /// Does nothing while a run is in progress. The parameters are stored in fields that
        /// ShowErrors, ShowMessage and Pull read later. Without an account the run is not finished
        /// here: _synchronizing stays set until a dialog outcome calls SyncEnded or starts a new
        /// run.
        /// </summary>
        public void Sync(Form frmOwner, FordaModel model, bool threaded = false, bool completeSync = false, bool isAutomatic = false) {
            if (!_synchronizing) {
                _frm_owner = frmOwner;
                _synchronizing = true;
                _threaded = threaded;
                _complete_sync = completeSync;
                this.Model = model;
                this.isAutomatic = isAutomatic;

                if (HasSyncAccount()) {
                    // Loads the stored key into _api_key; it must run before any authenticated
                    // request below.
                    Authenticate();

                    // Posting the unsynced lists first stores their server ids, so the push built
                    // by Pull can carry them.
                    if (_complete_sync) {
                        SyncAllTodoLists();
                    }

                    // Pull ends with FinishSync, which calls SyncEnded, so the run is closed there
                    // even when the reply is an error.
                    Pull();
                } else {
                    ShowCreateAccount(frmOwner);
                }
            }
        }

        /// <summary>
        /// Posts each unsynced list on its own. An error reply is shown and skipped, but the loop
        /// goes on; a limit reply stops the loop, and the dialog with the returned address opens
        /// only after the loop, so lists posted before the limit keep their stored server ids.
        /// </summary>
        public void SyncAllTodoLists() {
            List<TodoList> allTodoLists = Database.Instance.getAllTodoLists_NotSynced();
            bool errorLimitReached = false;
            string errorLimitReachedURL = null;
            XmlDocument response;

            foreach (TodoList todoList in allTodoLists) {
                // The database query already returns unsynced lists; this check also skips any
                // list whose Synchronized flag is set.
                if (!todoList.Synchronized) {
                    response = this.SendXmlRequest("/todo_lists", "POST", GetTodoListXmlString(todoList));

                    // Checked before ShowErrors, so a limit reply is never passed to ShowErrors
                    // and ends the loop at once.
                    if (TodoListsLimitReached(response)) {
                        errorLimitReached = true;
                        errorLimitReachedURL = TodoListsAddonUrl(response);
                        break;
                    }

                    if (!ShowErrors(response)) {
                        this._updated_todo_lists = true;
                        // Links the posted local list to the id the server assigned to it.
                        SaveMasterId(response);
                    }
                }
            }

            if (errorLimitReached && errorLimitReachedURL != null) {
                FormTodoListsLimit form = new FormTodoListsLimit(errorLimitReachedURL);
                form.ShowDialog(this._frm_owner);
            }
        }

        /// <summary>
        /// Opens the modal account dialog unless one of the two account dialogs is already open, in
        /// which case that one is brought forward. OK means an account now exists, No switches to
        /// the login dialog, which can switch back, and any other result ends the run. Each switch
        /// opens the next dialog while the previous one is still inside its using block.
        /// </summary>
        public void ShowCreateAccount(Form frmOwner) {
            if (this.FormCreateAccountInstance != null) {
                this.FormCreateAccountInstance.Activate();
                return;
            }

            if (this.FormLoginInstance != null) {
                this.FormLoginInstance.Activate();
                return;
            }

            using (FormCreateAccount formCreateAccount = new FormCreateAccount()) {
                // Stored before ShowDialog so that a call made while the dialog is open activates
                // it instead of opening another.
                this.FormCreateAccountInstance = formCreateAccount;

                DialogResult formResult = formCreateAccount.ShowDialog(frmOwner);
                switch (formResult) {
                    case DialogResult.OK:
                        // SyncEnded must come first: it clears _synchronizing and the cached sync
                        // record, otherwise the nested Sync call below would return at once and
                        // would read the old, account-less record.
                        SyncEnded();
                        SyncEnabled();
                        // Shows the message that CreateAccount queued from the server reply while
                        // the dialog was open.
                        ShowMessage();

                        // Set after SyncEnded cleared it; Sync does not reset it, so a run started
                        // on this instance reloads the list views in FinishSync.
                        this._updated_todo_lists = true;
                        if (this._avoid_threaded_sync) {
                            // Runs with the defaults: not threaded, not a complete sync and not
                            // automatic, so errors of this run are shown.
                            this.Sync(frmOwner, this.Model);
                            this._avoid_threaded_sync = false;
                        } else {
                            FormMain.Instance.startThreadedSync();
                        }
                        break;
                    case DialogResult.No:
                        ShowLogin(frmOwner);
                        break;
                    default:
                        SyncEnded();
                        break;
                }
            }
        }

        /// <summary>
        /// Same outcome handling as ShowCreateAccount, with No switching to the account dialog; it
        /// does not check for a dialog that is already open.
        /// </summary>
        public void ShowLogin(Form frmOwner) {
            using (FormLogin formLogin = new FormLogin()) {
                this.FormLoginInstance = formLogin;

                DialogResult formResult = formLogin.ShowDialog(frmOwner);
                switch (formResult) {
                    case DialogResult.OK:
                        SyncEnded();
                        SyncEnabled();
                        ShowMessage();

                        _updated_todo_lists = true;
                        if (this._avoid_threaded_sync) {
                            this.Sync(frmOwner, this.Model);
                            this._avoid_threaded_sync = false;
                        } else {
                            FormMain.Instance.startThreadedSync();
                        }
                        break;
                    case DialogResult.No:
                        ShowCreateAccount(frmOwner);
                        break;
                    default:
                        SyncEnded();
                        break;
                }
            }
        }

        /// <summary>
        /// Posts the current list together with the owner data without an Authorization header. On
        /// success it stores the list's server id, the new key and any message, then posts the
        /// remaining unsynced lists. The key is stored before SyncAllTodoLists, so those posts
        /// already carry it. Returns false after ShowErrors has handled the failed reply.
        /// </summary>
        public bool CreateAccount(string name, string email, string password) {
            XmlDocument response = SendUnauthenticatedRequest("/todo_lists", "POST", GetAccountXmlString(name, email, password));

            if (!ShowErrors(response)) {
                SaveMasterId(response);
                Authenticate(response);
                QueueMessage(response);
                SyncAllTodoLists();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears isAutomatic so that errors are shown, loads the stored key and fetches the
        /// invitations. Each invitation element becomes a RemoteInvitation whose lists are looked
        /// up locally by server id; on an error reply an empty list is returned.
        /// </summary>
        public List<RemoteInvitation> GetInvitations() {
            this.isAutomatic = false;
            this.Authenticate();
            XmlDocument response = SendXmlRequest("/invitations", "GET", null);
            List<RemoteInvitation> invitations = new List<RemoteInvitation>();

            if (!ShowErrors(response)) {
                foreach (XmlNode tag in response.SelectNodes("//invitation")) {
                    string email = tag.SelectSingleNode("email").InnerText;
                    string code = tag.SelectSingleNode("code").InnerText;
                    // Only the exact state text "accepted" counts as accepted; any other state is
                    // treated as pending.
                    bool accepted = tag.SelectSingleNode("state").InnerText == "accepted";
                    List<TodoList> todoLists = new List<TodoList>();
                    foreach (XmlNode todoXml in tag.SelectNodes("todo-lists/todo-list")) {
                        int todoListMasterId = Convert.ToInt32(todoXml.SelectSingleNode("id").InnerText);
                        TodoList todoList = Database.Instance.findTodoListByMasterId(todoListMasterId);
                        todoLists.Add(todoList);
                    }
                    invitations.Add(new RemoteInvitation(email, todoLists, code, accepted));
                }

            }

            return invitations;
        }

        /// <summary>
        /// Uses the key already in _api_key without reloading it. A limit reply opens the dialog
        /// with the returned address and returns false; otherwise the result is true when
        /// ShowErrors finds no problem.
        /// </summary>
        public bool Invite(Form frmOwner, string email, List<TodoList> todoLists) {
            this.isAutomatic = false;
            XmlDocument response = SendXmlRequest("/invitations", "POST", GetInvitationXmlString(email, todoLists));
            if (InvitationsLimitReached(response)) {
                string errorLimitReachedURL = InvitationsAddonUrl(response);
                FormInvitationsLimit form = new FormInvitationsLimit(errorLimitReachedURL);
                form.ShowDialog(frmOwner);
                return false;
            }

            return !ShowErrors(response);
        }

        public bool RemoveInvitation(string code) {
            this.isAutomatic = false;
            // The code is placed into the request path as given.
            XmlDocument response = SendXmlRequest(string.Format("/invitations/{0}", code), "DELETE", null);

            return !ShowErrors(response);
        }

        /// <summary>
        /// Returns true when the caller may go on with accepting. If the current list holds user
        /// tasks, the dialog decides: Yes keeps them, No removes all tasks first, and any other
        /// result cancels with false. Without user tasks the tasks are removed straight away.
        /// </summary>
        public bool AcceptInvitationCheck(Form frmOwner) {
            bool hasUserTasks = Database.Instance.hasUserTasks(FormMain.Instance.CurrentTodoListId);
            if (hasUserTasks) {
                using (FormConfirmSync form = new FormConfirmSync()) {
                    switch (form.ShowDialog(frmOwner)) {
                        case DialogResult.Yes:
                            return true;
                        case DialogResult.No:
                            this.Model.removeAllTasks(true);
                            return true;
                        default:
                            return false;
                    }
                }
            } else {
                this.Model.removeAllTasks(true);
                return true;
            }
        }

        /// <summary>
        /// Sent without an Authorization header. On success the lists in the reply are stored, one
        /// empty local list is dropped, the invitation code and the key from the reply are saved,
        /// and any message is queued for the next ShowMessage.
        /// </summary>
        public bool AcceptInvitation(string code) {
            XmlDocument response = SendUnauthenticatedRequest(string.Format("/invitations/{0}/accept", code), "POST", null);

            if (!ShowErrors(response)) {
                FormMain.Instance.hideShareOption();
                SaveSyncedTodoLists(response);
                RemoveEmptyTodoList();
                // SaveInvitationCode also clears the cached sync record, so IsInvited and
                // Authenticate read the new state.
                SaveInvitationCode(code);
                Authenticate(response);
                QueueMessage(response);

                return true;
            }

            return false;
        }

        /// <summary>
        /// The reply must contain a single-access-token element; without it SelectSingleNode
        /// returns null and reading InnerText throws. The key is kept in the field and saved in the
        /// database for later runs.
        /// </summary>
        public void Authenticate(XmlDocument response) {
            _api_key = response.SelectSingleNode("//single-access-token").InnerText;
            Database.Instance.updateSyncLogin(_api_key);
        }

        /// <summary>
        /// Logs in without an Authorization header. On success the server's lists are stored first,
        /// one empty local list is removed, the key and message are saved, and then the unsynced
        /// local lists are posted with the new key.
        /// </summary>
        public bool Authenticate(string username, string password) {
            XmlDocument response = SendUnauthenticatedRequest("/user_session/authenticate", "POST", GetAuthenticateXmlString(username, password));

            if (!ShowErrors(response)) {
                SaveSyncedTodoLists(response);
                RemoveEmptyTodoList();
                Authenticate(response);
                QueueMessage(response);
                SyncAllTodoLists();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks the database to remove one empty list; only when it did are the leaves hidden and
        /// the main form's current-list pointer reloaded.
        /// </summary>
        private void RemoveEmptyTodoList() {
            bool removed = Database.Instance.removeOneEmptyTodoList();
            if (removed) {
                this.Model.HideAllLeaves();
                FormMain.Instance.reloadCurrentTodoListPointer();
            }
        }

        /// <summary>
        /// Reads the key from the cached record, so after a login the cache must have been cleared
        /// for the new key to be used.
        /// </summary>
        public void Authenticate() {
            this._api_key = this.GetSyncInfo().api_key;
        }

        /// <summary>
        /// These three checks read the cached record and may be stale until SyncEnded or
        /// SaveInvitationCode clears it.
        /// </summary>
        public bool IsSynchronized() {
            return GetSyncInfo().HasMasterId();
        }

        public bool HasSyncAccount() {
            return GetSyncInfo().HasAccount;
        }

        public bool IsInvited() {
            return GetSyncInfo().Invited;
        }

        /// <summary>
        /// Sends all local changes in one request, together with the last pull time, and applies
        /// the reply. For each list it stores the list, stores its tasks and updates the leaves of
        /// the shown list, matches pushed local ids to server ids, and removes deleted tasks.
        /// Afterwards removed lists are deleted and the new pull time is saved. FinishSync and
        /// ShowMessage run even on an error reply.
        /// </summary>
        public void Pull() {
            // The syncing icon stays until FinishSync sets the updated or default icon.
            FormMain.Instance.setSyncingNotifyIcon();

            List<TodoList> allTodoLists = Database.Instance.getAllTodoLists_Sync();
            XmlDocument response = SendXmlRequest("/syncs", "POST", GetPushXmlString(allTodoLists));

            if (!ShowErrors(response)) {
                XmlNodeList todoLists = response.SelectNodes("//todo-list");
                int remoteId;
                TodoList todoList;
                XmlNodeList tasks;
                Task task;
                List<int> remoteTodoListIds = new List<int>();

                foreach (XmlNode todoListNode in todoLists) {
                    // remoteId is reused for the list id here and for task ids below.
                    remoteId = Convert.ToInt32(todoListNode.SelectSingleNode("id").InnerText);
                    remoteTodoListIds.Add(remoteId);
                    // Creates or updates the local list from the node; its Changed flag decides
                    // whether the list views reload.
                    todoList = Database.Instance.todoListFromSync(remoteId, todoListNode);

                    if (todoList.Changed) {
                        _updated_todo_lists = true;
                    }

                    tasks = todoListNode.SelectNodes("tasks/task");
                    foreach (XmlNode taskNode in tasks) {
                        remoteId = Convert.ToInt32(taskNode.SelectSingleNode("id").InnerText);
                        task = Database.Instance.taskFromSync(todoList.id, remoteId, taskNode);

                        // Only tasks of the list shown in the main form touch leaves; tasks of
                        // other lists are updated in the database only.
                        if (todoList.id == FormMain.Instance.CurrentTodoListId) {
                            FormTaskLeaf taskLeaf = Model.findTaskLeaf(task.id);

                            if (taskLeaf != null) {
                                // A done task is marked done on its leaf and the other tasks
                                // refresh their leaf; either way _updated is set, even when
                                // nothing visible changed.
                                if (task.Done) {
                                    taskLeaf.markDone(false);
                                } else {
                                    taskLeaf.UpdateTask(task);
                                }

                                _updated = true;
                            } else {
                                // A done task with no leaf gets none; only open tasks get a new
                                // leaf.
                                if (!task.Done) {
                                    Model.CreateTaskLeaf(task, true);
                                    _updated = true;
                                }
                            }
                        }
                    }

                    // Each entry is a two-item list of strings, server id then local id; a pushed
                    // task with local id 7 that the server stored as 42 gives ["42", "7"].
                    ArrayList matchedTasks = new ArrayList();
                    foreach (XmlNode syncedTaskNode in todoListNode.SelectNodes("pushed-tasks/pushed-task")) {
                        ArrayList syncedTask = new ArrayList();

                        syncedTask.Add(syncedTaskNode.SelectSingleNode("id").InnerText);
                        syncedTask.Add(syncedTaskNode.SelectSingleNode("local-id").InnerText);

                        matchedTasks.Add(syncedTask);
                    }

                    // The local clock, not a server time, is stored as the sync time of the
                    // matched tasks.
                    DateTime syncDate = System.DateTime.Now;
                    Database.Instance.matchIdsFromSync(syncDate, todoList.id, matchedTasks);

                    // Tasks unknown locally are skipped. A task with a leaf is deleted through the
                    // leaf and sets _updated; one without a leaf is removed through the model and
                    // leaves _updated unchanged.
                    tasks = todoListNode.SelectNodes("removed-tasks/removed-task");
                    foreach (XmlNode taskNode in tasks) {
                        remoteId = Convert.ToInt32(taskNode.SelectSingleNode("record-id").InnerText);
                        task = Database.Instance.findTaskByMasterId(remoteId);

                        if (task != null) {
                            FormTaskLeaf taskLeaf = Model.findTaskLeaf(task.id);
                            if (taskLeaf != null) {
                                taskLeaf.delete(true);
                                _updated = true;
                            } else {
                                Model.removeTask(task.id, task.sort, task.Done, true);
                            }
                        }
                    }
                }

                // Searches the whole reply, so removed lists are found wherever they sit; unknown
                // ids are ignored.
                todoLists = response.SelectNodes("//removed-todo-list");
                foreach (XmlNode todoListNode in todoLists) {
                    remoteId = Convert.ToInt32(todoListNode.SelectSingleNode("record-id").InnerText);

                    todoList = Database.Instance.findTodoListByMasterId(remoteId);
                    if (todoList != null) {
                        Database.Instance.deleteTodoList(todoList, true, true);
                        _updated_todo_lists = true;
                    }
                }

                // If the number of todo lists though API differs, some must have been removed
                if(!Database.Instance.compareSyncedTodoListsIds(remoteTodoListIds)) {
                    this._updated_todo_lists = true;
                }

                // Save pull-at info on DB
                {
                    // A reply without errors must carry pull-at; the text is stored as given and,
                    // once SyncEnded clears the cache, GetPushXmlString sends it back as
                    // last-pull-at in the next run.
                    string pullAt = response.SelectSingleNode("//pull-at").InnerText;

                    Database.Instance.updateLastPullAt(pullAt);
                }
            }

            // Reached on error replies too, so the flags are reset and _synchronizing is cleared.
            FinishSync();
            // A message in the reply is shown even when the reply was an error.
            ShowMessage(response);
        }

        /// <summary>
        /// Applies the run's flags to the UI, then calls SyncEnded last because SyncEnded clears
        /// the very flags read here.
        /// </summary>
        private void FinishSync() {
            if (_updated_todo_lists) {
                if (FormToDoLists.Instance != null) {
                    FormToDoLists.Instance.ReloadTodoListsSilent();
                }
                FormMain.Instance.reloadTodoListsInMenu();
            }

            if (_updated) {
                FormMain.Instance.setUpdatedNotifyIcon();

                // Reload the UI to show the new tasks
                if (FormToDoLists.Instance != null) {
                    FormToDoLists.Instance.ReloadTasksSilent();
                }
            } else {
                FormMain.Instance.setDefaultNotifyIcon();
            }

            // If the sync left no lists at all, for example because the server removed the last
            // one, an example list is added.
            if (Database.Instance.getTodoListsCount() == 0) {
                this.Model.addExampleTodoList();
            }

            SyncEnded();
        }

        /// <summary>
        /// A queued message is shown only when it targets the running version, and is cleared
        /// either way so it appears at most once.
        /// </summary>
        private void ShowMessage() {
            if (_queued_message != null) {
                if (_queued_message.ForVersion(FormMain.Instance.ApplicationVersion)) {
                    FormMain.Instance.ShowSyncMessage(_frm_owner, _queued_message.Title, _queued_message.Text, _queued_message.ButtonText, _queued_message.Url);
                }
                this._queued_message = null;
            }
        }

        /// <summary>
        /// A message in this reply replaces any message queued earlier before it is shown.
        /// </summary>
        private void ShowMessage(XmlDocument response) {
            QueueMessage(response);
            ShowMessage();
        }

        /// <summary>
        /// Queues only when message-text is present; the other nodes may be missing, in which case
        /// null is passed to SyncMessage.
        /// </summary>
        private void QueueMessage(XmlDocument response) {
            if (response.SelectNodes("//message-text").Count > 0) {
                XmlNode messageTitle = response.SelectSingleNode("//message-title");
                XmlNode messageText = response.SelectSingleNode("//message-text");
                XmlNode messageButtonText = response.SelectSingleNode("//message-button-text");
                XmlNode messageUrl = response.SelectSingleNode("//message-url");
                XmlNode messageVersion = response.SelectSingleNode("//message-version");

                this._queued_message = new SyncMessage(messageTitle, messageText, messageButtonText, messageUrl, messageVersion);
            }
        }

        /// <summary>
        /// Resets the per-run state and drops the cached record so the next GetSyncInfo reads the
        /// database again. isAutomatic, the proxy warning flag and the static error counter are
        /// left as they are.
        /// </summary>
        private void SyncEnded() {
            _updated = false;
            _updated_todo_lists = false;
            _sync_information = null;
            _threaded = false;
            _synchronizing = false;
            _complete_sync = false;
        }

        /// <summary>
        /// Tells the settings window and the lists window, when open, that sync has been set up.
        /// </summary>
        private void SyncEnabled() {
            if (FormSettings.Instance != null) {
                FormSettings.Instance.syncEnabled();
            }

            if (FormToDoLists.Instance != null) {
                FormToDoLists.Instance.HideQuestionPanel();
            }
        }

        /// <summary>
        /// Returns the first task with the given server id, or null when none matches.
        /// </summary>
        private Task FindTaskByMasterId(int masterId, List<Task> tasks) {
            return tasks.Find(delegate(Task t) { return t.masterId == masterId; });
        }

        /// <summary>
        /// Reads the database once and caches the result until SyncEnded or SaveInvitationCode sets
        /// the field to null.
        /// </summary>
        private SyncInformation GetSyncInfo() {
            if (_sync_information == null) {
                _sync_information = Database.Instance.findSyncInformation();
            }

            return _sync_information;
        }

        private void SaveSyncedTodoLists(XmlDocument response) {
            int remoteId;

            foreach (XmlNode tag in response.SelectNodes("//todo-list")) {
                remoteId = Convert.ToInt32(tag.SelectSingleNode("id").InnerText);
                Database.Instance.todoListFromSync(remoteId, tag);
            }
        }

        /// <summary>
        /// Takes the first id and the first local-id in document order, so the reply must hold a
        /// single list; &lt;id&gt;42&lt;/id&gt;&lt;local-id&gt;7&lt;/local-id&gt; calls
        /// updateMasterId("7", "42") with both values as strings.
        /// </summary>
        private void SaveMasterId(XmlDocument response) {
            string id = response.SelectSingleNode("//id").InnerText;
            string localId = response.SelectSingleNode("//local-id").InnerText;

            Database.Instance.updateMasterId(localId, id);
        }

        /// <summary>
        /// The cache is cleared so IsInvited sees the stored code.
        /// </summary>
        private void SaveInvitationCode(string code) {
            Database.Instance.updateInviteCode(code);
            _sync_information = null;
        }

        /// <summary>
        /// True when the element is present anywhere in the reply, whatever its content.
        /// </summary>
        private bool InvitationsLimitReached(XmlDocument response) {
            if (response.SelectNodes("//invitations-limit-reached").Count > 0) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only called after InvitationsLimitReached returned true; the element is read without a
        /// null check.
        /// </summary>
        private string InvitationsAddonUrl(XmlDocument response) {
            return response.SelectSingleNode("//invitations-addon-url").InnerText;
        }

        /// <summary>
        /// True when the element is present anywhere in the reply, whatever its content.
        /// </summary>
        private bool TodoListsLimitReached(XmlDocument response) {
            if (response.SelectNodes("//todo-lists-limit-reached").Count > 0) {
                return true;
            }

            return false;
        }

        private string TodoListsAddonUrl(XmlDocument response) {
            return response.SelectSingleNode("//todo-lists-addon-url").InnerText;
        }

        /// <summary>
        /// Returns true when the reply must be treated as a failure and decides whether a box is
        /// shown. The checks run in this order, and the first one that returns wins; a reply with
        /// none of these elements returns false.
        /// </summary>
        private bool ShowErrors(XmlDocument response) {
            if (response.SelectNodes("//connection-error").Count > 0) {
                // With a custom proxy, the warning appears each time in manual runs but only once
                // per streak of connection errors in automatic runs. Once it has been shown, a
                // threaded run returns silently; otherwise the reply falls through to the generic
                // error check, which still finds the error element of the connection-error reply.
                if (My.Settings.Proxy.UseCustomProxy) {
                    if (!this.invalidProxySettingsMessageShown || !this.isAutomatic) {
                        this.invalidProxySettingsMessageShown = true;
                        MessageBox.Show("The Proxy settings set in Options are probably incorrect. Please correct them and try again."+Environment.NewLine+Environment.NewLine+ "Use Settings, then go to the Proxy tab.", "Synchronization", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }
                }

                if (_threaded) {
                    return true;
                }
            } else {
                this.invalidProxySettingsMessageShown = false;
            }

            if (response.SelectNodes("//invalid-login").Count > 0) {
                MessageBox.Show("Invalid login.", "Synchronization", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return true;
            }

            if (response.SelectNodes("//not-the-owner").Count > 0) {
                MessageBox.Show("You are not the owner of this to-do list.", "Share To-Do List", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return true;
            }

            // A cancelled invitation is silent in threaded runs; otherwise it falls through, and
            // without an error element the method returns false.
            if (response.SelectNodes("//invitation-cancelled").Count > 0) {
                if (this._threaded) {
                    return true;
                }
            }

            if (response.SelectNodes("//error").Count > 0) {
                // In automatic runs the counter goes up per error reply; counts 1 to 4 return true
                // without a box, and at 5 the box is shown.
                if (this.isAutomatic) {
                    automaticErrorsSinceLastUserNotification++;

                    if (automaticErrorsSinceLastUserNotification < AutomaticErrorsSuspendedLimit) {
                        return true;
                    }
                }

                // All error texts are joined, one per line, into a single box.
                StringBuilder errorString = new StringBuilder();
                foreach (XmlNode tag in response.SelectNodes("//error")) {
                    errorString.AppendLine(tag.InnerText);
                }

                // Reset on every shown box, manual runs included, so the silent streak starts
                // again.
                automaticErrorsSinceLastUserNotification = 0;
                MessageBox.Show(errorString.ToString(), "Synchronization", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Turns off the Authorization header for this one request and turns it back on after
        /// SendXmlRequest returns.
        /// </summary>
        public XmlDocument SendUnauthenticatedRequest(string requestString, string method, string requestXml) {
            this.SkipAuthentication();
            XmlDocument response = this.SendXmlRequest(requestString, method, requestXml);
            this.ResumeAuthentication();

            return response;
        }

        /// <summary>
        /// Builds the request with the proxy chosen by the transaction and the Basic Authorization
        /// header, writes the body, and parses the reply into the returned document. A
        /// whitespace-only reply leaves the document empty, and ShowErrors finds no error in it.
        /// The loop repeats the whole request while the transaction's RetryOnce is true, and each
        /// LoadXml replaces the document loaded on an earlier pass.
        /// </summary>
        public XmlDocument SendXmlRequest(string requestPath, string method, string requestString) {
            XmlDocument xmlResponse = new XmlDocument();
            // Without a multiline option this matches only a body that is empty or all whitespace.
            Regex emptyLineRegex = new Regex("^\\s*$");
            HttpWebRequest request = null;
            WebResponse response = null;
            bool requestError = false;

            // The transaction gets the automatic flag and the main form and is disposed after the
            // last attempt.
            using (ProxyTransaction transaction = new ProxyTransaction(this.isAutomatic, FormMain.Instance)) {
                do {
                    try {
                        // A new request object is created on each pass of the retry loop.
                        request = (HttpWebRequest)WebRequest.Create(this._url + requestPath);

                        request.Proxy = transaction.GetProxy(request.RequestUri);
                        request.Method = method;
                        request.ContentType = "application/xml";
                        request.Accept = "application/xml";
                        if (this.RequestShouldAuthenticate()) {
                            // Basic scheme with the key as user name and X after the colon; key
                            // "abc" gives "abc:X", whose ASCII bytes encode to "YWJjOlg=".
                            string authenticationString = this._api_key + ":X";
                            string encodedToken = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(authenticationString));
                            request.Headers.Add("Authorization", "Basic " + encodedToken);
                        }
                        // requestError is set only when writing the body fails, and it selects the
                        // connection-error reply below; requests without a body never set it.
                        if (requestString != null) {
                            try {
                                requestError = false;
                                using (StreamWriter writer = new StreamWriter(request.GetRequestStream())) {
                                    writer.WriteLine(requestString);
                                }
                            } catch {
                                requestError = true;
                                throw;
                            }
                        }

                        response = request.GetResponse();

                        if (response != null) {
                            using (StreamReader responseStream = new StreamReader(response.GetResponseStream())) {
                                string rawResponse = responseStream.ReadToEnd();
                                try {
                                    // A body that is not well-formed XML becomes an error document
                                    // holding the escaped exception text, so ShowErrors reports
                                    // it.
                                    if (!emptyLineRegex.IsMatch(rawResponse)) {
                                        xmlResponse.LoadXml(rawResponse);
                                        responseStream.Close();
                                    }
                                } catch (XmlException exception) {
                                    xmlResponse.LoadXml(String.Format("<errors><error>Failed to parse XML response from server (Message: {0})</error></errors>",
                                                                      SecurityElement.Escape(exception.ToString())));
                                }
                            }
                        }
                    } catch (WebException exception) {
                        // A true result means the transaction has handled the exception, and the
                        // document is left as it is.
                        if (!transaction.CatchWebException(exception)) {
                            // The check above will show the proxy-related error.
                            try {
                                // A failed body write produces a reply with connection-error,
                                // which ShowErrors handles specially. Any other web exception,
                                // such as an error status from GetResponse, puts the exception
                                // text into the error element unescaped; if that text breaks the
                                // markup, LoadXml throws and the catch loads a fixed message
                                // instead.
                                if (requestError) {
                                    xmlResponse.LoadXml(String.Format("<errors>" +
                                                                      "<connection-error type=\"boolean\">true</connection-error>" +
                                                                          "<error>There's been an error while connecting to the synchronization server. Please check your internet connection and firewall settings or try it again later.</error>" +
                                                                      "</errors>"));
                                } else {
                                    xmlResponse.LoadXml(String.Format("<errors><error>{0}</error></errors>", exception.ToString()));
                                }
                            } catch {
                                xmlResponse.LoadXml("<errors><error>There's been an error while connecting to the server. Please check your connection and allow the application on your firewall.</error></errors>");
                            }
                        }
                    }
                } while (transaction.RetryOnce);
            }

            return xmlResponse;
        }

        private bool RequestShouldAuthenticate() {
            return this._authenticate_requests;
        }

        /// <summary>
        /// SkipAuthentication and ResumeAuthentication only flip the flag that
        /// RequestShouldAuthenticate returns.
        /// </summary>
        private void SkipAuthentication() {
            this._authenticate_requests = false;
        }

        private void ResumeAuthentication() {
            this._authenticate_requests = true;
        }

        private string GetPushXmlString(List<TodoList> todoLists) {
            StringBuilder xmlString = new StringBuilder();

            xmlString.Append("<sync>");
            // The stored pull time is inserted as given, without escaping.
            xmlString.Append(String.Format("<last-pull-at type=\"datetime\">{0}</last-pull-at>", this.GetSyncInfo().lastPullAt));
            if (todoLists.Count > 0) {
                xmlString.Append("<todo-lists-attributes>");

                int todoListCounter = 0;
                List<Task> tasks;
                int taskCounter;
                foreach (TodoList todoList in todoLists) {
                    xmlString.Append("<todo-list-" + todoListCounter + ">");
                    // Written for every list, synced or not, with whatever masterId holds.
                    xmlString.Append(String.Format("<id type=\"integer\">{0}</id>", todoList.masterId));

                    if (todoList.deleted) {
                        xmlString.Append("<_destroy type=\"boolean\">true</_destroy>");
                    } else {
                        xmlString.Append(String.Format("<local-id type=\"integer\">{0}</local-id>", todoList.id));

                        if (todoList.ChangedSinceLastSync) {
                            xmlString.Append(String.Format("<name>{0}</name>", SecurityElement.Escape(todoList.name)));
                        }

                        tasks = Database.Instance.getAllTasks_Sync(todoList.id);

                        if (tasks.Count > 0) {
                            xmlString.Append("<tasks-attributes>");
                            taskCounter = 0;
                            foreach (Task task in tasks) {
                                xmlString.Append("<task-" + taskCounter + ">");

                                // A task sends its server id only once it has been synchronized;
                                // new tasks are identified by local-id alone.
                                if (task.Synchronized) {
                                    xmlString.Append(String.Format("<id type=\"integer\">{0}</id>", task.masterId));
                                }

                                if (task.deleted) {
                                    xmlString.Append("<_destroy type=\"boolean\">true</_destroy>");
                                } else {
                                    xmlString.Append(String.Format("<local-id type=\"integer\">{0}</local-id>", task.id));
                                    // Notes go through Database.XmlEscape, while list names and
                                    // account fields use SecurityElement.Escape.
                                    xmlString.Append(String.Format("<note>{0}</note>", Database.XmlEscape(task.note)));
                                    xmlString.Append(String.Format("<extended-note>{0}</extended-note>", Database.XmlEscape(task.extNote)));
                                    xmlString.Append(String.Format("<priority-number type=\"integer\">{0}</priority-number>", task.priority));
                                    xmlString.Append(String.Format("<done type=\"boolean\">{0}</done>", task.Done ? "true" : "false"));
                                    xmlString.Append(String.Format("<client-timestamp type=\"datetime\">{0}</client-timestamp>", task.DtUniversalString));
                                    // The reminder block is sent only for an active reminder,
                                    // converted to universal time.
                                    if (task.hasActiveReminder()) {
                                        xmlString.Append("<reminder-attributes>");
                                        xmlString.Append("<off type=\"boolean\">false</off>");
                                        xmlString.Append(String.Format("<date-time type=\"datetime\">{0}</date-time>", Database.Instance.DateTimeToStringUniversal(task.ReminderTime.ToUniversalTime())));
                                        xmlString.Append("</reminder-attributes>");
                                    }
                                }

                                xmlString.Append("</task-" + taskCounter + ">");
                                taskCounter++;
                            }
                            xmlString.Append("</tasks-attributes>");
                        }
                    }
                    xmlString.Append("</todo-list-" + todoListCounter + ">");

                    todoListCounter++;
                }

                xmlString.Append("</todo-lists-attributes>");
            }

            xmlString.Append("</sync>");

            return xmlString.ToString();
        }

        /// <summary>
        /// Describes the list shown in the main form plus the owner's details; the password is sent
        /// twice, as password and as confirmation, and the timezone is the machine's standard name.
        /// </summary>
        private string GetAccountXmlString(string name, string email, string password) {
            TodoList todoList = Database.Instance.findTodoList(FormMain.Instance.CurrentTodoListId);

            StringBuilder xmlString = new StringBuilder();

            xmlString.Append("<todo-list>");
            xmlString.Append(String.Format("<name>{0}</name>", SecurityElement.Escape(todoList.name)));
            xmlString.Append(String.Format("<local-id type=\"integer\">{0}</local-id>", todoList.id.ToString()));
            xmlString.Append("<owner-attributes>");
            xmlString.Append(String.Format("<name>{0}</name>", SecurityElement.Escape(name)));
            xmlString.Append(String.Format("<email>{0}</email>", SecurityElement.Escape(email)));
            xmlString.Append(String.Format("<password>{0}</password>", SecurityElement.Escape(password)));
            xmlString.Append(String.Format("<password-confirmation>{0}</password-confirmation>", SecurityElement.Escape(password)));
            xmlString.Append(String.Format("<timezone>{0}</timezone>", TimeZone.CurrentTimeZone.StandardName));
            xmlString.Append("</owner-attributes>");
            xmlString.Append("</todo-list>");

            return xmlString.ToString();
        }

        /// <summary>
        /// Body for posting one list in SyncAllTodoLists: its escaped name and local id.
        /// </summary>
        private string GetTodoListXmlString(TodoList todoList) {
            StringBuilder xmlString = new StringBuilder();

            xmlString.Append("<todo-list>");
            xmlString.Append(String.Format("<name>{0}</name>", SecurityElement.Escape(todoList.name)));
            xmlString.Append(String.Format("<local-id type=\"integer\">{0}</local-id>", todoList.id.ToString()));
            xmlString.Append("</todo-list>");

            return xmlString.ToString();
        }

        /// <summary>
        /// The invitation names the lists by server id, so the chosen lists must already have one.
        /// </summary>
        private string GetInvitationXmlString(string email, List<TodoList> todoLists) {
            StringBuilder xmlString = new StringBuilder();

            xmlString.Append("<invitation>");
            xmlString.Append(String.Format("<email>{0}</email>", SecurityElement.Escape(email)));
            xmlString.Append("<todo-list-ids type=\"array\">");

            foreach (TodoList list in todoLists) {
                xmlString.Append(String.Format("<todo-list-id type=\"integer\">{0}</todo-list-id>", list.masterId.ToString()));
            }

            xmlString.Append("</todo-list-ids>");
            xmlString.Append("</invitation>");

            return xmlString.ToString();
        }

        /// <summary>
        /// The user name is sent in the email element.
        /// </summary>
        private string GetAuthenticateXmlString(string username, string password) {
            StringBuilder xmlString = new StringBuilder();

            xmlString.Append("<user-session>");
            xmlString.Append(String.Format("<email>{0}</email>", SecurityElement.Escape(username)));
            xmlString.Append(String.Format("<password>{0}</password>", SecurityElement.Escape(password)));
            xmlString.Append("</user-session>");

            return xmlString.ToString();
        }
    }
}
