/*
 * Stores to-do lists, their tasks, task reminders and sync bookkeeping in one SQLite file, all
 * through a single shared connection held by a singleton. connect must run first: it creates and
 * initializes a missing file or runs the stepwise schema upgrades, and fetch and ExecuteQuery
 * refuse to run on a closed connection. Open tasks carry a sort position within their list
 * starting at 1, while done and deleted ones hold 0; getNewSort, adjustSort and the priority-mode
 * shifts open and close gaps in those positions. Deletes are soft by default (deleted = 1), so the
 * sync queries can still report them. Sync state is tracked through master_id and synced_at, with
 * synced_at compared against updated_at.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Collections.Generic;

namespace Tellenia.DeskList.Data
{
    /// <summary>
    /// Class that controls the SQLite Database that provides auto-save functionality
    /// </summary>
    sealed class Database
    {
        /// <summary>
        /// The one connection every method uses. recreateDatabase replaces it, so an object read
        /// earlier through Connection is closed afterwards.
        /// </summary>
        private SQLiteConnection handle;
        /// <summary>
        /// Created when the class is first used. The private constructor makes it the only object,
        /// and connect fills in its state.
        /// </summary>
        private static readonly Database instance = new Database();
        /// <summary>
        /// Rebuilt from databasePath in both connect and recreateDatabase, so the two keep the same
        /// format.
        /// </summary>
        private string connString;
        /// <summary>
        /// Replaced by connect's file argument. It holds only the file name; the directory is
        /// joined into databasePath.
        /// </summary>
        private string databaseFile = "tasks.db";
        /// <summary>
        /// Full path of the database file, empty until connect runs. createDbFile, the backup
        /// copies in the upgrade methods and recreateDatabase all act on this path.
        /// </summary>
        private string databasePath = "";
        /// <summary>
        /// removeOneEmptyTodoList compares the first list's name against this text. update_db_4
        /// writes the same words as a literal.
        /// </summary>
        public static string FIRST_TODO_LIST = "My First To-Do List";
        /// <summary>
        /// hasUserTasks treats a list whose only task has exactly this note as holding no user
        /// tasks.
        /// </summary>
        public static string EXAMPLE_TODO_NOTE = "Hi, I am your new auto-arranged sticky note. Click me to set up the Notes Click Action!";

        /// <summary>
        /// Private, so the static instance is the only object. No connection exists until connect
        /// is called.
        /// </summary>
        private Database()
        {
        }

        /// <summary>
        /// Returns the shared instance. The upgrade calls in connect go through it too, and it is
        /// the same object connect runs on.
        /// </summary>
        public static Database Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Exposes the live connection. It is null before connect and is swapped for a new object
        /// by recreateDatabase.
        /// </summary>
        public SQLiteConnection Connection
        {
            get
            {
                return handle;
            }
        }

        /// <summary>
        /// Picks the query shape in retrieveTasks and retrieveTodoLists. retrieveTasks handles
        /// LEAF, LIST, SYNC, SORT_CHECK and SORT_ALL, while retrieveTodoLists handles LIST,
        /// SORT_ALL, SYNC and NOT_SYNCED.
        /// </summary>
        public enum SelectTypes { LEAF, LIST, SORT_CHECK, SORT_ALL, SYNC, NOT_SYNCED };
        
        /// <summary>
        /// Open the database connection and initialize it if it's a new database
        /// </summary>
        /// <param name="file"></param>
        /// <param name="path"></param>
        public void connect(String file, String path)
        {
            // Every failure in here, including the closed-connection check at the end, is caught
            // below and only shown in a message box, so the caller returns normally either way.
            try
            {
                this.databaseFile = file;
                // Joins the directory and the file name with the platform separator; for example,
                // a directory D and the file tasks.db give D, then the separator, then tasks.db.
                this.databasePath = path + Path.DirectorySeparatorChar + databaseFile;
                // The existence check has to come before createDbFile makes the file, so this flag
                // remembers whether the schema still needs writing once the connection is open.
                bool firstTime = false;

                //If a database doesn't exist
                if (!File.Exists(databasePath))
                {
                    //Creates a new database file
                    createDbFile();
                    firstTime = true;
                } 
                
                // Version=3 selects the SQLite 3 file format in the System.Data.SQLite connection
                // string.
                connString = "Data Source=" + databasePath + ";Version=3";
                handle = new SQLiteConnection(connString);
                handle.Open();

                //Initialize database file
                if (firstTime)
                {
                    // Runs only after Open, since initializeDatabase's queries throw on a closed
                    // connection. A new file thus gets the full schema and a db_version row
                    // holding 4.
                    initializeDatabase();
                }

                int currentDbVersion = 0;
                try
                {
                    // A database from before version 2 has no db_version table, so this query
                    // throws and the catch below treats it as version 1.
                    string query = "SELECT version FROM db_version WHERE id = 1";
                    using SQLiteDataReader data = fetch(query);
                    while (data.Read())
                    {
                        // Only row id 1 is read; its version column holds the stored schema
                        // number.
                        currentDbVersion = Convert.ToInt32(data[0]);
                    }                
                }
                catch 
                { 
                    // Any exception here, not only a missing table, lands on version 1 and starts
                    // the full upgrade chain.
                    currentDbVersion = 1; 
                }


                //Check if the database can be upgraded
                if (currentDbVersion < FormMain.dbVersion)
                {
                    // Upgrades run in order from the stored version, since each step alters tables
                    // that the previous step created. A version-1 file goes through steps 2, 3 and
                    // 4; a version-3 file goes only through step 4.
                    if (currentDbVersion == 1)
                    {
                        //To database version 2
                        Instance.update_db_2();
                        //To database version 3
                        Instance.update_db_3();
                        //To database version 4
                        Instance.update_db_4();
                    }
                    else if (currentDbVersion == 2)
                    {
                        //To database version 3
                        Instance.update_db_3();
                        //To database version 4
                        Instance.update_db_4();
                    }
                    else if (currentDbVersion == 3)
                    {
                        //To database version 4
                        Instance.update_db_4();
                    }
                }
                
                
                //To see if the database is successfully initialized
                if (handle.State == System.Data.ConnectionState.Closed)
                {
                    // Checked last because recreateDatabase, called when an upgrade step fails,
                    // replaces the connection. This confirms that the connection left in place is
                    // open.
                    throw new Exception("Database connection couldn't be established.");
                }
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        /// <summary>
        /// Creates the database file (store data)
        /// </summary>
        public void createDbFile()
        {
            // Writes an empty SQLite file at databasePath; initializeDatabase adds the tables
            // later.
            SQLiteConnection.CreateFile(databasePath);
        }

        /// <summary>
        /// Close the database connection
        /// </summary>
        public void Close()
        {
            // Closes the shared connection. Any later fetch or ExecuteQuery throws until connect
            // runs again.
            handle.Close();
        }

        /// <summary>
        /// Correct task sort after clicking on something (note name, note extended or checkbox) on priority mode
        /// </summary>
        public void correctTaskOrder()
        {
            String query;
            int position = 0;

            // Runs only in priority mode. Each open task gets a fresh position 1, 2, 3… in query
            // order. The query has no list filter, so numbering runs across the open tasks of
            // every list together.
            if (My.Settings.Ini.Read("General", "queue").Equals("priority"))
            {

                // Orders by priority number descending, then by oldest updated_at. Example: open
                // tasks with priorities 3, 1 and 2 get positions 1, 3 and 2.
                query = "SELECT id FROM tasks WHERE done = 0 AND deleted = 0 ORDER BY priority DESC, updated_at";
                using SQLiteDataReader result = fetch(query);
                while (result.Read())
                {
                    position++;
                    query = "UPDATE tasks SET sort = " + position + " WHERE id = " + Convert.ToInt32(result[0]);
                    ExecuteQuery(query);
                }
            }

        }

        /// <summary>
        /// Database sort value from a task id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int getSort(int id)
        {

            using SQLiteDataReader data = fetch("SELECT sort FROM tasks WHERE id = " + id);
            // Stays 0 when no task has this id. A done or deleted task also reads 0, because those
            // rows store sort 0.
            int val = 0;

            while (data.Read())
            {
                val = Convert.ToInt32(data[0]);
            }


            return val;

        }

        /// <summary>
        /// Database max sort value
        /// </summary>
        /// <returns></returns>
        public int getMaxSort()
        {
            using SQLiteDataReader data = fetch("SELECT sort FROM tasks WHERE deleted = 0 ORDER BY sort DESC LIMIT 1");
            // Looks across every list, since the query has no list filter. Done tasks hold 0, so
            // the result is the highest open position, or 0 when there is none.
            int val = 0;

            while (data.Read())
            {
                val = Convert.ToInt32(data[0]);
            }

            return val;
        }




        /// <summary>
        /// Insert a new TodoList
        /// </summary>
        /// <param name="todoList"></param>
        /// <returns></returns>
        public TodoList insertTodoList(TodoList todoList)
        {
            // Placed one past the highest sort among non-deleted lists, or 1 when there are none.
            // The sort is fixed before the insert so the returned object carries it.
            todoList.sort = getNewTodoListSort();
            

            // The insert runs in its own transaction on the shared connection.
            using (var transaction = handle.BeginTransaction())
            {
                using (var command = new SQLiteCommand(handle))
                {
                    SQLiteParameter pName = new SQLiteParameter("@pName");
                    SQLiteParameter pDt = new SQLiteParameter("@pDt");
                    SQLiteParameter pUt = new SQLiteParameter("@pUt");
                    SQLiteParameter pSort = new SQLiteParameter("@pSort");
                    SQLiteParameter pSyncedAt = new SQLiteParameter("@pSyncedAt");
                    SQLiteParameter pMasterId = new SQLiteParameter("@pMasterId");

                    command.CommandText = "INSERT INTO todo_lists (name, created_at, updated_at, sort, synced_at, master_id) " + "VALUES(@pName, @pDt, @pUt, @pSort, @pSyncedAt, @pMasterId)";
                    command.Parameters.Add(pName);
                    command.Parameters["@pName"].Value = todoList.name;
                    command.Parameters.Add(pDt);
                    command.Parameters["@pDt"].Value = todoList.dt;
                    command.Parameters.Add(pUt);
                    command.Parameters["@pUt"].Value = todoList.ut;
                    command.Parameters.Add(pSort);
                    command.Parameters["@pSort"].Value = todoList.sort;
                    command.Parameters.Add(pSyncedAt);
                    command.Parameters["@pSyncedAt"].Value = todoList.syncedAt;
                    command.Parameters.Add(pMasterId);
                    // A masterId of 0 means the list has no server counterpart, so it is stored as
                    // NULL; the sync queries test for this with IS NULL and IS NOT NULL.
                    if (todoList.masterId == 0)
                    {
                        command.Parameters["@pMasterId"].Value = null;
                    }
                    else
                    {
                        command.Parameters["@pMasterId"].Value = todoList.masterId;
                    }

                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }

            using SQLiteDataReader data = fetch("SELECT last_insert_rowid() as id");
            // last_insert_rowid reports the row id of the latest insert on this connection. That
            // is the list just committed, since no other statement runs on the connection in
            // between.
            while (data.Read())
            {             
                todoList.id = Convert.ToInt32(data[0]);
            }         
            return todoList;         
        }

        /// <summary>
        /// Update a TodoList
        /// </summary>
        /// <param name="todoList"></param>
        /// <returns></returns>
        public TodoList updateTodoList(TodoList todoList)
        {
            using (var transaction = handle.BeginTransaction())
            {
                using (var command = new SQLiteCommand(handle))
                {
                    SQLiteParameter pName = new SQLiteParameter("@pName");                  
                    SQLiteParameter pUt = new SQLiteParameter("@pUt");                     
                    SQLiteParameter pSyncedAt = new SQLiteParameter("@pSyncedAt");
                    SQLiteParameter pMasterId = new SQLiteParameter("@pMasterId");

                    
                    String sql = "UPDATE todo_lists SET name = @pName, updated_at = @pUt";
                    if (todoList.syncedAt != null)
                    {
                        sql += ", synced_at = @pSyncedAt";
                    }
                    if (todoList.masterId != 0)
                    {
                        sql += ", master_id = @pMasterId";
                    }
                    // The id is appended to the SQL text, so the WHERE clause needs no parameter.
                    sql += " WHERE id = " + todoList.id;
                    
                    command.CommandText = sql;
                    command.Parameters.Add(pName);
                    command.Parameters["@pName"].Value = todoList.name;
                    command.Parameters.Add(pUt);
                    command.Parameters["@pUt"].Value = todoList.ut;

                    // Parameters are added only for the optional columns that appear in the SQL
                    // text, which keeps the two in step.
                    if (todoList.syncedAt != null)
                    {
                        command.Parameters.Add(pSyncedAt);
                        command.Parameters["@pSyncedAt"].Value = todoList.syncedAt;
                    }
                    if (todoList.masterId != 0)
                    {
                        command.Parameters.Add(pMasterId);
                        command.Parameters["@pMasterId"].Value = todoList.masterId;
                    }
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }

            return todoList;
        }

        /// <summary>
        /// Shorthand that keeps the last-list guard on.
        /// </summary>
        public void deleteTodoList(TodoList todoList, bool permanent)
        {
            deleteTodoList(todoList, permanent, false);
        }

        public void deleteTodoList(TodoList todoList, bool permanent, bool allowEmpty)
        {

            // With allowEmpty false, a lone remaining non-deleted list is left in place, and the
            // call returns with nothing changed and no signal to the caller.
            if (!allowEmpty && getTodoListsCount() == 1)
            {
                return;
            }

            // A soft delete marks the list and all its tasks deleted and zeroes their sort. The
            // rows stay, so the sync queries, which also read deleted rows, can report them.
            if (!permanent)
            {
                String dt = DateTimeToString(DateTime.Now);
                // Both updates share one timestamp, so the list and its tasks show the same
                // updated_at.
                String query = "UPDATE tasks SET deleted = 1, sort = 0, updated_at = '" + dt + "' WHERE todo_list_id = " + todoList.id;
                ExecuteQuery(query);

                query = "UPDATE todo_lists SET deleted = 1, sort = 0, updated_at = '" + dt + "' WHERE id = " + todoList.id;
                ExecuteQuery(query);
            }
            else
            {
                deleteTodoListPermanent(todoList);
            }


            // Closes the gap in list positions: with lists at 1, 2 and 3, deleting the one at 2
            // moves the list at 3 down to 2. Rows holding 0 are not above the deleted list's
            // position and stay put.
            adjustTodoListsSort(todoList.sort);
        }

        public int getTodoListsCount()
        {
            int todoListsCount = 0;

            // Counts only non-deleted lists, so soft-deleted ones do not count toward the
            // last-list guard.
            string sql = "SELECT COUNT(id) FROM todo_lists WHERE deleted = 0";
            using SQLiteDataReader data = fetch(sql);
            while (data.Read())
            {
                todoListsCount = Convert.ToInt32(data[0]);
            }

            return todoListsCount;
        }

        public void deleteTodoListPermanent(TodoList todoList)
        {
            // Reminders go first because they are found through the list's tasks. Once the tasks
            // are deleted, this subquery would match nothing.
            string sql = "DELETE FROM reminders WHERE task_id IN (SELECT id FROM tasks WHERE todo_list_id = " + todoList.id + ")";
            ExecuteQuery(sql);

            sql = "DELETE FROM tasks WHERE todo_list_id = " + todoList.id;
            ExecuteQuery(sql);

            // The list row is removed last, after everything that points at it. List positions are
            // not adjusted here; deleteTodoList and removeOneEmptyTodoList do that afterwards.
            sql = "DELETE FROM todo_lists WHERE id = " + todoList.id;
            ExecuteQuery(sql);
        }




        /// <summary>
        /// Insert a new task
        /// </summary>
        /// <param name="note"></param>
        /// <param name="extNote"></param>
        /// <param name="dt"></param>
        /// <param name="priority"></param>
        /// <param name="ut"></param>
        /// <returns></returns>
        public Task insertTask(int todoListId, String note, String extNote, String dt, int priority, String ut)
        {
            // New local tasks start with no sync date, no server id and not done.
            return insertTask(todoListId, note, extNote, dt, priority, ut, null, 0, false);
        }

        public Task insertTask(int todoListId, String note, String extNote, String dt, int priority, String ut, String st, int masterId, bool done)
        {
            // Computed before the insert because, in priority mode, getNewSort may shift other
            // open tasks up by one to make room. A done task gets 0 and shifts nothing.
            int sort = getNewSort(todoListId, priority, 0, done);

            using (var transaction = handle.BeginTransaction())
            {
                using (var command = new SQLiteCommand(handle))
                {
                    SQLiteParameter pTodoListId = new SQLiteParameter("@pTodoListId");
                    SQLiteParameter pNote = new SQLiteParameter("@pNote");
                    SQLiteParameter pPriority = new SQLiteParameter("@pPriority");
                    SQLiteParameter pExtNote = new SQLiteParameter("@pExtNote");
                    SQLiteParameter pDt = new SQLiteParameter("@pDt");
                    SQLiteParameter pUt = new SQLiteParameter("@pUt");
                    SQLiteParameter pSort = new SQLiteParameter("@pSort");
                    SQLiteParameter pSyncedAt = new SQLiteParameter("@pSyncedAt");
                    SQLiteParameter pMasterId = new SQLiteParameter("@pMasterId");
                    SQLiteParameter pDone = new SQLiteParameter("@pDone");

                    command.CommandText = "INSERT INTO tasks (todo_list_id, note, extended_note, priority, created_at, updated_at, sort, synced_at, master_id, done) " + "VALUES(@pTodoListId, @pNote, @pExtNote, @pPriority, @pDt, @pUt, @pSort, @pSyncedAt, @pMasterId, @pDone)";
                    command.Parameters.Add(pTodoListId);
                    command.Parameters["@pTodoListId"].Value = todoListId;
                    command.Parameters.Add(pNote);
                    command.Parameters["@pNote"].Value = note;
                    command.Parameters.Add(pPriority);
                    command.Parameters["@pPriority"].Value = priority;
                    command.Parameters.Add(pExtNote);
                    command.Parameters["@pExtNote"].Value = extNote;
                    command.Parameters.Add(pDt);
                    command.Parameters["@pDt"].Value = dt;
                    command.Parameters.Add(pUt);
                    command.Parameters["@pUt"].Value = ut;
                    command.Parameters.Add(pSort);
                    command.Parameters["@pSort"].Value = sort;
                    command.Parameters.Add(pSyncedAt);
                    command.Parameters["@pSyncedAt"].Value = st;
                    command.Parameters.Add(pDone);
                    // SQLite has no boolean column, so done is stored as 1 or 0.
                    command.Parameters["@pDone"].Value = done ? 1 : 0;
                    command.Parameters.Add(pMasterId);
                    // A masterId of 0 stands for no server id and is stored as NULL.
                    if (masterId == 0)
                    {
                        command.Parameters["@pMasterId"].Value = null;
                    }
                    else
                    {
                        command.Parameters["@pMasterId"].Value = masterId;
                    }

                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }

            using SQLiteDataReader data = fetch("SELECT last_insert_rowid() as id");
            int noteId = 0;
            // Reads the row id of the task just inserted on this connection.
            while (data.Read())
            {
                noteId = Convert.ToInt32(data[0]);
            }

            // The returned object is built from the arguments and the computed sort rather than
            // read back. It gets 0 in the position where retrieveTasks passes the done column;
            // taskFromSync sets Done on it afterwards.
            return new Task(noteId, note, extNote, dt, priority, 0, ut, sort, st, masterId);
        }

        /// <summary>
        /// Insert a reminder for a task
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="day"></param>
        /// <param name="month"></param>
        /// <param name="year"></param>
        /// <param name="hour"></param>
        /// <param name="min"></param>
        public void insertReminder(int taskId, int day, int month, int year, int hour, int min)
        {

            using SQLiteDataReader data = fetch("SELECT id FROM reminders WHERE task_id = " + taskId);
            // Zero means the task has no reminder yet. When there are several rows, the last one
            // read wins.
            int id = 0;
            if (data.HasRows)
            {
                while (data.Read())
                {
                    id = Convert.ToInt32(data[0]);
                }
            }

            using (var transaction = handle.BeginTransaction())
            {
                using (var command = new SQLiteCommand(handle))
                {
                    SQLiteParameter pTaskId = new SQLiteParameter("@pTaskId");
                    SQLiteParameter pDay = new SQLiteParameter("@pDay");
                    SQLiteParameter pMonth = new SQLiteParameter("@pMonth");
                    SQLiteParameter pYear = new SQLiteParameter("@pYear");
                    SQLiteParameter pHour = new SQLiteParameter("@pHour");
                    SQLiteParameter pMin = new SQLiteParameter("@pMin");

                    // An existing reminder is rewritten in place and switched back on with off =
                    // 0. Otherwise a new row is added, and its off column defaults to 0.
                    if (id > 0)
                    {
                        command.CommandText = "UPDATE reminders SET day = @pDay, month = @pMonth, year = @pYear, hour = @pHour, min = @pMin, off = 0 WHERE id = " + id;
                    }
                    else
                    {
                        command.CommandText = "INSERT INTO reminders (task_id, day, month, year, hour, min) " + "VALUES (@pTaskId, @pDay, @pMonth, @pYear, @pHour, @pMin)";
                        // task_id is bound only for the insert, since the update picks its row by
                        // id.
                        command.Parameters.Add(pTaskId);
                        command.Parameters["@pTaskId"].Value = taskId;
                    }

                    command.Parameters.Add(pDay);
                    command.Parameters["@pDay"].Value = day;
                    command.Parameters.Add(pMonth);
                    command.Parameters["@pMonth"].Value = month;
                    command.Parameters.Add(pYear);
                    command.Parameters["@pYear"].Value = year;
                    command.Parameters.Add(pHour);
                    command.Parameters["@pHour"].Value = hour;
                    command.Parameters.Add(pMin);
                    command.Parameters["@pMin"].Value = min;

                    command.ExecuteNonQuery();

                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Delete the reminder from a task
        /// </summary>
        /// <param name="taskId"></param>
        public void deleteReminder(int taskId)
        {
            // Removes every reminder row of the task, whether on or off.
            string sql = "DELETE FROM reminders WHERE task_id = " + taskId;
            ExecuteQuery(sql);
        }

        /// <summary>
        /// Update a task
        /// </summary>
        /// <param name="id"></param>
        /// <param name="note"></param>
        /// <param name="extNote"></param>
        /// <param name="priority"></param>
        /// <param name="ut"></param>
        /// <param name="sort"></param>
        /// <param name="currentPriority"></param>
        /// <returns></returns>
        public Task updateTask(int id, String note, String extNote, int priority, String ut, int sort, int currentPriority)
        {
            // Without a sync date or server id, updateTask leaves synced_at and master_id as
            // stored.
            return updateTask(id, note, extNote, priority, ut, sort, currentPriority, null, 0);
        }

        /// <summary>
        /// Update a task
        /// </summary>
        /// <param name="id"></param>
        /// <param name="note"></param>
        /// <param name="extNote"></param>
        /// <param name="priority"></param>
        /// <param name="ut"></param>
        /// <param name="sort"></param>
        /// <param name="currentPriority"></param>
        /// <param name="st"></param>
        /// <param name="masterId"></param>
        /// <returns>Task object</returns>
        public Task updateTask(int id, String note, String extNote, int priority, String ut, int sort, int currentPriority, String st, int masterId)
        {
            int newSort = 0;


            // A priority change in priority mode moves the task. First its old position is closed
            // by pulling later open tasks down one, then a new position is found with the task
            // itself left out. A sort of 0 marks a done or deleted task, which holds no position
            // and needs no closing. The shift stays within the task's list.
            if (My.Settings.Ini.Read("General", "queue").Equals("priority") && priority != currentPriority && sort > 0)
            {
                // Example in one list: open sorts 1 to 5, and the task at 3 changes priority. The
                // tasks at 4 and 5 become 3 and 4, then getNewSort finds the new place, leaving
                // the task's own row out of its maximum.
                String q = "UPDATE tasks SET sort = sort-1 WHERE done = 0 AND deleted = 0 AND sort > " + sort + " AND todo_list_id = " + getTodoListId(id);
                ExecuteQuery(q);
                // The task's list id is looked up again here; the shift above does not change it.
                newSort = getNewSort(getTodoListId(id), priority, id);
            }
            else
            {
                // When nothing moves, the caller's sort is written back as given.
                newSort = sort;
            }


            using (var transaction = handle.BeginTransaction())
            {
                using (var command = new SQLiteCommand(handle))
                {
                    SQLiteParameter pNote = new SQLiteParameter("@pNote");
                    SQLiteParameter pPriority = new SQLiteParameter("@pPriority");
                    SQLiteParameter pExtNote = new SQLiteParameter("@pExtNote");
                    SQLiteParameter pUt = new SQLiteParameter("@pUt");
                    SQLiteParameter pSort = new SQLiteParameter("@pSort");
                    SQLiteParameter pSyncedAt = new SQLiteParameter("@pSyncedAt");
                    SQLiteParameter pMasterId = new SQLiteParameter("@pMasterId");

                    
                    String sql = "UPDATE tasks SET note = @pNote, extended_note = @pExtNote, priority = @pPriority, updated_at = @pUt, sort = @pSort";
                    // Follows the same optional-column scheme as updateTodoList: a null st or a
                    // masterId of 0 leaves that column untouched.
                    if (st != null)
                    {
                        sql += ", synced_at = @pSyncedAt";
                    }
                    if (masterId != 0)
                    {
                        sql += ", master_id = @pMasterId";
                    }
                    sql = sql + " WHERE id = " + id;
                    
                    command.CommandText = sql;
                    command.Parameters.Add(pNote);
                    command.Parameters["@pNote"].Value = note;
                    command.Parameters.Add(pPriority);
                    command.Parameters["@pPriority"].Value = priority;
                    command.Parameters.Add(pExtNote);
                    command.Parameters["@pExtNote"].Value = extNote;
                    command.Parameters.Add(pUt);
                    command.Parameters["@pUt"].Value = ut;
                    command.Parameters.Add(pSort);
                    command.Parameters["@pSort"].Value = newSort;
                    
                    if (st != null)
                    {
                        command.Parameters.Add(pSyncedAt);
                        command.Parameters["@pSyncedAt"].Value = st;
                    }
                    if (masterId != 0)
                    {
                        command.Parameters.Add(pMasterId);
                        command.Parameters["@pMasterId"].Value = masterId;
                    }

                    command.ExecuteNonQuery();

                }
                transaction.Commit();
            }

            using SQLiteDataReader data = fetch("SELECT done FROM tasks WHERE id = " + id);
            int done = 0;
            // done is not an argument, so it is read back from the stored row to build the result.
            // It stays 0 if the id is missing.
            while (data.Read())
            {
                done = Convert.ToInt32(data[0]);
            }
            // The created time is passed as null since this method does not read it. The boolean
            // after newSort is true exactly when the priority changed.
            return new Task(id, note, extNote, null, priority, done, ut, newSort, priority != currentPriority, st, masterId);


        }

        /// <summary>
        /// Delete a task
        /// </summary>
        /// <param name="taskId"></param>
        public void deleteTask(int taskId, int sort, bool done, bool permanent)
        {
            // The list id is looked up before deleting, since a permanent delete removes the row
            // and a later lookup would return 0.
            int todoListId = todoListIdfromTaskId(taskId);

            if (!permanent)
            {
                String dt = DateTimeToString(DateTime.Now);
                // A soft delete zeroes sort just as finishing does, so the task drops out of the
                // open positions.
                String query = "UPDATE tasks SET deleted = 1, sort = 0, updated_at = '" + dt + "' WHERE id = " + taskId;
                ExecuteQuery(query);
            }
            else
            {
                deleteTaskPermanent(taskId);
            }



            // A done task already holds sort 0 and no open position, so only an open task leaves a
            // gap to close.
            if (!done)
            {
                // Moves down every row of the list that sits above the deleted position. Example:
                // deleting the open task at 2 out of 1 to 4 turns 3 and 4 into 2 and 3.
                adjustSort(todoListId, sort);
            }
        }

        public void deleteAllTasks(int todoListId)
        {
            // Soft-deletes every task of the list in one statement. Positions are not adjusted,
            // since the list keeps no open task to renumber.
            String dt = DateTimeToString(DateTime.Now);
            String query = "UPDATE tasks SET deleted = 1, sort = 0, updated_at = '" + dt + "' WHERE todo_list_id = " + todoListId;
            ExecuteQuery(query);
        }

        public void deleteAllTasksPermanent(int todoListId)
        {
            // Reminders go first, while the subquery can still find the tasks. The list row itself
            // is kept.
            string sql = "DELETE FROM reminders WHERE task_id IN (SELECT id FROM tasks WHERE todo_list_id = " + todoListId + ")";
            ExecuteQuery(sql);
            sql = "DELETE FROM tasks WHERE todo_list_id = " + todoListId;
            ExecuteQuery(sql);

        }

        /// <summary>
        /// Delete a task
        /// </summary>
        /// <param name="taskId"></param>
        private void deleteTaskPermanent(int taskId)
        {
            // Called from deleteTask after the list id has been read; deleteTask adjusts positions
            // afterwards.
            String q = "DELETE FROM tasks WHERE id = " + taskId;
            ExecuteQuery(q);
        }

        /// <summary>
        /// Set a task to finished
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="sort"></param>
        public void finishTask(int taskId, int sort, bool touch)
        {
            // The timestamp comes from FormMain.Instance and is written only when touch is true.
            string dt = FormMain.Instance.CurrentDateTimeString();

            String q;

            // With touch false, updated_at stays as stored, so the change does not make the task
            // look modified to the SYNC query, which compares synced_at with updated_at.
            if (touch)
            {
                q = "UPDATE tasks SET done = 1, sort = 0, updated_at = '" + dt + "' WHERE id = " + taskId;
            }
            else
            {
                q = "UPDATE tasks SET done = 1, sort = 0 WHERE id = " + taskId;
            }

            ExecuteQuery(q);


            // The finished task gave up its position, so later open tasks in the same list move
            // down by one. Example: finishing the task at 2 out of 1 to 4 turns 3 and 4 into 2 and
            // 3.
            adjustSort(todoListIdfromTaskId(taskId), sort);
        }

        private int todoListIdfromTaskId(int taskId)
        {
            // Returns 0 when no task has this id.
            int val = 0;

            String query = "SELECT todo_list_id FROM tasks WHERE id = " + taskId;
            using SQLiteDataReader result = fetch(query);
            while (result.Read())
            {
                val = Convert.ToInt32(result[0]);
            }

            return val;
        }

        /// <summary>
        /// Set a task to unfinished
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="priority"></param>
        /// <returns></returns>
        public int unfinishTask(int taskId, int priority, bool touch)
        {
            string dt = FormMain.Instance.CurrentDateTimeString();

            int sort = 0;
            // The task is still marked done here, so the priority-mode shift in getNewSort, which
            // touches only open tasks, moves other tasks and not this one. Passing taskId also
            // keeps its row out of the maximum.
            sort = getNewSort(getTodoListId(taskId), priority, taskId);

            String q;

            // touch decides whether updated_at changes, as in finishTask; taskFromSync passes
            // false.
            if (touch)
            {
                q = "UPDATE tasks SET done = 0, sort = " + sort + ", updated_at = '" + dt + "' WHERE id = " + taskId;
            }
            else
            {
                q = "UPDATE tasks SET done = 0, sort = " + sort + " WHERE id = " + taskId;
            }

            ExecuteQuery(q);

            // The new position is returned so the caller can update its own copy of the task.
            return sort;
        }

        public bool hasUserTasks(int todoListId)
        {            
            // Setting all three flags gives priority IN (1,2,3). The LIST shape includes done
            // tasks but not deleted ones.
            List<Task> tasks = getAllTasks_List(todoListId, true, true, true);
            // Zero tasks count as no user tasks, and a single task counts only if its note differs
            // from the example note. Example: a list holding only the example note returns false.
            if (tasks.Count > 1 || (tasks.Count == 1 && tasks[0].note != EXAMPLE_TODO_NOTE)) 
            {
                return true;
            }

            return false;
        }

        public bool removeOneEmptyTodoList()
        {
            // Lists come back ordered by sort, so index 0 is the list at the lowest position.
            List<TodoList> todoLists = getAllTodoLists();
            // Acts only on the first list, and only while it keeps the default name and holds
            // nothing but the example note. It is then removed permanently, along with its tasks
            // and reminders.
            if (todoLists[0].name == FIRST_TODO_LIST && !hasUserTasks(todoLists[0].id))
            {
                deleteTodoListPermanent(todoLists[0]);
               
                // Lists above the removed one move down a position. The return value tells whether
                // a list was removed.
                adjustTodoListsSort(todoLists[0].sort);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Get all tasks
        /// </summary>
        /// <returns></returns>
        public List<Task> getAllTasks()
        {
            // A list id of 0 adds no list filter, so open tasks of every list are returned,
            // ordered by sort.
            return getAllTasks(0);
        }

        /// <summary>
        /// Get all tasks from a todo list
        /// </summary>
        /// <param name="todoListId"></param>
        /// <returns></returns>
        public List<Task> getAllTasks(int todoListId)
        {
            // LEAF returns open tasks (neither done nor deleted) with their active reminders,
            // ascending by sort.
            return retrieveTasks(SelectTypes.LEAF, todoListId, null);
        }

        /// <summary>
        /// Get all tasks of a specific priority
        /// </summary>
        /// <param name="hp"></param>
        /// <param name="mp"></param>
        /// <param name="lp"></param>
        /// <returns></returns>
        public List<Task> getAllTasks_List(bool hp, bool mp, bool lp)
        {
            // A list id of 0 means no list filter.
            return getAllTasks_List(0, hp, mp, lp);
        }

        /// <summary>
        /// Get all tasks from a todo list of a specific priority
        /// </summary>
        /// <param name="todoListId"></param>
        /// <param name="hp"></param>
        /// <param name="mp"></param>
        /// <param name="lp"></param>
        /// <returns></returns>
        public List<Task> getAllTasks_List(int todoListId, bool hp, bool mp, bool lp)
        {
            // Builds the IN list from the flags. hp alone gives "1", mp with lp gives "2,3", and
            // all three give "1,2,3".
            string p = "";

            if (hp) { p += "1"; }
            if (mp) { if (p.Length > 0) { p += ","; } p += "2"; }
            if (lp) { if (p.Length > 0) { p += ","; } p += "3"; }

            string w = String.Format("priority IN ({0})", p);

            // LIST keeps done tasks and orders them after the open ones.
            return retrieveTasks(SelectTypes.LIST, todoListId, w);
        }

        /// <summary>
        /// Get tasks to sync from a todo list
        /// </summary>
        /// <param name="todoListId"></param>
        /// <returns></returns>
        public List<Task> getAllTasks_Sync(int todoListId)
        {
            // SYNC returns tasks that were never synced or have changed since their last sync.
            // Deleted ones are included so deletions can be sent.
            return retrieveTasks(SelectTypes.SYNC, todoListId, null);
        }

        /// <summary>
        /// Get all todo lists (order by  sort)
        /// </summary>
        /// <returns></returns>
        public List<TodoList> getAllTodoLists()
        {
            // Returns non-deleted lists, lowest sort first.
            return retrieveTodoLists(SelectTypes.LIST, null);
        }

        /// <summary>
        /// Get todo lists to sync
        /// </summary>
        /// <returns></returns>
        public List<TodoList> getAllTodoLists_Sync()
        {
            // Returns lists that have a server id, deleted ones included.
            return retrieveTodoLists(SelectTypes.SYNC, null);
        }

        public List<TodoList> getAllTodoLists_Invite()
        {
            // Same as the sync set, but deleted lists are left out.
            return retrieveTodoLists(SelectTypes.SYNC, "deleted = 0");            
        }

        /// <summary>
        /// Get all todo lists that were not synced yet
        /// </summary>
        /// <returns></returns>
        public List<TodoList> getAllTodoLists_NotSynced()
        {
            // Returns lists with no server id, deleted ones included.
            return retrieveTodoLists(SelectTypes.NOT_SYNCED, null);
        }


        /// <summary>
        /// Get Sync informations
        /// </summary>
        /// <returns></returns>
        public SyncInformation findSyncInformation()
        {
            // If the row is missing, the default object is returned unchanged.
            SyncInformation info = new SyncInformation();

            string sql = "SELECT master_id, last_pull_at, api_key, invite_code FROM sync_information WHERE id = 1";
            using SQLiteDataReader data = fetch(sql);
            while (data.Read())
            {
                int masterId = 0;
                // A NULL master_id becomes 0, the same no-id convention used for lists and tasks.
                if (data[0] != DBNull.Value)
                {
                    masterId = Convert.ToInt32(data[0]);
                }

                string inviteCode = null;
                if (data[3] != DBNull.Value)
                {
                    inviteCode = Convert.ToString(data[3]);
                }

                // last_pull_at and api_key go through Convert.ToString, which turns a NULL column
                // into an empty string. invite_code, by contrast, stays null when the column is
                // NULL.
                info = new SyncInformation(masterId, Convert.ToString(data[1]), Convert.ToString(data[2]), inviteCode);
            }

            return info;
        }

        private int getTodoListId(int taskId)
        {
            int todoListId = 0;

            string sql = "SELECT todo_list_id FROM tasks WHERE id = " + taskId;
            using SQLiteDataReader data = fetch(sql);
            while (data.Read())
            {
                todoListId = Convert.ToInt32(data[0]);
            }

            return todoListId;
        }

        /// <summary>
        /// Update todo list master id (synced)
        /// </summary>
        /// <param name="todoListId"></param>
        /// <param name="masterId"></param>
        public void updateMasterId(String todoListId, String masterId)
        {
            // Both ids arrive as strings and are bound as parameters. SQLite's INTEGER affinity
            // stores numeric text in those columns as integers.
            using (var transaction = handle.BeginTransaction())
            {
                using (var command = new SQLiteCommand(handle))
                {
                    SQLiteParameter pId = new SQLiteParameter("@pId");
                    SQLiteParameter pMasterId = new SQLiteParameter("@pMasterId");

                    command.CommandText = "UPDATE todo_lists SET master_id = @pMasterId WHERE id = @pId";
                    command.Parameters.Add(pMasterId);
                    command.Parameters["@pMasterId"].Value = masterId;
                    command.Parameters.Add(pId);
                    command.Parameters["@pId"].Value = todoListId;

                    command.ExecuteNonQuery();

                }
                transaction.Commit();
            }
        }

        public void updateSyncLogin(String api_key)
        {
            // Writes the key to the single sync_information row, id 1, which initializeDatabase
            // and update_db_3 create.
            using (var transaction = handle.BeginTransaction())
            {
                using (var command = new SQLiteCommand(handle))
                {
                    SQLiteParameter pApiKey = new SQLiteParameter("@pApiKey");
                    command.CommandText = "UPDATE sync_information SET api_key = @pApiKey WHERE id = 1";
                    command.Parameters.Add(pApiKey);
                    command.Parameters["@pApiKey"].Value = api_key;

                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Update sync status
        /// </summary>
        /// <param name="lastPullAt"></param>
        public void updateLastPullAt(String lastPullAt)
        {
            // Writes to the same single row, storing the value exactly as given with no parsing.
            using (var transaction = handle.BeginTransaction())
            {
                using (var command = new SQLiteCommand(handle))
                {
                    SQLiteParameter pPullAt = new SQLiteParameter("@pPullAt");
                    command.CommandText = "UPDATE sync_information SET last_pull_at = @pPullAt WHERE id = 1";
                    command.Parameters.Add(pPullAt);
                    command.Parameters["@pPullAt"].Value = lastPullAt;

                    command.ExecuteNonQuery();                  
                }
                transaction.Commit();
            }
        }

        public void updateInviteCode(String inviteCode)
        {
            // Writes to the same single row as the other sync setters.
            using (var transaction = handle.BeginTransaction())
            {
                using (var command = new SQLiteCommand(handle))
                {
                    SQLiteParameter pInviteCode = new SQLiteParameter("@pInviteCode");
                    command.CommandText = "UPDATE sync_information SET invite_code = @pInviteCode WHERE id = 1";
                    command.Parameters.Add(pInviteCode);
                    command.Parameters["@pInviteCode"].Value = inviteCode;

                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Insert/Update tasks from the sync
        /// </summary>
        /// <param name="id"></param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public Task taskFromSync(int todoListId, int id, XmlNode attributes)
        {
            Task task;

            //Verify if this is a new task, checking if exists a task on the database with the same master id
            using SQLiteDataReader data = fetch("SELECT id, sort, priority, done FROM tasks WHERE master_id = " + id);
            // These defaults stand for no match: an id of 0 sends the task down the insert path.
            int taskId = 0;
            int taskSort = 0;
            int taskPriority = 1;
            bool taskDone = false;
            while (data.Read())
            {
                taskId =  Convert.ToInt32(data[0]);
                taskSort = Convert.ToInt32(data[1]);
                taskPriority = Convert.ToInt32(data[2]);
                // The stored done state is kept so that a task reopened on the server can be
                // reopened here too.
                taskDone = Convert.ToInt32(data[3]) == 1 ? true : false;
            }

            // The XML node must hold note, extended-note, priority-number and done children. done
            // counts as true only for the exact text "true".
            String note = attributes.SelectSingleNode("note").InnerText;
            String extNote = attributes.SelectSingleNode("extended-note").InnerText;
            int priority = Convert.ToInt32(attributes.SelectSingleNode("priority-number").InnerText);
            // One local timestamp serves as the created, updated and synced time for a new task.
            String dt = FormMain.Instance.CurrentDateTimeString();
            bool done = attributes.SelectSingleNode("done").InnerText == "true" ? true : false;

            int newSort;
            if (taskId == 0)
            {
                // A new task gets the server id as its master_id and a sort from insertTask, which
                // is 0 if it arrives done.
                task = insertTask(todoListId, note, extNote, dt, priority, dt, dt, id, done);
            }
            else
            {
                // The stored sort and priority are passed so updateTask can move the task when the
                // server changed its priority. synced_at is set to now.
                task = updateTask(taskId, note, extNote, priority, dt, taskSort, taskPriority, dt, id);
                // A task that is done locally but open on the server is reopened with a fresh
                // position. touch false leaves updated_at as just written.
                if (taskDone && !done)
                {
                    newSort = unfinishTask(taskId, priority, false);
                    task.sort = newSort;
                }
            }




            XmlNode reminderNode = attributes.SelectSingleNode("reminder");
            if (reminderNode != null)
            {
                // The trailing Z is removed before parsing; the value is then marked as UTC and
                // turned into local time, so the stored day, month, year, hour and minute are
                // local. Example: where local time runs two hours ahead of UTC, a 10:00 value is
                // stored as 12:00.
                String reminderDt = reminderNode.SelectSingleNode("date-time").InnerText;
                reminderDt = reminderDt.Replace("Z", "");
                DateTime date = DateTime.SpecifyKind(DateTime.Parse(reminderDt), DateTimeKind.Utc).ToLocalTime();
                // insertReminder rewrites an existing reminder or adds a new one.
                insertReminder(task.id, date.Day, date.Month, date.Year, date.Hour, date.Minute);
                task.setReminder(date.Day, date.Month, date.Year, date.Hour, date.Minute, false);
            }
            else
            {
                // Without a reminder node, all local reminders of the task are removed.
                deleteReminder(task.id);
            }


            // Set last because insertTask and updateTask build the object without the incoming
            // done state.
            task.Done = done;

            return task;
        }

        /// <summary>
        /// Insert/Update todo lists from the sync
        /// </summary>
        /// <param name="id"></param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public TodoList todoListFromSync(int id, XmlNode attributes)
        {
            //Verify if this is a new todo list, checking if exists a todo list on the database with the same master id
            using SQLiteDataReader data = fetch("SELECT id, sort, name FROM todo_lists WHERE master_id = " + id);
            int todoListId = 0;
            int todoListSort = 0;
            string todoListName = null;
            while (data.Read())
            {
                todoListId = Convert.ToInt32(data[0]);
                todoListSort = Convert.ToInt32(data[1]);
                todoListName = Convert.ToString(data[2]);
            }

            String name = attributes.SelectSingleNode("name").InnerText;
            String dt = FormMain.Instance.CurrentDateTimeString();

            // A null syncedAt keeps updateTodoList from touching synced_at. The server id goes in
            // as the master id, so master_id is written.
            TodoList todoList = new TodoList(todoListId, name, dt, dt, todoListSort, null, id);

            if (todoListId == 0)
            {
                // insertTodoList replaces the sort with a fresh one past the highest and fills in
                // the new id.
                todoList = insertTodoList(todoList);
            }
            else
            {
                todoList = updateTodoList(todoList);
            }


            //Check if name was changed
            if (name != todoListName) {
                // A new list has no stored name (null), so it is always flagged; an existing one
                // is flagged only when the name differs.
                todoList.Changed = true;
            }


            return todoList;
        }

        /// <summary>
        /// Set the master id in the local todo list and tasks
        /// </summary>
        /// <param name="syncedAt"></param>
        /// <param name="todoListId"></param>
        /// <param name="idPairs"> 
        /// First array value: Task Master ID 
        /// Second array value: Task ID 
        /// </param>
        public void matchIdsFromSync(DateTime syncedAt, int todoListId, ArrayList idPairs)
        {
            // The "s" pattern gives text like yyyy-MM-ddTHH:mm:ss.
            String syncedAtString = DateTimeToString(syncedAt);

            using (var transaction = handle.BeginTransaction())
            {

                // Runs through ExecuteQuery on the same connection, so it belongs to the
                // transaction opened above.
                String sql = "UPDATE todo_lists SET synced_at = '" + syncedAtString + "' WHERE id = " + todoListId;
                ExecuteQuery(sql);

                using (var command = new SQLiteCommand(handle))
                {
                    // Unnamed parameters bind to the ? placeholders in the order they are added:
                    // master id, sync date, task id.
                    SQLiteParameter masterId = new SQLiteParameter();
                    SQLiteParameter syncDate = new SQLiteParameter();
                    SQLiteParameter id = new SQLiteParameter();

                    command.CommandText = "UPDATE tasks SET master_id = ?, synced_at = ? WHERE id = ?";
                    command.Parameters.Add(masterId);
                    command.Parameters.Add(syncDate);
                    command.Parameters.Add(id);

                    syncDate.Value = syncedAtString;
                    // Each entry is itself an ArrayList of two values, server id first and local
                    // task id second. One prepared command is reused with new values for each
                    // entry; an empty idPairs updates only the list.
                    foreach (ArrayList row in idPairs)
                    {
                        masterId.Value = row[0];
                        id.Value = row[1];
                        command.ExecuteNonQuery();
                    }
                }


                transaction.Commit();
            }

        }

        /// <summary>
        /// Compare synced todo lists with the database result
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public bool compareSyncedTodoListsIds(List<int> ids)
        {
            // Starts true and turns false as soon as one local list's server id is missing from
            // ids.
            bool sync = true;

            using (var transaction = handle.BeginTransaction())
            {
                // Every list with a server id is checked, deleted ones included.
                List<TodoList> tds = getAllTodoLists_Sync();

                foreach (TodoList td in tds)
                {
                    // A list whose server id is not in ids loses master_id on itself and on all
                    // its tasks, which puts it back among the NOT_SYNCED lists. Example: ids {4,
                    // 7} with local master ids 4 and 9 clear the list with 9 and return false.
                    if (!ids.Contains(td.masterId))
                    {
                        using (var command = new SQLiteCommand(handle))
                        {
                            command.CommandText = "UPDATE todo_lists SET master_id = NULL WHERE id = " + td.id;
                            command.ExecuteNonQuery();
                            command.CommandText = "UPDATE tasks SET master_id = NULL WHERE todo_list_id = " + td.id;
                            command.ExecuteNonQuery();
                        }
                        sync = false;
                    }
                }


                transaction.Commit();
            }

            return sync;
        }

        /// <summary>
        /// Get a new sort for a new todo list
        /// </summary>
        /// <returns></returns>
        private int getNewTodoListSort()
        {
            int sort;


            // SORT_ALL returns at most one list: the one with the highest sort among non-deleted
            // lists.
            List<TodoList> todoLists = retrieveTodoLists(SelectTypes.SORT_ALL, null);
            if (todoLists.Count > 0)
            {
                // Example: lists at 1, 2 and 3 give 4, and no lists give 1.
                sort = todoLists[0].sort + 1;
            }
            else
            {
                sort = 1;
            }

            return sort;
        }

        /// <summary>
        /// Get a new sort for a new task
        /// </summary>
        /// <param name="todoListId"></param>
        /// <param name="priority"></param>
        /// <param name="taskId"></param>
        /// <returns></returns>
        private int getNewSort(int todoListId, int priority, int taskId)
        {
            // Variant for open tasks. A taskId of 0 leaves nothing out.
            return getNewSort(todoListId, priority, taskId, false);
        }
        /// <summary>
        /// Returns the position a task should take in its list. In priority mode it also shifts
        /// other tasks to make room, so it writes to the database as a side effect and is called
        /// once per placement.
        /// </summary>
        private int getNewSort(int todoListId, int priority, int taskId, bool done)
        {
            if (done)
            {
                // Done tasks hold no position, and nothing is shifted.
                return 0;
            }

            int sort;

            List<Task> tasks;
            string where = null;
            // The task being placed is left out, so its own old position does not count toward the
            // maximum.
            if (taskId > 0)
            {
                where = "id != " + taskId;
            }
            tasks = retrieveTasks(SelectTypes.SORT_ALL, todoListId, where);
            if (tasks.Count > 0)
            {
                // The default placement is one past the highest open position in the list, for
                // example 6 when the top is 5.
                sort = tasks[0].sort + 1;
            }
            else
            {
                sort = 1;
            }


            // In priority mode, the task takes the position of the first open task, by ascending
            // sort, whose priority number is smaller than its own, and everything from there up
            // shifts by one. Example: sorts 1 to 4 hold priorities 3, 2, 1 and 1, and a priority-2
            // task arrives. The tasks at 3 and 4 move to 4 and 5, and the new task gets 3. If no
            // task has a smaller number, the default stays.
            if (My.Settings.Ini.Read("General", "queue").Equals("priority"))
            {
                where = "priority < " + priority;
                tasks = retrieveTasks(SelectTypes.SORT_CHECK, todoListId, where);                
                if (tasks.Count > 0)
                {
                    sort = tasks[0].sort;
                    String query = "UPDATE tasks SET sort = sort+1 WHERE done = 0 AND deleted = 0 AND sort >= "+ sort + " AND todo_list_id = " + todoListId;
                    ExecuteQuery(query);
                }
            }

            return sort;
        }

        /// <summary>
        /// Query sort values for debug
        /// </summary>
        private void writeSortValues()
        {
            // Prints the positions of open tasks across all lists on one console line, in
            // ascending order.
            String query = "SELECT id, sort FROM tasks WHERE done = 0 AND deleted = 0 ORDER BY sort";
            using SQLiteDataReader result = fetch(query);
            while (result.Read())
            {
                Console.Write(result[1] + " ");
            }

            Console.WriteLine();
        }


        /// <summary>
        /// Retrieve tasks from the database with complements (reminders) (switch type for incomplete versions)
        /// </summary>
        /// <param name="type"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        private List<Task> retrieveTasks(SelectTypes type, int todoListId, string where)
        {
            String sql = "";


            // Every shape except SYNC filters out deleted rows. The extra where text and the list
            // id are appended as plain SQL, and a list id of 0 adds no list filter.
            switch (type)
            {
                case SelectTypes.LEAF:
                    sql = "SELECT id, note, extended_note, created_at, priority, done, updated_at, sort, synced_at, master_id FROM tasks " +
                        "WHERE done = 0 AND deleted = 0";

                    if (where != null)
                    {
                        sql += " AND " + where;
                    }
                    if (todoListId != 0)
                    {
                        sql += " AND todo_list_id = " + todoListId;
                    }
                    // LEAF returns open tasks, ascending by sort.
                    sql += " ORDER BY sort";
                    break;
                case SelectTypes.LIST:
                    sql = "SELECT id, note, extended_note, created_at, priority, done, updated_at, sort, synced_at, master_id FROM tasks " +
                        "WHERE deleted = 0";

                    if (where != null)
                    {
                        sql += " AND " + where;
                    }
                    if (todoListId != 0)
                    {
                        sql += " AND todo_list_id = " + todoListId;
                    }
                    // LIST returns open tasks first (done = 0 sorts before 1), highest sort first.
                    // Priority and then newest id break ties among done tasks, which all hold sort
                    // 0.
                    sql += " ORDER BY done, sort DESC, priority, id DESC";
                    break;
                case SelectTypes.SYNC:
                    sql = "SELECT id, note, extended_note, created_at, priority, done, updated_at, sort, synced_at, master_id, deleted FROM tasks " +
                        "WHERE (synced_at IS NULL OR synced_at < updated_at)";
                    if (todoListId != 0)
                    {
                        sql += " AND todo_list_id = "+todoListId;
                    }
                    
                    break;
                case SelectTypes.SORT_CHECK:
                    sql = "SELECT id, note, extended_note, created_at, priority, done, updated_at, sort, synced_at, master_id FROM tasks " +
                        "WHERE done = 0 AND deleted = 0";
                    if (where != null)
                    {
                        sql += " AND " + where;
                    }
                    if (todoListId != 0)
                    {
                        sql += " AND todo_list_id = " + todoListId;
                    }
                    // SORT_CHECK returns open tasks ascending by sort, so getNewSort's first row
                    // is the lowest matching position.
                    sql += " ORDER BY sort";
                    break;
                case SelectTypes.SORT_ALL:
                    sql = "SELECT id, note, extended_note, created_at, priority, done, updated_at, sort, synced_at, master_id FROM tasks " +
                        "WHERE done = 0 AND deleted = 0";
                    if (where != null)
                    {
                        sql += " AND " + where;
                    }
                    if (todoListId != 0)
                    {
                        sql += " AND todo_list_id = " + todoListId;
                    }
                    // SORT_ALL returns only the open task with the highest sort, or nothing.
                    sql += " ORDER BY sort DESC LIMIT 1";
                    break;
            }

            using SQLiteDataReader data = fetch(sql);
            List<Task> tasks = new List<Task>();
            Task task = null;
            ArrayList reminder = new ArrayList();
            int masterId = 0;
            while (data.Read())
            {
                // A NULL master_id reads as 0.
                if (data[9] != DBNull.Value)
                {
                    masterId = Convert.ToInt32(data[9]);
                }
                else
                {
                    masterId = 0;
                }

                task = new Task(Convert.ToInt32(data[0]),
                    Convert.ToString(data[1]), 
                    Convert.ToString(data[2]),
                    Convert.ToString(data[3]),
                    Convert.ToInt32(data[4]),
                    Convert.ToInt32(data[5]),
                    Convert.ToString(data[6]),
                    Convert.ToInt32(data[7]),
                    Convert.ToString(data[8]),
                    masterId
                );

                // Only the listing and sync shapes load reminders; the sort shapes skip the extra
                // query for each row.
                if (type == SelectTypes.LEAF || type == SelectTypes.LIST || type == SelectTypes.SYNC)
                {
                    reminder = retrieveReminder(task.id);
                    // retrieveReminder returns six values when an active reminder exists and none
                    // otherwise. Since it selects only rows with off = 0, the last value always
                    // converts to false.
                    if (reminder.Count == 6)
                    {
                        task.setReminder(Convert.ToInt32(reminder[0]), Convert.ToInt32(reminder[1]), Convert.ToInt32(reminder[2]), Convert.ToInt32(reminder[3]), Convert.ToInt32(reminder[4]), Convert.ToBoolean(reminder[5]));
                    }
                }

                if (type == SelectTypes.SYNC)
                {
                    // Only SYNC selects the deleted column, at index 10.
                    task.setDeleted(Convert.ToInt32(data[10]) == 1 ? true : false);
                }

                tasks.Add(task);
            }

            return tasks;
        }

        /// <summary>
        /// Retrieve todo lists
        /// </summary>
        /// <param name="type"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public List<TodoList> retrieveTodoLists(SelectTypes type, string where)
        {
            String sql = "";


            // Only LIST, SORT_ALL and SYNC append the where text; NOT_SYNCED ignores it. SYNC and
            // NOT_SYNCED both include deleted lists and split the lists by whether master_id is
            // set.
            switch (type)
            {
                case SelectTypes.LIST:
                    sql = "SELECT id, name, created_at, updated_at, sort, synced_at, master_id FROM todo_lists " +
                        "WHERE deleted = 0";

                    if (where != null)
                    {
                        sql += " AND " + where;
                    }
                    sql += " ORDER BY sort";
                    break;
                case SelectTypes.SORT_ALL:
                    sql = "SELECT id, name, created_at, updated_at, sort, synced_at, master_id FROM todo_lists " +
                        "WHERE deleted = 0";

                    if (where != null)
                    {
                        sql += " AND " + where;
                    }
                    sql += " ORDER BY sort DESC LIMIT 1";
                    break;
                case SelectTypes.SYNC:
                    sql = "SELECT id, name, created_at, updated_at, sort, synced_at, master_id, deleted FROM todo_lists " +
                        "WHERE master_id IS NOT NULL";

                    if (where != null)
                    {
                        sql += " AND " + where;
                    }
                    sql += " ORDER BY sort";

                    break;
                case SelectTypes.NOT_SYNCED:
                    sql = "SELECT id, name, created_at, updated_at, sort, synced_at, master_id, deleted FROM todo_lists " +
                        "WHERE master_id IS NULL ORDER BY sort";
                    break;
            }

            using SQLiteDataReader data = fetch(sql);
            List<TodoList> todoLists = new List<TodoList>();
            TodoList todoList;
            ArrayList reminder = new ArrayList();
            int masterId = 0;
            while (data.Read())
            {
                // A NULL master_id becomes 0.
                if (data[6] != DBNull.Value)
                {
                    masterId = Convert.ToInt32(data[6]);
                }
                else
                {
                    masterId = 0;
                }

                todoList = new TodoList(Convert.ToInt32(data[0]),
                    Convert.ToString(data[1]),
                    Convert.ToString(data[2]),
                    Convert.ToString(data[3]),
                    Convert.ToInt32(data[4]),
                    Convert.ToString(data[5]),
                    masterId
                );

                // Only the SYNC shape applies its deleted column, index 7, to the object.
                // NOT_SYNCED selects the column too but leaves it unread.
                if (type == SelectTypes.SYNC)
                {
                    todoList.setDeleted(Convert.ToInt32(data[7]) == 1 ? true : false);
                }

                todoLists.Add(todoList);
            }

            return todoLists;
        }

        public TodoList findTodoList(int id)
        {
            TodoList todoList = new TodoList();
            int masterId = 0;

            // Deleted lists are found too and carry their deleted flag.
            string sql = "SELECT id, name, created_at, updated_at, sort, synced_at, master_id, deleted FROM todo_lists WHERE id = " + id + " LIMIT 1";
            using SQLiteDataReader data = fetch(sql);
            while (data.Read())
            {
                if (data[6] != DBNull.Value)
                {
                    masterId = Convert.ToInt32(data[6]);
                }
                todoList = new TodoList(Convert.ToInt32(data[0]),
                    Convert.ToString(data[1]),
                    Convert.ToString(data[2]),
                    Convert.ToString(data[3]),
                    Convert.ToInt32(data[4]),
                    Convert.ToString(data[5]),
                    masterId
                ); 
                todoList.setDeleted(Convert.ToInt32(data[7]) == 1 ? true : false);
            }

            return todoList;
        }

        public TodoList findFirstTodoList()
        {
            TodoList todoList = new TodoList();
            int masterId = 0;

            // Finds the lowest sort among non-deleted lists, or returns the default object if
            // there are none.
            string sql = "SELECT id, name, created_at, updated_at, sort, synced_at, master_id, deleted FROM todo_lists WHERE deleted = 0 ORDER BY sort LIMIT 1";
            using SQLiteDataReader data = fetch(sql);
            while (data.Read())
            {
                if (data[6] != DBNull.Value)
                {
                    masterId = Convert.ToInt32(data[6]);
                }
                todoList = new TodoList(Convert.ToInt32(data[0]),
                    Convert.ToString(data[1]),
                    Convert.ToString(data[2]),
                    Convert.ToString(data[3]),
                    Convert.ToInt32(data[4]),
                    Convert.ToString(data[5]),
                    masterId
                );
                todoList.setDeleted(Convert.ToInt32(data[7]) == 1 ? true : false);
            }

            return todoList;
        }

        public Task findTaskByMasterId(int masterId)
        {
            // Deleted tasks can match. The object gets the masterId argument, and null comes back
            // when nothing matches; with several matches, the last row read wins.
            string sql = "SELECT id, note, extended_note, created_at, priority, done, updated_at, sort, synced_at, master_id, deleted FROM tasks WHERE master_id = " + masterId;
            Task task = null;
            using SQLiteDataReader data = fetch(sql);
            while (data.Read())
            {
                task = new Task(Convert.ToInt32(data[0]),
                    Convert.ToString(data[1]),
                    Convert.ToString(data[2]),
                    Convert.ToString(data[3]),
                    Convert.ToInt32(data[4]),
                    Convert.ToInt32(data[5]),
                    Convert.ToString(data[6]),
                    Convert.ToInt32(data[7]),
                    Convert.ToString(data[8]),
                    masterId
                );
            }
            return task;
        }

        public TodoList findTodoListByMasterId(int masterId)
        {
            // Works the same way for lists: null when no list has this server id, and deleted
            // lists can match.
            string sql = "SELECT id, name, created_at, updated_at, sort, synced_at, master_id, deleted FROM todo_lists WHERE master_id = " + masterId;
            TodoList todoList = null;
            using SQLiteDataReader data = fetch(sql);
            while (data.Read())
            {
                todoList = new TodoList(Convert.ToInt32(data[0]),
                    Convert.ToString(data[1]),
                    Convert.ToString(data[2]),
                    Convert.ToString(data[3]),
                    Convert.ToInt32(data[4]),
                    Convert.ToString(data[5]),
                    masterId
                );
            }
            return todoList;
        }

        /// <summary>
        /// Retrieve a reminder of a task
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        private ArrayList retrieveReminder(int taskId)
        {
            // Only reminders that are switched on count, newest row first, and at most one is
            // returned. The result is an ArrayList of day, month, year, hour, minute and off, or
            // an empty list.
            String sql = "SELECT day, month, year, hour, min, off FROM reminders WHERE task_id = " + taskId + " AND off = 0 ORDER BY id DESC LIMIT 1";
            using SQLiteDataReader data = fetch(sql);
            ArrayList reminder = new ArrayList();

            while (data.Read())
            {
                reminder.Add(data[0]);
                reminder.Add(data[1]);
                reminder.Add(data[2]);
                reminder.Add(data[3]);
                reminder.Add(data[4]);
                reminder.Add(data[5]);

            }
            return reminder;
        }
        
        #region SQLite functions

        /// <summary>
        /// Get a database result from a SELECT command
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        private SQLiteDataReader fetch(String sql)
        {
            // The reader is returned open, and disposing of it is left to the caller. The command
            // is disposed here while its reader is open, which hands its disposal to the reader.
            if (handle.State == System.Data.ConnectionState.Closed)
            {
                throw new Exception("Database connection is closed.");
            }
            SQLiteCommand command = new SQLiteCommand(sql, handle);
            SQLiteDataReader reader = command.ExecuteReader();
            command.Dispose();

            return reader;
        }

        private void initializeDatabase()
        {
            // Needs the open connection that connect sets up before calling it.
            if (handle.State == System.Data.ConnectionState.Closed)
            {
                throw new Exception("Database connection is closed.");
            }


            // Builds the version-4 schema in one go, so a fresh file never goes through the
            // upgrade steps.
            String[] queries = new String[] {
                "CREATE TABLE tasks (id INTEGER PRIMARY KEY AUTOINCREMENT, note TEXT, extended_note TEXT, priority INTEGER NOT NULL DEFAULT '2', done INTEGER NOT NULL DEFAULT '0', sort INTEGER NOT NULL DEFAULT '0', created_at TEXT, updated_at TEXT, synced_at TEXT, master_id INTEGER, deleted INTEGER NOT NULL DEFAULT '0', todo_list_id INTEGER NOT NULL);",
                "CREATE TABLE reminders (id INTEGER PRIMARY KEY AUTOINCREMENT, task_id INTEGER, off INTEGER NOT NULL DEFAULT '0', day INTEGER, month INTEGER, year INTEGER, hour INTEGER, min INTEGER);",
                "CREATE TABLE db_version (id INTEGER PRIMARY KEY AUTOINCREMENT, version INTEGER);",
                "CREATE TABLE sync_information (id INTEGER PRIMARY KEY AUTOINCREMENT, master_id INTEGER, last_pull_at TEXT, api_key TEXT, invite_code TEXT);",
                "CREATE TABLE todo_lists (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, sort INTEGER NOT NULL DEFAULT '0', created_at TEXT, updated_at TEXT, synced_at TEXT, master_id INTEGER, deleted INTEGER NOT NULL DEFAULT '0');"
            };

            foreach(String sql in queries)
            {
                ExecuteQuery(sql);
            }

            // db_version row id 1 holds 4, which connect reads back right after.
            String q = "INSERT INTO db_version VALUES(1, 4);";
            ExecuteQuery(q);

            // The sync setters only update row id 1, so it is created here with every field NULL.
            q = "INSERT INTO sync_information VALUES(1, NULL, NULL, NULL, NULL);";
            ExecuteQuery(q);


            // Sets a FormMain flag; update_db_2 and update_db_3 set the same one.
            FormMain.dbUpdated = true;
        }

        private void ExecuteQuery(String sql)
        {
            // Throws instead of running a command on a closed connection; connect and the upgrade
            // steps catch the exception.
            if (handle.State == System.Data.ConnectionState.Closed)
            {
                throw new Exception("Database connection is closed.");
            }



            // Each statement gets its own short-lived command, which is disposed after it runs.
            using (SQLiteCommand query = new SQLiteCommand())
            {
                query.CommandText = sql;
                query.Connection = handle;
                query.ExecuteNonQuery();
            }

        }

        private void adjustSort(int todoListId, int sort)
        {
            // Moves down every row of the list above the given position, whether open, done or
            // deleted. Done and deleted rows hold 0, so they are not above a position of 1 or
            // more.
            String sql = "UPDATE tasks SET sort = sort-1 WHERE sort > " + sort + " AND todo_list_id = " + todoListId;
            ExecuteQuery(sql);
        }

        private void adjustTodoListsSort(int sort)
        {
            // Does the same for lists, with no list scope.
            String sql = "UPDATE todo_lists SET sort = sort-1 WHERE sort > " + sort;
            ExecuteQuery(sql);
        }

        /// <summary>
        /// Show an error (for development purpose)
        /// </summary>
        /// <param name="e"></param>
        private void Error(Exception e)
        {
            // Shows the full exception text, stack trace included, and returns; the caller carries
            // on afterwards.
            MessageBox.Show(e.ToString());
            return;
        }

        #endregion

        #region "Database update"

        /// <summary>
        /// Database update to version 2 (priority, done state, sort and reminders)
        /// </summary>
        public void update_db_2()
        {
            // A copy with the .bck1 suffix is taken once before anything changes, and an existing
            // copy is kept. Any failure below discards the database through recreateDatabase,
            // leaving that copy as the only record of the old data.
            try
            {
                //Check for backup file
                if (!File.Exists(databasePath + ".bck1"))
                {
                    //Backup the original database file
                    File.Copy(databasePath, databasePath+".bck1");
                }


                String q = "ALTER TABLE tasks ADD priority INTEGER NOT NULL DEFAULT '2'";
                ExecuteQuery(q);   
                q = "ALTER TABLE tasks ADD done INTEGER NOT NULL DEFAULT '0'";
                ExecuteQuery(q); 
                q = "ALTER TABLE tasks ADD sort INTEGER NOT NULL DEFAULT '0'";
                ExecuteQuery(q);
                q = "ALTER TABLE tasks ADD updated_at TEXT";
                ExecuteQuery(q);
                // Existing tasks get updated_at equal to created_at, since the new column starts
                // empty.
                q = "UPDATE tasks SET updated_at = created_at";
                ExecuteQuery(q);

                q = "CREATE TABLE reminders (id INTEGER PRIMARY KEY AUTOINCREMENT, task_id INTEGER, off INTEGER NOT NULL DEFAULT '0', day INTEGER, month INTEGER, year INTEGER, hour INTEGER, min INTEGER);";
                ExecuteQuery(q);
                q = "CREATE TABLE db_version (id INTEGER PRIMARY KEY AUTOINCREMENT, version INTEGER);";
                ExecuteQuery(q);
                // db_version is created here with row id 1 at version 2; the later steps update
                // that row.
                q = "INSERT INTO db_version VALUES(1, 2);";
                ExecuteQuery(q);

                // Only the columns that exist at this step are read (sort is still 0 everywhere).
                List<int> ids = new List<int>();
                using SQLiteDataReader data = fetch("SELECT id FROM tasks ORDER BY sort, id");
                while (data.Read())
                {
                    ids.Add(Convert.ToInt32(data[0]));
                }

                // Numbering runs in one transaction with one reused command.
                using (var transaction = handle.BeginTransaction())
                {
                    using (var command = new SQLiteCommand(handle))
                    {
                        SQLiteParameter fSort = new SQLiteParameter();
                        SQLiteParameter fId = new SQLiteParameter();
                        int sort = 0;

                        command.CommandText = "UPDATE tasks SET sort = ? WHERE id = ?";
                        command.Parameters.Add(fSort);
                        command.Parameters.Add(fId);

                        // Gives existing tasks positions 1, 2, 3… in row order.
                        foreach(int id in ids)
                        {
                            // The prefix increment runs before the assignment, so the first id
                            // gets 1.
                            fSort.Value = ++ sort;
                            fId.Value = id;
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
            catch
            {
                recreateDatabase();
            }


            FormMain.dbUpdated = true;
        }

        /// <summary>
        /// Database update to version 3 (sync support)
        /// </summary>
        public void update_db_3()
        {

            // Follows the same pattern as update_db_2, with a .bck2 copy; any failure discards the
            // database through recreateDatabase.
            try
            {
                //Check for backup file
                if (!File.Exists(databasePath + ".bck2"))
                {
                    //Backup the original database file
                    File.Copy(databasePath, databasePath+".bck2");
                }


                String q = "ALTER TABLE tasks ADD synced_at TEXT";
                ExecuteQuery(q);
                q = "ALTER TABLE tasks ADD master_id INTEGER";
                ExecuteQuery(q);
                q = "ALTER TABLE tasks ADD deleted INTEGER NOT NULL DEFAULT '0'";
                ExecuteQuery(q);

                // sync_information first appears at this step, with the single id 1 row that the
                // sync setters update.
                q = "CREATE TABLE sync_information (id INTEGER PRIMARY KEY AUTOINCREMENT, master_id INTEGER, last_pull_at TEXT, api_key TEXT, invite_code TEXT);";
                ExecuteQuery(q);
                q = "INSERT INTO sync_information VALUES(1, NULL, NULL, NULL, NULL);";
                ExecuteQuery(q);

                q = "UPDATE db_version SET version = 3 WHERE id = 1";
                ExecuteQuery(q);

                List<Task> tasks = getAllTasks_List(true, true, true);

                using (var transaction = handle.BeginTransaction())
                {
                    using (var command = new SQLiteCommand(handle))
                    {
                        SQLiteParameter fCreated_at = new SQLiteParameter();
                        SQLiteParameter fUpdated_at = new SQLiteParameter();
                        SQLiteParameter fId = new SQLiteParameter();                        

                        command.CommandText = "UPDATE tasks SET created_at = ?, updated_at = ? WHERE id = ?";
                        command.Parameters.Add(fCreated_at);
                        command.Parameters.Add(fUpdated_at);
                        command.Parameters.Add(fId);

                        foreach (Task task in tasks)
                        {
                            // Parses each stored timestamp and rewrites it in the "s" pattern,
                            // yyyy-MM-ddTHH:mm:ss. A value DateTime.Parse cannot read throws and
                            // sends the step to recreateDatabase.
                            fCreated_at.Value = CorrectStringDateTime(task.createdTime);
                            fUpdated_at.Value = CorrectStringDateTime(task.updatedTime);
                            fId.Value = task.id;
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
            catch (Exception)
            {
                recreateDatabase();
            }


            FormMain.dbUpdated = true;
        }


        /// <summary>
        /// Database update to version 4 (multiple todo lists)
        /// </summary>
        public void update_db_4()
        {

            // Follows the same pattern, with a .bck3 copy.
            try
            {
                //Check for backup file
                if (!File.Exists(databasePath + ".bck3"))
                {
                    //Backup the original database file
                    File.Copy(databasePath, databasePath + ".bck3");
                }


                // DEFAULT 1 satisfies NOT NULL for existing rows; every task is then set to list 1
                // explicitly below.
                String q = "ALTER TABLE tasks ADD todo_list_id INTEGER NOT NULL DEFAULT 1";
                ExecuteQuery(q);

                q = "CREATE TABLE todo_lists (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, sort INTEGER NOT NULL DEFAULT '0', created_at TEXT, updated_at TEXT, synced_at TEXT, master_id INTEGER, deleted INTEGER NOT NULL DEFAULT '0');";
                ExecuteQuery(q);

                SyncInformation info = findSyncInformation();
                // Splices in the literal NULL when no server id is set, and otherwise the id's
                // digits.
                String masterId = info.HasMasterId() ? Convert.ToString(info.masterId) : "NULL";
                String dt = DateTimeToString(DateTime.Now);
                // List id 1 gets the same text as FIRST_TODO_LIST and position 1. Its synced_at
                // takes the old last pull time, or an empty string when there is none.
                q = "INSERT INTO todo_lists VALUES(1, 'My First To-Do List', 1, '" + dt + "', '" + dt + "', @pLastPullAt, " + masterId + ", 0);";
                using (var command = new SQLiteCommand(q, handle))
                {
                    command.Parameters.AddWithValue("@pLastPullAt", info.lastPullAt ?? "");
                    command.ExecuteNonQuery();
                }

                q = "UPDATE tasks SET todo_list_id = 1";
                ExecuteQuery(q);

                q = "UPDATE db_version SET version = 4 WHERE id = 1";
                ExecuteQuery(q);

            }
            catch (Exception)
            {
                recreateDatabase();
            }


            // Sets a different FormMain flag from the earlier steps, and does so even after
            // recreateDatabase has run.
            FormMain.todoListsAdded = true;
        }

        /// <summary>
        /// Recreate the database when the DB upgrade don't work (it solves an issue that can occur)
        /// </summary>
        private void recreateDatabase()
        {
            // Closed first so the file is free to delete.
            Connection.Close();

            if (File.Exists(databasePath))
            {
                // All data is lost here; only the .bck copies made by the upgrade steps remain.
                File.Delete(databasePath);
            }
            createDbFile();
            connString = "Data Source=" + databasePath + ";Version=3";
            handle = new SQLiteConnection(connString);
            handle.Open();

            // The new file gets the full version-4 schema, just as on a first start.
            initializeDatabase();
        }

        #endregion


        #region Datetime functions

        public String DateTimeToString(DateTime dt)
        {
            // The "s" sortable pattern gives yyyy-MM-ddTHH:mm:ss with no zone, so these strings
            // order correctly as plain text.
            return dt.ToString("s");
        }

        public String DateTimeToStringUniversal(DateTime dt)
        {
            // The "u" pattern gives yyyy-MM-dd HH:mm:ssZ. It formats the value as given and does
            // not convert it to UTC.
            return dt.ToString("u");
        }

        public String CorrectStringDateTime(String datetime)
        {
            // Parses with the current culture and rewrites the value in the "s" pattern; text it
            // cannot parse throws.
            return DateTimeToString(DateTime.Parse(datetime));
        }

        #endregion
        
        #region Utils

        /// <summary>
        /// Clean a string that will be sent on XML request (Sync)
        /// </summary>
        /// <param name="toEscape"></param>
        /// <returns></returns>
        public static string XmlEscape(string toEscape)
        {
            // WriteString escapes markup characters such as & and < into entity references.
            // Fragment conformance lets a bare text node be written without a root element.
            using (StringWriter stringWriter = new StringWriter())
            {
                var xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, xmlWriterSettings))
                {
                    xmlWriter.WriteString(toEscape);
                }
                // Read after the XmlWriter's using block ends, since disposing the writer flushes
                // its text into stringWriter.
                return stringWriter.ToString();
            }
        }

        #endregion

    }
}
