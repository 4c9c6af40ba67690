namespace Tellenia.DeskList
{
    /// <summary>
    /// One to-do list as Database stores it; the times are "s" strings.
    /// </summary>
    class TodoList
    {
        public int id;
        public string name;
        public string dt;
        public string ut;
        public int sort;
        public string syncedAt;
        public int masterId;
        public bool deleted;

        public TodoList()
        {
        }

        public TodoList(int id, string name, string dt, string ut, int sort, string syncedAt, int masterId)
        {
            this.id = id;
            this.name = name;
            this.dt = dt;
            this.ut = ut;
            this.sort = sort;
            this.syncedAt = syncedAt;
            this.masterId = masterId;
        }

        public bool Synchronized
        {
            get { return masterId != 0; }
        }

        /// <summary>
        /// A stored list that is not deleted.
        /// </summary>
        public bool Exists
        {
            get { return id != 0 && !deleted; }
        }

        public bool Changed { get; set; }

        /// <summary>
        /// Never synced, or changed after the last sync, compared as text as the SQL of the tasks does.
        /// </summary>
        public bool ChangedSinceLastSync
        {
            get { return string.IsNullOrEmpty(syncedAt) || string.CompareOrdinal(syncedAt, ut) < 0; }
        }

        public void setDeleted(bool deleted)
        {
            this.deleted = deleted;
        }
    }
}
