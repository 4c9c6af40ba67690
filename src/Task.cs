using System;
using Tellenia.DeskList.Data;

namespace Tellenia.DeskList
{
    /// <summary>
    /// One to-do as Database stores it. The times are the "s" strings of the tasks table.
    /// </summary>
    class Task
    {
        public int id;
        public string note;
        public string extNote;
        public int priority;
        public int done;
        public int sort;
        public int masterId;
        public string createdTime;
        public string updatedTime;
        public bool sortUpdated;
        public bool deleted;

        private bool reminderSet;
        private bool reminderOff;
        private DateTime reminderTime;

        public Task(int id, string note, string extNote, string dt, int priority, int done, string ut, int sort, string st, int masterId)
            : this(id, note, extNote, dt, priority, done, ut, sort, false, st, masterId)
        {
        }

        public Task(int id, string note, string extNote, string dt, int priority, int done, string ut, int sort, bool sortUpdated, string st, int masterId)
        {
            this.id = id;
            this.note = note;
            this.extNote = extNote;
            this.createdTime = dt;
            this.priority = priority;
            this.done = done;
            this.updatedTime = ut;
            this.sort = sort;
            this.sortUpdated = sortUpdated;
            this.masterId = masterId;
        }

        public bool Done
        {
            get { return done == 1; }
            set { done = value ? 1 : 0; }
        }

        public bool Synchronized
        {
            get { return masterId != 0; }
        }

        /// <summary>
        /// Database.updateTask and taskFromSync hand over no created time; the updated time
        /// stands in for it.
        /// </summary>
        public DateTime CreatedTime
        {
            get { return String.IsNullOrEmpty(createdTime) ? UpdatedTime : DateTime.Parse(createdTime); }
        }

        public DateTime UpdatedTime
        {
            get { return DateTime.Parse(updatedTime); }
        }

        public string DtUniversalString
        {
            get { return Database.Instance.DateTimeToStringUniversal(CreatedTime.ToUniversalTime()); }
        }

        public void setDeleted(bool deleted)
        {
            this.deleted = deleted;
        }

        public void setReminder(int day, int month, int year, int hour, int min, bool off)
        {
            reminderTime = new DateTime(year, month, day, hour, min, 0);
            reminderSet = true;
            reminderOff = off;
        }

        public DateTime ReminderTime
        {
            get { return reminderTime; }
        }

        public bool hasActiveReminder()
        {
            return reminderSet && !reminderOff;
        }

        /// <summary>
        /// True while an active reminder is due at the given time.
        /// </summary>
        public bool hasReminder(DateTime now)
        {
            return hasActiveReminder() && reminderTime <= now;
        }

        public void disableReminder()
        {
            reminderOff = true;
        }
    }
}
